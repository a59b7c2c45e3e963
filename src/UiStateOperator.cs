/*
 * Holds the UI state operators that change shared UI state, each built from the same UiState, and
 * handles adding and closing canvases. Adding puts the canvas into the collection and then into an
 * edit group, creating and selecting a first group when none is current. Closing looks up the
 * canvas and its group by hash, removes the canvas from both, and then disposes it.
 */
namespace SpriteEditor;


internal class UiStateOperator
{
    public readonly UiStateOperatorDialog Dialog;
    public readonly UiStateOperatorCanvasEdit CanvasEdit;
    public readonly UiStateOperatorToolOption ToolOption;
    public readonly UiStateOperatorColorPicker ColorPicker;
    public readonly UiStateOperatorAnimation Animation;
    public readonly UiStateOperatorFrameAnimation FrameAnimation;
    public readonly UiStateOperatorSpriteAnimation SpriteAnimation;
    public readonly UiStateOperatorSpriteAnimationPlayer SpriteAnimationPlayer;

    private UiState uiState;
    private ModelProvider models;

    public UiStateOperator(UiState uiState, ModelProvider models)
    {
        this.uiState = uiState;
        this.models = models;
        this.Dialog = new UiStateOperatorDialog();
        this.CanvasEdit = new UiStateOperatorCanvasEdit(uiState, models);
        this.ToolOption = new UiStateOperatorToolOption(uiState, models);
        this.ColorPicker = new UiStateOperatorColorPicker(uiState);
        this.Animation = new UiStateOperatorAnimation(uiState);
        this.FrameAnimation = new UiStateOperatorFrameAnimation(uiState);
        this.SpriteAnimation = new UiStateOperatorSpriteAnimation(uiState);
        this.SpriteAnimationPlayer = new UiStateOperatorSpriteAnimationPlayer(uiState, models);
    }

    public void SetMode(UiStateEditorModeType mode)
    {
        uiState.SetMode(mode);
    }

    public void AddCanvasToCollection(ICanvas canvas)
    {
        this.uiState.CanvasCollection.Add(canvas);

        // With no current group, the canvas goes into a newly created group that is then made
        // current; otherwise it joins the current group.
        if (this.uiState.CanvasEdit.Current == null)
        {
            var group = this.uiState.CanvasEdit.CreateGroup();

            this.CanvasEdit.AddCanvasToList(group.ID, canvas);
            this.CanvasEdit.SetCurrentGroup(group.ID);
        }
        else
        {
            this.CanvasEdit.AddCanvasToList(
                this.uiState.CanvasEdit.Current.ID,
                canvas
            );
        }
    }

    /// <summary>
    /// Both lookups run before any removal, because the group is found through the canvas hash. The
    /// canvas is disposed only after it has left both the group list and the collection.
    /// </summary>
    public void CloseCanvas(int canvasHash)
    {
        var group = this.uiState.CanvasEdit.Groups.GetByCanvasHash(canvasHash);
        var canvas = this.uiState.CanvasCollection.Get(canvasHash);
        this.CanvasEdit.RemoveCanvasFromList(group.ID, canvas);
        this.uiState.CanvasCollection.Remove(canvasHash);
        canvas.Dispose();
    }
}
