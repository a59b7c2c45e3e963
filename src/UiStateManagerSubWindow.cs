/*
 * Groups the sub-window managers, each built on the shared UiState and operator, and turns show
 * requests into events.
 */
namespace SpriteEditor;



internal class UiStateManagerSubWindow
{
    public UiStateManagerSubWindow(UiState uiState, UiStateOperator op)
    {
        CanvasSize = new(uiState, op);
        GridSize = new(uiState, op);
        TransformMarquee = new(uiState, op);
        ShiftColorIndex = new(uiState, op);
    }



    public readonly UiStateManagerSubWindowCanvasSize CanvasSize;
    public readonly UiStateManagerSubWindowGridSize GridSize;
    public readonly UiStateManagerSubWindowTransformMarquee TransformMarquee;
    public readonly UiStateManagerSubWindowShiftColorIndex ShiftColorIndex;



    public event Action<SubWindowType>? EvRequestToShow;
    public event Action<EditorPanelType>? EvRequestToShowLayoutSettings;



    /// <summary>
    /// Opens nothing itself: the request goes only to the event's subscribers, and with none it has
    /// no effect.
    /// </summary>
    public void Show(SubWindowType type) => EvRequestToShow?.Invoke(type);
    public void ShowLayoutSettings(EditorPanelType panel) => EvRequestToShowLayoutSettings?.Invoke(panel);
}
