/*
 * Helper methods for one group's canvas-edit operations: stepwise zoom around a point, checks for
 * whether the current layer can be drawn on and whether grid snapping applies, palette lookup of
 * the draw color, snapping of points and rectangles to the canvas grid, and auto-scrolling near
 * the panel edge. Zoom and the snap helpers act on the canvas passed in. OutOfBoundsScroll uses
 * the group state's canvas and workspace.
 */
using System.Drawing;

namespace SpriteEditor
{
    internal class CanvasEditOperationGeneralMethodProvider
    {
        // ============================================================ フィールド

        private ModelProvider models;
        private ServiceProvider services;
        private UiStateManagerCanvasEditGroup state;

        // ============================================================ コンストラクタ

        public CanvasEditOperationGeneralMethodProvider(ModelProvider models, ServiceProvider services, UiStateManagerCanvasEditGroup state)
        {
            this.models = models;
            this.services = services;
            this.state = state;
        }

        // ============================================================ パブリック メソッド

        // 段階的ズーム
        public void Zoom(ICanvas canvas, Point px, bool isZoomIn)
        {
            float nowScale = canvas.ViewScale;
            float newScale = nowScale;

            float[] available = models.Settings.CanvasEdit.Scales;

            if (isZoomIn)
            {
                // Zooming in picks the first entry above the current scale, or the last entry if
                // none is above; with scales {1, 2, 4, 8}, 3 goes to 4 and 8 stays 8. An empty
                // list throws here.
                newScale = available[^1];
                for (int i = 0; i < available.Length; i++)
                {
                    if (available[i] > canvas.ViewScale) { newScale = available[i]; break; }
                }
            }
            else
            {
                // Zooming out mirrors this: the last entry below the current scale, or the first
                // entry; 3 goes to 2.
                newScale = available[0];
                for (int i = available.Length - 1; i >= 0; i--)
                {
                    if (available[i] < canvas.ViewScale) { newScale = available[i]; break; }
                }
            }

            // When no step exists, the scale and view position stay untouched.
            if (nowScale == newScale) return;

            canvas.ViewScale = newScale;

            // 場所補正
            PointF pos = new(Brabenia.Clamp(px.X, 0, canvas.Size.Width), Brabenia.Clamp(px.Y, 0, canvas.Size.Height));

            // pos is px clamped to 0..canvas size, so a pointer outside the canvas anchors the
            // zoom at the nearest edge.
            PointF viewPosition = canvas.ViewPosition;

            float newX = (pos.X - viewPosition.X) * (nowScale / newScale) + viewPosition.X;
            float newY = (pos.Y - viewPosition.Y) * (nowScale / newScale) + viewPosition.Y;
            // The view position moves toward pos by (1 − now/new) of the distance: with view 100,
            // pos 200 and scale 1 → 2, newX is 150 and the view position becomes 150.
            PointF newPosition = new(viewPosition.X + (pos.X - newX), viewPosition.Y + (pos.Y - newY));

            canvas.ViewPosition = newPosition;
        }

        // カレントレイヤーが描画できるか
        public bool IsDrawable(ICanvas canvas)
        {
            // Returns false for a null canvas, for no current root, or for current layer −1;
            // otherwise the layer's drawable flag decides.
            if (canvas == null) return false;
            if (canvas.LayerSelector.CurrentRoot == null) return false;
            int curid = canvas.LayerSelector.CurrentRoot.CurrentLayer;
            if (curid == -1) return false;
            return canvas.Layers.GetLayerInfoDrawable(curid);
        }

        // グリッドにスナップするか
        public bool IsSnappingToGrid(ICanvas canvas)
        {
            // Snapping needs both the session's grid-snap setting and a visible grid on this
            // canvas.
            return models.Session.CanvasEdit.GridSnap && canvas.GridVisible;
        }

        // 描画色を返す
        public byte GetDrawColor(ICanvas canvas, CanvasEditDrawColorType colorType)
        {
            // Any color type other than main or sub gives palette index 0.
            if (colorType == CanvasEditDrawColorType.MainColor) return canvas.Palette.MainColorIndex;
            else if (colorType == CanvasEditDrawColorType.SubColor) return canvas.Palette.SubColorIndex;
            else return 0;
        }

        // スナップした座標を返す
        public Point GetSnapPt(ICanvas canvas, Point pt)
        {
            Size gridSize = canvas.GridSize;

            if (gridSize.Width == 0 || gridSize.Height == 0) throw new Exception();

            // Integer division truncates toward zero: with grid 16, 37 snaps to 32 and −5 snaps to
            // 0.
            int x = pt.X / gridSize.Width * gridSize.Width;
            int y = pt.Y / gridSize.Height * gridSize.Height;

            return new(x, y);
        }

        // 範囲をグリッドに合わせた範囲に変換する
        /// <param name="clamp">嵌め込むキャンバスのサイズを考慮するときは指定</param>
        public Rectangle GetSnapRect(ICanvas canvas, Rectangle rect, bool clamp = false)
        {
            Size gridSize = canvas.GridSize;

            if (gridSize.Width == 0 || gridSize.Height == 0) throw new Exception();

            int x = rect.Left / gridSize.Width * gridSize.Width;
            // Right and Bottom are exclusive, so the last pixel is snapped up to the end of its
            // cell: Left 5, Right 20 and grid 8 give x 0, r 23 and width 24.
            int r = (rect.Right - 1) / gridSize.Width * gridSize.Width + gridSize.Width - 1;
            int y = rect.Top / gridSize.Height * gridSize.Height;
            int b = (rect.Bottom - 1) / gridSize.Height * gridSize.Height + gridSize.Height - 1;

            if (clamp)
            {
                // Only the far edges are clamped to the last canvas pixel; Left and Top are left
                // unchanged.
                r = Brabenia.Min(r, canvas.Size.Width - 1);
                b = Brabenia.Min(b, canvas.Size.Height - 1);
            }

            return new(x, y, r - x + 1, b - y + 1);
        }

        // キャンバスの表示範囲を勝手に動かす
        public void OutOfBoundsScroll(Point DevicePx)
        {
            if (state.Canvas == null) return;

            int speedX = 0;
            int speedY = 0;

            // Within 24 px of an edge, speed is the depth into that margin divided by 6, clamped
            // to 1..48, and negative toward the left or top: X 0 gives −4, and X 20 gives −1.
            if (DevicePx.X < 24)
            {
                speedX = 24 - DevicePx.X;
                speedX = -Brabenia.Clamp(speedX / 6, 1, 48);
            }
            else if (DevicePx.X >= state.Workspace.PanelSize.Width - 24)
            {
                speedX = DevicePx.X - (state.Workspace.PanelSize.Width - 24);
                speedX = Brabenia.Clamp(speedX / 6, 1, 48);
            }
            if (DevicePx.Y < 24)
            {
                speedY = 24 - DevicePx.Y;
                speedY = -Brabenia.Clamp(speedY / 6, 1, 48);
            }
            else if (DevicePx.Y >= state.Workspace.PanelSize.Height - 24)
            {
                speedY = DevicePx.Y - (state.Workspace.PanelSize.Height - 24);
                speedY = Brabenia.Clamp(speedY / 6, 1, 48);
            }

            // A flipped view reverses direction, so the scroll still follows the pointer on
            // screen.
            speedX *= state.Canvas.ViewFlipH ? -1 : 1;
            speedY *= state.Canvas.ViewFlipV ? -1 : 1;

            if (speedX == 0 && speedY == 0)
            {
                state.Workspace.Scroll.StopAutoScroll();
            }
            else
            {
                // Speeds are divided by ViewScale, turning screen pixels into canvas units: speed
                // 4 at scale 2 becomes 2.
                state.Workspace.Scroll.StartAutoScroll(new PointF(speedX / state.Canvas.ViewScale, speedY / state.Canvas.ViewScale));
            }
        }
    }
}
