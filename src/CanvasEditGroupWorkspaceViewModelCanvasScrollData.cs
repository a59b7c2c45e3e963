/*
 * Converts the group's scroll state into normalized scrollbar values and back. setData runs at
 * construction and on every scroll EvUpdated. It maps the view position to 0..1 within its limits,
 * mirrors it when the view is flipped, and sizes the thumb from limit length times view scale.
 * EvUpdated is raised even when scrolling is disabled, and Position and ThumbSize then keep their
 * last values. SetScroll does the inverse mapping, writes the result to the group's canvas and
 * makes that canvas current.
 */
namespace SpriteEditor
{
    internal class CanvasEditGroupWorkspaceViewModelCanvasScrollData
    {
        // ============================================================ フィールド

        private UiStateManager uiStateManager;
        private UiStateManagerCanvasEditGroup uiStateGroup;

        // ============================================================ パブリック プロパティ

        public bool Enabled { get; private set; } = false;

        // ============================================================ パブリック プロパティ

        // MainWindowで参照（All)
        public event Action EvUpdated = () => { };

        // MainWindowで参照（All)
        public PointF Position { get; private set; } = new(0.5f, 0.5f);

        // MainWindowで参照（All)
        public SizeF ThumbSize { get; private set; } = new(0.5f, 0.5f);

        // ============================================================ コンストラクタ

        public CanvasEditGroupWorkspaceViewModelCanvasScrollData(ServiceProvider services, UiStateManagerCanvasEditGroup uiStateGroup)
        {
            uiStateManager = services.UiStateManager;
            this.uiStateGroup = uiStateGroup;

            uiStateGroup.Workspace.Scroll.EvUpdated += setData;

            setData();
        }

        // ============================================================ プライベート メソッド

        // 応用

        private void setData()
        {
            Enabled = uiStateGroup.Workspace.Scroll.Enabled;
            if (Enabled)
            {
                PointF viewPosition = uiStateGroup.Workspace.Scroll.ViewPosition;
                PointLimitsF viewPositionLimits = uiStateGroup.Workspace.Scroll.ViewPositionLimits;
                bool viewFlipH = uiStateGroup.Workspace.Scroll.ViewFlipH;
                bool viewFlipV = uiStateGroup.Workspace.Scroll.ViewFlipV;
                float viewScale = uiStateGroup.Workspace.Scroll.ViewScale;

                // Normalizes against the limits: with XMin 0, XLength 200 and ViewPosition.X 50,
                // posX is 0.25, and a horizontal flip turns it into 0.75.
                float posX = (viewPosition.X - viewPositionLimits.XMin) / viewPositionLimits.XLength;
                float posY = (viewPosition.Y - viewPositionLimits.YMin) / viewPositionLimits.YLength;

                Position = new PointF(viewFlipH ? 1 - posX : posX, viewFlipV ? 1 - posY : posY);

                // Each axis gets its own thumb size from the limit length scaled by ViewScale.
                ThumbSize = new SizeF(calcBarSize(viewPositionLimits.XLength * viewScale), calcBarSize(viewPositionLimits.YLength * viewScale));
            }
            EvUpdated.Invoke();
        }

        private float calcBarSize(float viewSize)
        {
            // The thumb shrinks with the log of the scaled size and stays within 0.1..0.7: size 2
            // gives t = 0 and 0.7, and size 200 gives t ≈ ln(100) × 0.1 ≈ 0.46 and about 0.42.
            float t = Brabenia.Clamp(MathF.Log(viewSize * 0.5f) * 0.1f, 0, 1);
            return 0.7f - t * 0.6f;
        }

        // MainWindowから
        public void SetScroll(float x, float y)
        {
            PointLimitsF viewPositionLimits = uiStateGroup.Workspace.Scroll.ViewPositionLimits;

            // Inverse of setData's normalization: with XMin 0 and XLength 200, x = 0.25 gives 50.
            float viewX = x * viewPositionLimits.XLength + viewPositionLimits.XMin;
            float viewY =  y * viewPositionLimits.YLength + viewPositionLimits.YMin;

            // XMin + XMax − viewX mirrors about the middle of the limits, undoing the flip applied
            // in setData; for example 50 becomes 150 with limits 0..200.
            viewX = uiStateGroup.Workspace.Scroll.ViewFlipH ? 2 * viewPositionLimits.XMin + viewPositionLimits.XLength - viewX : viewX;
            viewY = uiStateGroup.Workspace.Scroll.ViewFlipV ? 2 * viewPositionLimits.YMin + viewPositionLimits.YLength - viewY : viewY;

            // Without a canvas in the group, the call has no effect.
            if (uiStateGroup.Canvas != null)
            {
                uiStateGroup.Canvas.ViewPosition = new(viewX, viewY);
                uiStateManager.CanvasEdit.SetCurrentCanvas(uiStateGroup.Canvas.ID);
            }
        }
    }
}
