namespace SpriteEditor;

/// <summary>
/// Why the pointer came over a widget while no button is pressed: from outside the board, from
/// another widget, or back from a drag that just ended.
/// </summary>
internal enum CanvasWidgetIdleEnterReason {
    FromOutside,
    FromWidget,
    FromDragEvent,
}

/// <summary>
/// Why a widget stopped being the one under the pointer: the pointer left the board or moved to
/// another widget, a drag started, or the board's canvas changed.
/// </summary>
internal enum CanvasWidgetIdleLeaveReason {
    ToOutside,
    ToWidget,
    ToDragEvent,
    CanvasChange,
}
