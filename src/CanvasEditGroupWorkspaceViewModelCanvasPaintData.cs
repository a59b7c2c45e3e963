/*
 * Wraps a CanvasPaintData for the canvas-edit group found by hash and exposes its paint layers for
 * the window to draw. The constructor gets the group's UI state and builds the paint data on the
 * group's slot. It then enables the canvas, temporary image, large and small grids, marquee and
 * canvas-size mode. Every EvUpdated from the paint data is re-raised as EvRefreshed. Workspace
 * panel-size changes are copied into the paint data, followed by Update.
 */
namespace SpriteEditor
{
    internal class CanvasEditGroupWorkspaceViewModelCanvasPaintData
    {
        // ============================================================ フィールド

        private CanvasPaintData paintData;

        private UiStateManagerCanvasEditGroup uiStateManagerGroup;

        // ============================================================ パブリック プロパティ

        // MainWindowで参照
        public CanvasPaintDataBase Base => paintData.Base;
        public CanvasPaintDataCanvasMain CanvasMain => paintData.CanvasMain;
        public CanvasPaintDataTemporaryImage TemporaryImage => paintData.TemporaryImage;
        public CanvasPaintDataGridLarge GridLarge => paintData.GridLarge;
        public CanvasPaintDataGridSmall GridSmall => paintData.GridSmall;
        public CanvasPaintDataMarquee Marquee => paintData.Marquee;
        public CanvasPaintDataModeCanvasSize ModeCanvasSize => paintData.ModeCanvasSize;

        // ============================================================ イベント

        public event Action EvRefreshed = () => { };

        // ============================================================ コンストラクタ

        public CanvasEditGroupWorkspaceViewModelCanvasPaintData(int hash, ModelProvider models, ServiceProvider services)
        {
            uiStateManagerGroup = services.UiStateManager.CanvasEdit.GetGroup(hash);
            // Panel-size changes arrive from the group's workspace state; the handler reads the
            // size from that state rather than from the event.
            uiStateManagerGroup.Workspace.EvPanelSizeChanged += onPanelSizeChanged;

            paintData = new(uiStateManagerGroup.Slot, models, services, true);
            paintData.EvUpdated += onUpdated;
            paintData.EnableCanvasMain(true);
            paintData.EnableTemporaryImage(true);
            paintData.EnableGridLarge();
            paintData.EnableGridSmall();
            paintData.EnableMarquee();
            // Canvas-size mode receives the whole group state.
            paintData.EnableModeCanvasSizeMode(uiStateManagerGroup);
        }

        // ============================================================ イベントハンドラ

        private void onUpdated()
        {
            EvRefreshed.Invoke();
        }
        private void onPanelSizeChanged()
        {
            // The size is stored before Update so that Update works with the new panel size.
            paintData.PanelSize = uiStateManagerGroup.Workspace.PanelSize;
            paintData.Update();
        }
    }
}
