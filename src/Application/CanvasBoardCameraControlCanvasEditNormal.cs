/*
 * Produces camera data for the canvas's currently selected frame, together with view position,
 * scale, flips and size. It is driven only by slot events, including current-frame changes, so
 * Tick has nothing to do. SetCanvasSlot attaches setData and builds the data at once;
 * RemoveCanvasSlot detaches it.
 */
using SpriteEditor.Domain.CanvasBoard;
using System.Drawing;
namespace SpriteEditor.Application
{
    internal class CanvasBoardCameraControlCanvasEditNormal : ICanvasBoardCameraControl
    {
        public event Action? EvUpdated;

        public CanvasBoardCameraControlData Data { get; private set; } = CanvasBoardCameraControlData.Empty;

        private ReadOnlyCanvasSlot slot;

        public CanvasBoardCameraControlCanvasEditNormal()
        {
        }

        /// <summary>
        /// The previous slot is not detached here, so RemoveCanvasSlot must run before switching
        /// slots or the old slot keeps calling setData.
        /// </summary>
        public void SetCanvasSlot(ReadOnlyCanvasSlot slot)
        {
            this.slot = slot;
            this.slot.EvChanged += this.setData;
            this.slot.EvEmptied += this.setData;
            this.slot.EvViewPositionChanged += this.setData;
            this.slot.EvViewScaleChanged += this.setData;
            this.slot.EvViewFlipHChanged += this.setData;
            this.slot.EvViewFlipVChanged += this.setData;
            this.slot.EvCurrentFrameChanged += this.setData;
            this.slot.EvResized += this.setData;
            this.setData();
        }

        public void RemoveCanvasSlot()
        {
            if (this.slot != null)
            {
                this.slot.EvChanged -= this.setData;
                this.slot.EvEmptied -= this.setData;
                this.slot.EvViewPositionChanged -= this.setData;
                this.slot.EvViewScaleChanged -= this.setData;
                this.slot.EvViewFlipHChanged -= this.setData;
                this.slot.EvViewFlipVChanged -= this.setData;
                this.slot.EvCurrentFrameChanged -= this.setData;
                this.slot.EvResized -= this.setData;
                this.slot = null;
            }
        }

        /// <summary>
        /// Left empty because the data changes only through slot events.
        /// </summary>
        public void Tick(float delta)
        {
        }

        /// <summary>
        /// Unlike the frame-animation control, a canvas with zero frames still yields data, since
        /// the frame comes from FrameSelector.CurrentFrame.
        /// </summary>
        private void setData()
        {
            if (this.slot != null && this.slot.Canvas != null)
            {
                this.Data = new CanvasBoardCameraControlData(this.slot.Canvas.ViewPosition, this.slot.Canvas.ViewScale, this.slot.Canvas.ViewFlipH, this.slot.Canvas.ViewFlipV, this.slot.Canvas.FrameSelector.CurrentFrame, new Rectangle(Point.Empty, this.slot.Canvas.Size));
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
