/*
 * Animates a group's workspace panel toward a target rectangle in three steps. SetTargetingLayout
 * precomputes frames at 50%, 86.6% and 100% of the way from the workspace's current bounds. A
 * Windows Forms timer then applies one frame every 20 ms on the UI thread and stops once the list
 * is empty.
 */
using SpriteEditor.Windows;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace SpriteEditor
{
    /// <summary>
    /// キャンパスグループのレイアウトの配置を担当します。
    /// </summary>
    internal class CanvasEditGroupLayoutPlacer
    {
        /// <summary>
        /// These are the fractions of the distance covered by each frame. The steps shrink as the
        /// panel nears its goal, and the last frame lands on the target itself.
        /// </summary>
        private const float FRAME_RATE_0 = 0.5f;
        private const float FRAME_RATE_1 = 0.866f;
        private const float FRAME_RATE_2 = 1f;

        private CanvasEditGroupWorkspacePanel workspace;
        private List<Rectangle> frames = new List<Rectangle>();
        private Timer timer = new Timer();

        /// <summary>
        /// objを初期化します。
        /// </summary>
        public CanvasEditGroupLayoutPlacer(CanvasEditGroupWorkspacePanel workspace)
        {
            this.workspace = workspace;
            timer.Interval = 20;
            timer.Tick += onTimerTick;
        }

        /// <summary>
        /// 指定した領域をターゲット領域とし、そこまでの移動アニメーションを設定します。
        /// </summary>
        public void SetTargetingLayout(Rectangle targetRect)
        {
            if (frames.Count > 0 &&
                frames[frames.Count - 1] == targetRect)
            {
                // ゴールの領域と、引数の領域がすでに一致してたら、何もしない。
                return;
            }

            // Frames are rebuilt from wherever the workspace is now, so a new target arriving
            // mid-animation continues from the current position rather than jumping.
            frames.Clear();

            frames.Add(interiorDivision(workspace.Bounds, targetRect, FRAME_RATE_0));
            frames.Add(interiorDivision(workspace.Bounds, targetRect, FRAME_RATE_1));
            frames.Add(interiorDivision(workspace.Bounds, targetRect, FRAME_RATE_2));

            timer.Start();
        }

        /// <summary>
        /// Drops the frames still pending, so they do not overwrite bounds set after this.
        /// </summary>
        public void ClearAnimation()
        {
            frames.Clear();
            timer.Stop();
        }

        private void setBounds(Rectangle rect)
        {
            workspace.Bounds = rect;
        }

        /// <summary>
        /// Blends each component linearly. Example: an X going from 0 to 100 gives 50, about 87,
        /// and 100 over the three frames.
        /// </summary>
        private Rectangle interiorDivision(Rectangle rect0, Rectangle rect1, float alpha)
        {
            int x = Nztk.RoundI(rect0.X * (1f - alpha) + rect1.X * alpha);
            int y = Nztk.RoundI(rect0.Y * (1f - alpha) + rect1.Y * alpha);
            int w = Nztk.RoundI(rect0.Width * (1f - alpha) + rect1.Width * alpha);
            int h = Nztk.RoundI(rect0.Height * (1f - alpha) + rect1.Height * alpha);

            return new Rectangle(x, y, w, h);
        }

        private void onTimerTick(object sender, EventArgs e)
        {
            // Frames are consumed front to back, one per tick, so three ticks finish the move.
            if (frames.Count > 0)
            {
                setBounds(frames[0]);
                frames.RemoveAt(0);
            }

            if (frames.Count == 0)
            {
                timer.Stop();
            }
        }
    }
}
