/*
 * Produces camera data that plays a canvas's frames in a loop, showing a time-driven frame rather
 * than the selected one. SetCanvasSlot hooks update to the slot's change events and builds the
 * data at once. Tick advances a time accumulator and frame index, then rebuilds the data.
 * RemoveCanvasSlot detaches the handlers. Listeners read Data after EvUpdated fires.
 */
using SpriteEditor.Domain.CanvasBoard;
using System.Drawing;
namespace SpriteEditor.Application
{
    internal class CanvasBoardCameraControlCanvasEditFrameAnimation : ICanvasBoardCameraControl
    {
        public event Action? EvUpdated;

        public CanvasBoardCameraControlData Data { get; private set; } = CanvasBoardCameraControlData.Empty;

        private ReadOnlyCanvasSlot slot;
        /// <summary>
        /// Seconds gathered toward the next frame step, carried over between ticks.
        /// </summary>
        private float count;
        /// <summary>
        /// Position in the frame list; it can exceed the current frame count when frames are
        /// removed, which update guards against.
        /// </summary>
        private int index;
        public CanvasBoardCameraControlCanvasEditFrameAnimation()
        {
        }

        public void SetCanvasSlot(ReadOnlyCanvasSlot slot)
        {
            this.slot = slot;
            this.slot.EvChanged += this.update;
            this.slot.EvEmptied += this.update;
            this.slot.EvViewPositionChanged += this.update;
            this.slot.EvViewScaleChanged += this.update;
            this.slot.EvViewFlipHChanged += this.update;
            this.slot.EvViewFlipVChanged += this.update;
            this.slot.EvResized += this.update;
            this.update();
        }

        public void RemoveCanvasSlot()
        {
            if (this.slot != null)
            {
                this.slot.EvChanged -= this.update;
                this.slot.EvEmptied -= this.update;
                this.slot.EvViewPositionChanged -= this.update;
                this.slot.EvViewScaleChanged -= this.update;
                this.slot.EvViewFlipHChanged -= this.update;
                this.slot.EvViewFlipVChanged -= this.update;
                this.slot.EvResized -= this.update;
                this.slot = null;
            }
        }

        /// <summary>
        /// Tick advances at most one frame per call and keeps the remainder. Example:
        /// AnimationSpeed 10 gives a step of 0.1; a delta of 0.25 moves index on by one and leaves
        /// count at 0.15 for later ticks.
        /// </summary>
        public void Tick(float delta)
        {
            if(this.slot != null && this.slot.Canvas != null)
            {
                this.count += delta;
                if(this.count >= 1.0f / this.slot.Canvas.AnimationSpeed)
                {
                    this.count -= 1.0f / this.slot.Canvas.AnimationSpeed;
                    this.index++;
                    // The count is checked first so the modulo never divides by zero; with no
                    // frames the index stays at 0.
                    if (this.slot.Canvas.Frames.Count > 0)
                    {
                        this.index %= this.slot.Canvas.Frames.Count;
                    }
                    else
                    {
                        this.index = 0;
                    }
                }
            }
            else
            {
                // Without a slot or canvas the animation resets, so it starts again from the first
                // frame once a canvas returns.
                this.count = 0;
                this.index = 0;
            }

            // Runs on every tick, even without a step, so EvUpdated fires each tick while frames
            // exist.
            this.update();
        }

        private void update()
        {
            if(this.slot != null && this.slot.Canvas != null && this.slot.Canvas.Frames.Count > 0)
            {
                // Min clamps an index left stale by removed frames. Example: index 4 with 3 frames
                // uses index 2.
                int id = this.slot.Canvas.Frames.GetFrameIdByIndex(Nztk.Min(index, this.slot.Canvas.Frames.Count - 1));
                this.Data = new CanvasBoardCameraControlData(this.slot.Canvas.ViewPosition, this.slot.Canvas.ViewScale, this.slot.Canvas.ViewFlipH, this.slot.Canvas.ViewFlipV, id, new Rectangle(Point.Empty, this.slot.Canvas.Size));
                this.EvUpdated?.Invoke();
            }
            else if(this.Data != CanvasBoardCameraControlData.Empty)
            {
                // Falls back to Empty and notifies once; later calls with no frames raise nothing
                // because Data already equals Empty.
                this.Data = CanvasBoardCameraControlData.Empty;
                this.EvUpdated?.Invoke();
            }
        }
    }
}
