/*
 * Moves tab and cursor rectangles toward target positions over three 20 ms timer ticks.
 * SetAnimation precomputes three frames for each rectangle that differs from its current bounds,
 * at 0.5, 0.866 and 1.0 of the way to the target. Each tick applies the first frame and removes
 * it, and the timer stops once no frames remain. The cursor stays hidden until the final frame,
 * and only then appears if it is enabled.
 */
using System.Drawing;

namespace SpriteEditor {
    internal class CanvasEditGroupTabListLayoutPlacer {
        private const int FRAME_COUNT_PER_CYCLE = 3;
        private const float FRAME_RATE_0 = 0.500f;
        private const float FRAME_RATE_1 = 0.866f;
        private const float FRAME_RATE_2 = 1.000f;

        private CanvasEditGroupTabListItemCollection collection;
        private AdvancedPanel cursor;
        private List<Dictionary<CanvasId, Rectangle>> frames = new List<Dictionary<CanvasId, Rectangle>>();
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private bool cursorEnabled;

        public event Action EvRequestToSuspendLayout = () => { };
        public event Action EvRequestToResumeLayout = () => { };
        public bool IsAnimating => timer.Enabled;

        public CanvasEditGroupTabListLayoutPlacer(CanvasEditGroupTabListItemCollection collection, AdvancedPanel cursor) {
            this.collection = collection;
            this.cursor = cursor;
            timer.Interval = 20;
            timer.Tick += onTimerTick;
        }

        public void SetAnimation(Dictionary<CanvasId, Rectangle> targetRects, bool cursorEnabled) {
            this.cursorEnabled = cursorEnabled;
            if (frames.Count > 0) {
                var lastFrame = frames.Last();
                // If the new targets match the final pending frame exactly, the running animation
                // continues and is not restarted.
                if (targetRects.Count == lastFrame.Count && targetRects.All(kvp => lastFrame.TryGetValue(kvp.Key, out var r) && kvp.Value.Equals(r))) return;
            }
            frames.Clear();
            for (int i = 0; i < FRAME_COUNT_PER_CYCLE; i++) {
                frames.Add(new Dictionary<CanvasId, Rectangle>());
            }
            foreach (var kvp in targetRects) {
                CanvasId id = kvp.Key;
                Rectangle targetRect = kvp.Value;
                // Registered ids are tabs. Any other id refers to the single cursor panel.
                Rectangle currentRect = id.IsRegistered ? collection.GetById(id).Bounds : cursor.Bounds;
                // Rectangles that already match their target get no frame entries and are left
                // alone.
                if (currentRect != targetRect) {
                    frames[0].Add(id, interiorDivision(currentRect, targetRect, FRAME_RATE_0));
                    frames[1].Add(id, interiorDivision(currentRect, targetRect, FRAME_RATE_1));
                    frames[2].Add(id, interiorDivision(currentRect, targetRect, FRAME_RATE_2));
                }
            }
            timer.Start();
        }

        public void ClearAnimation() {
            frames.Clear();
            timer.Stop();
            // The cursor's visibility is left as it is; Layout sets it after calling this.
            cursorEnabled = false;
        }


        private void setGroupBounds(CanvasId id, Rectangle rect) {
            if (id.IsRegistered) collection.GetById(id).Bounds = rect;
            else cursor.Bounds = rect;
        }

        /// <summary>
        /// Linear blend where alpha 0 gives rect0 and alpha 1 gives rect1. For example, X from 10
        /// to 30 at 0.5 gives 20.
        /// </summary>
        private Rectangle interiorDivision(Rectangle rect0, Rectangle rect1, float alpha) {
            int x = Brabenia.RoundI(rect0.X * (1f - alpha) + rect1.X * alpha);
            int y = Brabenia.RoundI(rect0.Y * (1f - alpha) + rect1.Y * alpha);
            int w = Brabenia.RoundI(rect0.Width * (1f - alpha) + rect1.Width * alpha);
            int h = Brabenia.RoundI(rect0.Height * (1f - alpha) + rect1.Height * alpha);
            return new Rectangle(x, y, w, h);
        }

        private void onTimerTick(object? sender, EventArgs e) {
            if (frames.Count > 0) {
                // The suspend and resume events bracket all bounds changes of one frame.
                EvRequestToSuspendLayout();
                foreach (var kvp in frames[0]) setGroupBounds(kvp.Key, kvp.Value);
                // frames.Count is still 1 while the last frame is applied, so the cursor is shown
                // only after every rectangle has arrived.
                if (frames.Count == 1 && cursorEnabled) cursor.Visible = true;
                else cursor.Visible = false;
                EvRequestToResumeLayout();
                frames.RemoveAt(0);
            }
            // Also stops a timer that has nothing left to apply, for instance after
            // ClearAnimation.
            if (frames.Count == 0) timer.Stop();
        }
    }
}
