/*
 * Drives a canvas preview by wrapping a CanvasPaintData built on the current slot and feeding it a
 * position and scale taken from the canvas's preview settings. Automatic position, scale and flips
 * are switched off, and the main-canvas part is disabled. Slot events route to updatePosition and
 * updateScale, and each of them writes into paintData and then calls Update. The paint data's
 * update event is forwarded as EvRefreshed. SetPanelSize is the only way the panel size reaches
 * the paint data.
 */
using System;

namespace SpriteEditor
{
    internal class PreviewViewModelPaintData
    {
        #region フィールド

        private CanvasPaintData paintData;

        private ReadOnlyCanvasSlot slot;

        #endregion




        #region プロパティ

        /// <summary>
        /// Pass-through accessors to the wrapped paint data for the renderer.
        /// </summary>
        public CanvasPaintDataBase Base
            => paintData.Base;

        public CanvasPaintDataCanvasMain CanvasMain
            => paintData.CanvasMain;

        #endregion




        #region イベント

        public event Action EvRefreshed = () => {};

        #endregion




        #region コンストラクタ

        public PreviewViewModelPaintData(
            ModelProvider models,
            ServiceProvider services
        )
        {
            this.slot = services
                .UiStateManager.CurrentCanvas.Slot;

            slot.EvChanged +=
                this.onCanvasChanged;

            slot.EvViewPositionChanged +=
                this.onViewPositionChanged;

            slot.EvPreviewPositionChanged +=
                this.onPreviewPositionChanged;

            slot.EvPreviewScaleChanged +=
                this.onPreviewScaleChanged;

            slot.EvPreviewLockedChanged +=
                this.onPreviewLockedChanged;
            this.paintData = new(slot, models, services, false);

            // Automatic position, scale and flip are all set false; this class assigns
            // ViewPosition and ViewScale itself in updatePosition and updateScale.
            paintData.AutoViewPosition = false;
            paintData.AutoViewScale    = false;

            paintData.AutoViewFlipH    = false;
            paintData.AutoViewFlipV    = false;

            // Forwards each paint data update as EvRefreshed, which starts with an empty handler
            // so it can be raised with no subscribers.
            paintData.EvUpdated += () => EvRefreshed();
            paintData.EnableCanvasMain(false);
        }

        #endregion




        #region メソッド

        /// <summary>
        /// Stores the size, then calls Update at once, so a resize is applied without waiting for a
        /// slot event.
        /// </summary>
        public void SetPanelSize(System.Drawing.Size panelSize)
        {
            this.paintData.PanelSize = panelSize;
            this.paintData.Update();
        }


        /// <summary>
        /// When the preview is locked it uses its own PreviewPosition; when unlocked it follows the
        /// main ViewPosition. With no canvas nothing is written and Update is not called.
        /// </summary>
        private void updatePosition()
        {
            if (slot.Canvas != null)
            {
                if (slot.Canvas.PreviewLocked)
                {
                    paintData.ViewPosition = slot.Canvas.PreviewPosition;
                }

                else
                {
                    paintData.ViewPosition = slot.Canvas.ViewPosition;
                }

                paintData.Update();
            }
        }


        /// <summary>
        /// Scale always comes from PreviewScale, whether or not the preview is locked.
        /// </summary>
        private void updateScale()
        {
            if (slot.Canvas != null)
            {
                paintData.ViewScale
                    = slot.Canvas.PreviewScale;

                paintData.Update();
            }
        }


        /// <summary>
        /// A new canvas needs both position and scale, so both run and Update is called twice.
        /// </summary>
        private void onCanvasChanged()
        {
            this.updatePosition();
            this.updateScale();
        }


        private void onViewPositionChanged()
        {
            this.updatePosition();
        }


        private void onPreviewPositionChanged()
        {
            updatePosition();
        }


        private void onPreviewScaleChanged()
        {
            this.updateScale();
        }


        /// <summary>
        /// Toggling the lock switches which position source updatePosition picks.
        /// </summary>
        private void onPreviewLockedChanged()
        {
            this.updatePosition();
        }

        #endregion
    }
}
