using SpriteEditor.Application.Helper;
using SpriteEditor.Domain.CanvasBoard;
using System.Drawing;
namespace SpriteEditor.Application
{
    /// <summary>
    /// Camera control of the sprite player: it shows one sprite, centred, at the canvas's sprite
    /// view scale. While the sprites play it steps through them at the canvas's AnimationSpeed;
    /// otherwise it shows the current sprite.
    /// </summary>
    internal class CanvasBoardCameraControlSpritePlayer : ICanvasBoardCameraControl
    {
        public event Action? EvUpdated;

        public CanvasBoardCameraControlData Data { get; private set; } = CanvasBoardCameraControlData.Empty;

        private SpritePlaybackAppHelper playback;
        private ReadOnlyCanvasSlot slot;
        /// <summary>
        /// Seconds accumulated towards the next sprite.
        /// </summary>
        private float count;
        private int index;

        public CanvasBoardCameraControlSpritePlayer(SpritePlaybackAppHelper playback)
        {
            this.playback = playback;
        }

        public void SetCanvasSlot(ReadOnlyCanvasSlot slot)
        {
            this.slot = slot;
            this.slot.EvChanged += this.update;
            this.slot.EvEmptied += this.update;
            this.slot.EvSpriteViewScaleChanged += this.update;
            this.slot.EvCurrentSpriteFrameChanged += this.update;
            this.slot.EvSpriteFrameRearranged += this.update;
            this.update();
        }

        public void RemoveCanvasSlot()
        {
            if (this.slot != null)
            {
                this.slot.EvChanged -= this.update;
                this.slot.EvEmptied -= this.update;
                this.slot.EvSpriteViewScaleChanged -= this.update;
                this.slot.EvCurrentSpriteFrameChanged -= this.update;
                this.slot.EvSpriteFrameRearranged -= this.update;
                this.slot = null;
            }
        }

        /// <summary>
        /// At speed 10 each sprite lasts 0.1 s; leftover time carries over, and the sprites loop.
        /// When playback stops the player starts again from the first sprite next time.
        /// </summary>
        public void Tick(float delta)
        {
            if (!playback.IsPlaying || this.slot == null || this.slot.Canvas == null || this.slot.Canvas.SpriteFrames.Count == 0)
            {
                this.count = 0;
                this.index = 0;
                return;
            }
            var c = this.slot.Canvas;
            this.count += delta;
            if (this.count >= 1.0f / c.AnimationSpeed)
            {
                this.count -= 1.0f / c.AnimationSpeed;
                this.index = (this.index + 1) % c.SpriteFrames.Count;
                this.update();
            }
        }

        private void update()
        {
            var c = this.slot?.Canvas;
            if (c != null && c.SpriteFrames.Count > 0)
            {
                int i = playback.IsPlaying ? Nztk.Min(this.index, c.SpriteFrames.Count - 1) : Nztk.Clamp(c.SpriteFrameSelector.CurrentIndex, 0, c.SpriteFrames.Count - 1);
                var rect = c.SpriteFrames.GetSpriteRectByIndex(i);
                var center = new PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);
                // The sprite is cut from the root layer it binds to; the frame that shows that root
                // is the one to draw, or the current root when no frame does.
                int rootLayerId = c.SpriteFrames.GetSpriteBindingRootLayerIdByIndex(i);
                int frameId = -1;
                foreach (var hash in c.Frames.GetFrameHashes())
                {
                    if (c.Frames.GetFrameInfoRootLayerID(hash) == rootLayerId)
                    {
                        frameId = hash;
                        break;
                    }
                }
                this.Data = new CanvasBoardCameraControlData(center, c.SpriteViewScale, false, false, frameId, rect);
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
