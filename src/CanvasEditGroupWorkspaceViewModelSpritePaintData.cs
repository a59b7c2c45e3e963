/*
 * Keeps a SpritePaintData in step with the sprite animation player and the current canvas, so the
 * window can draw the displayed sprite. Refreshes of the current canvas slot and of the paint data
 * itself are both re-raised as EvRefreshed. View-scale changes on that slot and changes of the
 * displayed sprite run update. update copies the player's canvas and index into the paint data,
 * along with the current canvas's view scale (1 when there is no canvas), and calls Update.
 * SetPanelSize stores a new size and calls Update.
 */
namespace SpriteEditor
{
    internal class CanvasEditGroupWorkspaceViewModelSpritePaintData
    {
        // ============================================================ フィールド

        private EditorSettings settings;
        private GeneralMethodProvider methods;

        private UiStateManager uiStateManager;

        private SpritePaintData paintData;

        private bool enabled;

        // ============================================================ パブリック プロパティ

        // MainWindowで参照
        public SpritePaintDataBase Base => paintData.Base;
        public SpritePaintDataBackground Background => paintData.Background;
        public SpritePaintDataMain Main => paintData.Main;

        // ============================================================ イベント

        public event Action EvRefreshed = () => { };

        // ============================================================ コンストラクタ

        public CanvasEditGroupWorkspaceViewModelSpritePaintData(ModelProvider models, ServiceProvider services)
        {
            // フィールドの初期化
            settings = models.Settings;
            methods = services.GeneralMethods;
            uiStateManager = services.UiStateManager;

            // ステートマネージャのイベント登録
            uiStateManager.CurrentCanvas.Slot.EvRefreshed += () => 
            { 
                EvRefreshed.Invoke();
            };
            // Scale changes and sprite changes both go through update, because the paint data
            // needs the canvas, index and scale together.
            uiStateManager.CurrentCanvas.Slot.EvViewScaleChanged += update;

            uiStateManager.SpriteAnimationPlayer.EvDisplayedSpriteChanged += update;

            // update is not called here, so Canvas, SpriteIndex and Scale keep the paint data's
            // initial values until the first scale or sprite change.
            paintData = new(models, services);

            paintData.EvUpdated += () =>
            {
                EvRefreshed.Invoke();
            };
        }

        // ============================================================ パブリック メソッド

        // SpriteEditWorkspaceViewModelから
        public void SetPanelSize(Size panelSize)
        {
            // The size is stored before Update so the redraw uses it.
            paintData.PanelSize = panelSize;

            paintData.Update();
        }

        // ============================================================ プライベート メソッド

        // 基本

        private void update()
        {
            paintData.Canvas = uiStateManager.SpriteAnimationPlayer.CurrentCanvas;
            paintData.SpriteIndex = uiStateManager.SpriteAnimationPlayer.CurrentIndex;
            // Falls back to a scale of 1 when no canvas is current.
            paintData.Scale = uiStateManager.CurrentCanvas.Canvas != null ? uiStateManager.CurrentCanvas.Canvas.ViewScale : 1f;

            paintData.Update();
        }
    }
}
