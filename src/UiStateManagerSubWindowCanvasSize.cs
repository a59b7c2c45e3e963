/*
 * Runs the canvas-size sub-window on the current canvas edit group as a Start, Update, End
 * sequence. Start snapshots the canvas size and grid, switches to SubWindowCanvasSize mode and
 * enables the group's canvas-size mode with zero margins. Update stores the four edge values in
 * that mode. End optionally resizes the canvas with those values, then disables the mode and
 * returns to Normal. The group is held only between Start and End.
 */
namespace SpriteEditor;

using System.Drawing;

internal class UiStateManagerSubWindowCanvasSize
{
    private UiState uiState;
    private UiStateOperator op;

    private UiStateCanvasEditGroup? uiStateGroup;

    public bool Enabled
    {
        get
        {
            // Before Start or after End there is no group, so the window reports itself disabled
            // instead of failing.
            if (uiStateGroup == null) return false;
            return uiStateGroup.Modes.CanvasSize.Enabled;
        }
    }

    public Size OriginalSize
    {
        get;
        private set;
    }

    public Size GridSize
    {
        get;
        private set;
    }

    public bool GridVisible
    {
        get;
        private set;
    }

    public Rectangle NewBounds
    {
        get;
        private set;
    }

    public UiStateManagerSubWindowCanvasSize(UiState uiState, UiStateOperator op)
    {
        this.uiState = uiState;
        this.op = op;
    }

    public void Start()
    {
        if (uiState.CanvasEdit.Current == null) throw new Exception();
        if (uiState.CanvasEdit.Current.Canvas == null) throw new Exception();
        this.uiStateGroup = uiState.CanvasEdit.Current;

        // These snapshots are fixed at Start. Update changes neither them nor NewBounds, which
        // stays the original canvas rectangle placed at the origin.
        this.OriginalSize = new Size(
            uiStateGroup.Canvas.Size.Width,
            uiStateGroup.Canvas.Size.Height
        );
        this.GridVisible = uiStateGroup.Canvas.GridVisible;
        this.GridSize = uiStateGroup.Canvas.GridSize;
        this.NewBounds = new Rectangle(Point.Empty, uiStateGroup.Canvas.Size);

        uiState.SetMode(UiStateEditorModeType.SubWindowCanvasSize);

        // All four edges begin at zero, so applying right after Start passes zero for every side
        // to Resize.
        uiStateGroup.Modes.CanvasSize.Enable(0, 0, 0, 0);
    }

    public void Update(int left, int top, int right, int bottom)
    {
        if (this.uiStateGroup == null) throw new Exception();
        this.uiStateGroup.Modes.CanvasSize.SetValues(left, top, right, bottom);
    }

    public void End(bool apply)
    {
        if (this.uiStateGroup == null) throw new Exception();
        if (this.uiStateGroup.Canvas == null) throw new Exception();

        if (apply)
        {
            int left = this.uiStateGroup.Modes.CanvasSize.Left;
            int top = this.uiStateGroup.Modes.CanvasSize.Top;
            int right = this.uiStateGroup.Modes.CanvasSize.Right;
            int bottom = this.uiStateGroup.Modes.CanvasSize.Bottom;
            // The resize goes through the canvas command object, and the refresh afterwards draws
            // the result.
            this.uiStateGroup.Canvas.Cmd.Basis.Resize(left, top, right, bottom);
            this.uiStateGroup.Canvas.Refresh();
        }
        // This cleanup runs whether or not the change was applied.
        this.uiStateGroup.Modes.CanvasSize.Disable();

        uiState.SetMode(UiStateEditorModeType.Normal);

        this.uiStateGroup = null;
    }
}
