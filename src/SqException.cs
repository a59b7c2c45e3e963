// ZalsaVan is the same exception under another name (thrown from the GL layer with a place number).
global using ZalsaVan = SpriteEditor.SqException;

namespace SpriteEditor;

/// <summary>
/// General failures that any part of the editor may report.
/// </summary>
internal enum SqExceptionID {
    NotFound,
    NotSupported,
}

/// <summary>
/// Failures of the editor's own rules.
/// </summary>
internal enum SqExceptionCode {
    CanvasesMaximumLimit,
    CanvasesRegisterAlreadyRegistered,
    CanvasGroupsMaximumLimit,
}

/// <summary>
/// The editor's exception. Its message names the numeric code that marks the place it was thrown
/// from, the SqExceptionID or the SqExceptionCode it was made with.
/// </summary>
internal class SqException : Exception {
    public readonly SqExceptionID? ID;

    public SqException(int number) : base($"Error {number}") {
    }

    public SqException(SqExceptionID id) : base(id.ToString()) {
        ID = id;
    }

    public SqException(SqExceptionCode code) : base(code.ToString()) {
    }
}
