
/*
 * Front object for the sprite animation player panel. It exposes the theme, bindable properties
 * and paint data, and turns zoom and speed commands into calls on shared services. Properties and
 * PaintData are created once here from the same models and services. Zoom commands act on the
 * current canvas and return without effect when none is open. The speed command goes through the
 * editor action system.
 */
namespace SpriteEditor
{
    internal class SpriteAnimationPlayerViewModel
    {
        #region プロパティ

        public readonly ThemeProvidingService Theme;

        public readonly SpriteAnimationPlayerViewModelProperties
            Properties;

        public readonly SpriteAnimationPlayerViewModelPaintData
            PaintData;

        #endregion




        #region フィールド

        private EditorSession session;

        private UiStateManager  uiStateManager;

        private GeneralMethodProvider
            methods;

        private EditorActionProvider editorActions;

        #endregion




        #region プロパティ

        private ICanvas c
            => uiStateManager.CurrentCanvas.Canvas;

        #endregion




        #region コンストラクタ

        public SpriteAnimationPlayerViewModel(
            ModelProvider models,
            ServiceProvider services
        )
        {
            this.session = models.Session;
            this.uiStateManager
                         = services.UiStateManager;
            this.methods
                         = services.GeneralMethods;
            this.editorActions
                         = services.EditorActions;
            
            // Both children subscribe to UI state themselves in their constructors, so creating
            // them here is all the wiring the panel needs.
            Properties   = new(models , services);
            PaintData    = new(models , services);

            this.Theme   = services.Theme;
        }

        #endregion




        #region メソッド

        /// <summary>
        /// Returns early when no canvas is open, so ZoomInSprite always receives a non-null canvas;
        /// ZoomOut follows the same rule.
        /// </summary>
        public void ZoomIn()
        {
            if (uiStateManager.CurrentCanvas.Canvas == null)
                return;

            methods.ZoomInSprite(
                uiStateManager.CurrentCanvas.Canvas
            );
        }


        public void ZoomOut()
        {
            if (uiStateManager.CurrentCanvas.Canvas == null)
                return;

            methods.ZoomOutSprite(
                uiStateManager.CurrentCanvas.Canvas
            );
        }


        /// <summary>
        /// Runs the animation_speed action by id through editorActions.Do; no availability check is
        /// made here.
        /// </summary>
        public void ShowAnimationSpeed()
        {
            editorActions
                .Do(Actions.animation_speed);
        }

        #endregion
    }
}
