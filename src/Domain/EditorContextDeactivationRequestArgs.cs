namespace SpriteEditor.Domain;

/// <summary>
/// Handed to the handlers of EditorContext.EvRequestToDeactivateMode. The handler that owns Mode
/// calls AcceptRequest once it has let go of the mode.
/// </summary>
internal class EditorContextDeactivationRequestArgs {
    public EditorModeType Mode { get; }
    public bool IsAccepted { get; private set; }

    public EditorContextDeactivationRequestArgs( EditorModeType mode ) {
        Mode = mode;
    }

    public void AcceptRequest() => IsAccepted = true;
}
