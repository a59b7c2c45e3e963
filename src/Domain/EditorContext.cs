namespace SpriteEditor.Domain;

/// <summary>
/// Holds the editor's current mode. Only one mode is active at a time; leaving it returns the
/// editor to Normal.
/// </summary>
internal class EditorContext {
    public EditorModeType Mode { get; private set; } = EditorModeType.Normal;

    /// <summary>
    /// Raised only on a real change, so activating the current mode again notifies nobody.
    /// </summary>
    public event Action? EvModeChanged;

    /// <summary>
    /// Asks the owner of the current mode to end it; see RequestToDeactivateMode.
    /// </summary>
    public event Action<EditorContextDeactivationRequestArgs>? EvRequestToDeactivateMode;

    public void ActivateMode( EditorModeType mode ) {
        if( Mode != mode ) {
            Mode = mode;
            EvModeChanged?.Invoke();
        }
    }

    public void DeactivateMode() => ActivateMode( EditorModeType.Normal );

    /// <summary>
    /// Lets the owner of the mode close what it opened (a sub window, widgets) before the mode
    /// ends. A mode whose owner does not accept stays active.
    /// </summary>
    public void RequestToDeactivateMode() {
        if( Mode == EditorModeType.Normal ) return;
        var args = new EditorContextDeactivationRequestArgs( Mode );
        EvRequestToDeactivateMode?.Invoke( args );
        if( args.IsAccepted ) DeactivateMode();
    }
}
