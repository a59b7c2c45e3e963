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
/// The editor's exception. It carries either a numeric code that marks the place it was thrown
/// from, an SqExceptionID or an SqExceptionCode; the message names whichever it carries.
/// </summary>
internal class SqException : Exception {
    public readonly int Number;
    public readonly SqExceptionID? ID;
    public readonly SqExceptionCode? Code;

    public SqException(int number) : base($"Error {number}") {
        Number = number;
    }

    public SqException(SqExceptionID id) : base(id.ToString()) {
        ID = id;
    }

    public SqException(SqExceptionCode code) : base(code.ToString()) {
        Code = code;
    }
}
