/*
 * Builds the preview's camera data from the slot's canvas and rebuilds it whenever one of the
 * subscribed slot events fires, raising EvUpdated. Nothing is computed per frame; Tick does
 * nothing.
 */
using SpriteEditor.Domain.CanvasBoard;
using System.Drawing;
namespace SpriteEditor.Application
{
    /// <summary>
    /// Camera control of the preview: it shows the current frame at the preview scale, never
    /// flipped. While the preview is unlocked it follows the canvas view's position; locked, it
    /// keeps its own preview position.
    /// </summary>
    internal class CanvasBoardCameraControlPreview : ICanvasBoardCameraControl
    {
        public event Action? EvUpdated;

        public CanvasBoardCameraControlData Data { get; private set; } = CanvasBoardCameraControlData.Empty;

        /// <summary>
        /// SetCanvasSlot does not unsubscribe an earlier slot, so RemoveCanvasSlot has to come
        /// first when the slot is switched.
        /// </summary>
        private ReadOnlyCanvasSlot slot;

        public void SetCanvasSlot(ReadOnlyCanvasSlot slot)
        {
            this.slot = slot;
            this.slot.EvChanged += this.setData;
            this.slot.EvEmptied += this.setData;
            this.slot.EvViewPositionChanged += this.setData;
            this.slot.EvPreviewPositionChanged += this.setData;
            this.slot.EvPreviewScaleChanged += this.setData;
            this.slot.EvPreviewLockedChanged += this.setData;
            this.slot.EvCurrentFrameChanged += this.setData;
            this.slot.EvResized += this.setData;
            // Builds Data at once so it is correct before any slot event fires.
            this.setData();
        }

        public void RemoveCanvasSlot()
        {
            if (this.slot != null)
            {
                this.slot.EvChanged -= this.setData;
                this.slot.EvEmptied -= this.setData;
                this.slot.EvViewPositionChanged -= this.setData;
                this.slot.EvPreviewPositionChanged -= this.setData;
                this.slot.EvPreviewScaleChanged -= this.setData;
                this.slot.EvPreviewLockedChanged -= this.setData;
                this.slot.EvCurrentFrameChanged -= this.setData;
                this.slot.EvResized -= this.setData;
                this.slot = null;
            }
        }

        public void Tick(float delta)
        {
        }

        private void setData()
        {
            if (this.slot != null && this.slot.Canvas != null)
            {
                var c = this.slot.Canvas;
                var position = c.PreviewLocked ? c.PreviewPosition : c.ViewPosition;
                // The shown area is the whole canvas, from its origin to its size.
                this.Data = new CanvasBoardCameraControlData(position, c.PreviewScale, false, false, c.FrameSelector.CurrentFrame, new Rectangle(Point.Empty, c.Size));
                this.EvUpdated?.Invoke();
            }
            else if (this.Data != CanvasBoardCameraControlData.Empty)
            {
                this.Data = CanvasBoardCameraControlData.Empty;
                this.EvUpdated?.Invoke();
            }
        }
    }
}
