/*
 * Supplies paint data for the animation player by wrapping a SpritePaintData. On sprite scale,
 * grid visibility or displayed-sprite changes, it copies three values into the wrapper and calls
 * Update: the player's current canvas and frame index, and the current canvas's sprite view scale.
 * EvRefreshed is raised both on slot refreshes and on paint data updates. SetPanelSize sets the
 * drawing area and updates at once.
 */
using System;

namespace SpriteEditor
{
    internal class SpriteAnimationPlayerViewModelPaintData
    {
        #region フィールド

        private EditorSettings settings;

        private UiStateManager uiStateManager;

        private SpritePaintData paintData;

        #endregion




        #region プロパティ

        public SpritePaintDataBase Base
            => paintData.Base;

        public SpritePaintDataBackground Background
            => paintData.Background;

        public SpritePaintDataMain Main
            => paintData.Main;

        #endregion




        #region イベント

        public event Action EvRefreshed = () => {};

        #endregion




        #region コンストラクタ

        public SpriteAnimationPlayerViewModelPaintData(
            ModelProvider models,
            ServiceProvider services
        )
        {
            this.settings = models.Settings;
            this.uiStateManager = services.UiStateManager;

            // Slot refreshes bypass update() and are forwarded directly as EvRefreshed, without
            // changing paintData.
            uiStateManager.CurrentCanvas.Slot.EvRefreshed
                += () => EvRefreshed();

            uiStateManager.CurrentCanvas.Slot.EvSpriteViewScaleChanged += update;
            uiStateManager.CurrentCanvas.Slot.EvGridVisibleChanged     += update;

            uiStateManager
                .SpriteAnimationPlayer.EvDisplayedSpriteChanged += update;

            this.paintData = new(models, services);
            paintData.EvUpdated += () => EvRefreshed();
        }

        #endregion




        #region メソッド

        public void SetPanelSize(System.Drawing.Size panelSize)
        {
            this.paintData.PanelSize = panelSize;
            this.paintData.Update();
        }


        /// <summary>
        /// Returns when no canvas is current. Canvas and frame index are taken from the player
        /// state, while scale is taken from the current canvas's SpriteViewScale.
        /// </summary>
        private void update()
        {
            if (uiStateManager.CurrentCanvas.Canvas == null)
                return;

            paintData.Canvas
                = uiStateManager.SpriteAnimationPlayer.CurrentCanvas;
            paintData.SpriteIndex
                = uiStateManager.SpriteAnimationPlayer.CurrentIndex;
            paintData.Scale
                = uiStateManager.CurrentCanvas.Canvas.SpriteViewScale;

            paintData.Update();
        }

        #endregion
    }
}
