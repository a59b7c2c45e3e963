/*
 * Holds three canvas drag handlers for placing sprite frames. The first adds one frame when a drag
 * starts. The second lets the user drag out a rectangle, previewed on the temporary image, that
 * becomes the size and location of the first sprite. The third leaves AddSprite mode when a drag
 * starts. Each handler returns at once when the event has no canvas, except the third, which does
 * not read the canvas.
 */
namespace SpriteEditor.Application
{
    using System.Drawing;
    using Domain;
    using Domain.CanvasBoard;

    internal class CanvasWidgetDragEventAddSprite : ICanvasWidgetDragEvent
    {
        private CanvasWidgetArgs args;

        public CanvasWidgetDragEventAddSprite(CanvasWidgetArgs args)
        {
            this.args = args;
        }

        public void DragStart(CanvasWidgetDragEventArgs e)
        {
            if (e.Canvas == null) return;

            var size = e.Canvas.SpriteFrames.Size;
            // A zero or negative frame size ends the call here, so no frame is added.
            if (size.Width <= 0 || size.Height <= 0) return;

            Point loc;
            // With snapping on, the grid picks the point. Otherwise the frame is centred on the
            // cursor: a 16×16 frame with the cursor at (20,30) gets location (12,22).
            if (args.Grid.IsSnapping(e.Canvas))
            {
                loc = args.Grid.GetSnapPt(e.Canvas, e.CanvasPx);
            }
            else
            {
                loc = new Point(e.CanvasPx.X - size.Width / 2, e.CanvasPx.Y - size.Height / 2);
            }
            // The bounds passed are 0 and canvas size minus frame size, so a 64-wide canvas with a
            // 16-wide frame gives 0 to 48.
            loc.X = Brabenia.Clamp(loc.X, 0, e.Canvas.Size.Width - size.Width);
            loc.Y = Brabenia.Clamp(loc.Y, 0, e.Canvas.Size.Height - size.Height);

            var frame = new CanvasSpriteFrame();
            frame.Location = loc;

            // The frame goes through the canvas command object rather than being added to the
            // frame list directly.
            e.Canvas.Cmd.SpriteFrames.AddSprite(frame);
        }
        /// <summary>
        /// The remaining callbacks are empty, so a drag adds exactly one frame, at its start.
        /// </summary>
        public void DragMove(CanvasWidgetDragEventArgs e) { }
        public void DragEnd(CanvasWidgetDragEventArgs e) { }
        public void DragCancel(CanvasWidgetDragEventArgs e) { }
        public void Tick(CanvasWidgetDragEventArgs e, float delta) { }
    }

    internal class CanvasWidgetDragEventAddSpriteFirst : ICanvasWidgetDragEvent
    {
        private CanvasWidgetArgs args;
        private CanvasWidgetAutoScrollHelper autoScroll;

        public CanvasWidgetDragEventAddSpriteFirst(CanvasWidgetArgs args)
        {
            this.args = args;
            autoScroll = new CanvasWidgetAutoScrollHelper();
        }

        public void DragStart(CanvasWidgetDragEventArgs e)
        {
            if (e.Canvas == null) return;

            // The drag rectangle is snapped to the grid and then cut to the canvas rectangle.
            // DragMove and DragEnd repeat the same three steps, so the preview always matches the
            // frame that is finally set.
            var rect = e.CanvasDrag.GetRect();
            rect = args.Grid.GetSnapRect(e.Canvas, rect);
            rect = Rectangle.Intersect(rect, e.CanvasRect);

            // The temporary image is cleared before each redraw so that only the current one-pixel
            // outline remains.
            args.TemporaryImage.Clear(e.Canvas);
            args.TemporaryImage.DrawRectangle(e.Canvas, rect, 1);
            args.TemporaryImage.RenderAsOpponentColor(e.Canvas, false);

            // At the start only the cursor position is shown; DragMove also reports the rectangle.
            args.StatusDisplay.SetEditInfoCursor(e.CanvasPx);
        }

        public void DragMove(CanvasWidgetDragEventArgs e)
        {
            if (e.Canvas == null) return;

            var rect = e.CanvasDrag.GetRect();
            rect = args.Grid.GetSnapRect(e.Canvas, rect);
            rect = Rectangle.Intersect(rect, e.CanvasRect);

            args.TemporaryImage.Clear(e.Canvas);
            args.TemporaryImage.DrawRectangle(e.Canvas, rect, 1);
            args.TemporaryImage.RenderAsOpponentColor(e.Canvas, false);

            args.StatusDisplay.SetEditInfoRect(e.CanvasPx, rect);
        }

        public void DragEnd(CanvasWidgetDragEventArgs e)
        {
            if (e.Canvas == null) return;

            var rect = e.CanvasDrag.GetRect();
            rect = args.Grid.GetSnapRect(e.Canvas, rect);
            rect = Rectangle.Intersect(rect, e.CanvasRect);

            var frame = new CanvasSpriteFrame();
            frame.Location = rect.Location;
            // The dragged rectangle's size is passed as the sprite size and its corner as the new
            // frame's location.
            e.Canvas.Cmd.SpriteFrames.SetFirstSprite(rect.Size, frame);

            // Ending or cancelling turns off the temporary image so that the outline disappears.
            args.TemporaryImage.DisableRendering(e.Canvas);
        }

        public void DragCancel(CanvasWidgetDragEventArgs e)
        {
            if (e.Canvas == null) return;
            args.TemporaryImage.DisableRendering(e.Canvas);
        }

        public void Tick(CanvasWidgetDragEventArgs e, float delta)
        {
            if (e.Canvas == null) return;

            //HACK:オートスクロールのために再計算させる
            if (autoScroll.Scroll(e.Canvas, e.Camera, e.DevicePx, delta))
            {
                // When the auto-scroll helper reports a scroll, the rectangle and status are
                // recomputed even though the pointer has not moved.
                DragMove(e);
            }
        }
    }

    internal class CanvasWidgetDragEventEndSpriteAdding : ICanvasWidgetDragEvent
    {
        private CanvasWidgetArgs args;

        public CanvasWidgetDragEventEndSpriteAdding(CanvasWidgetArgs args)
        {
            this.args = args;
        }

        public void DragStart(CanvasWidgetDragEventArgs e)
        {
            // Only an active AddSprite mode is turned off; any other mode is left as it is.
            if (args.Domains.Context.Mode == EditorModeType.AddSprite)
            {
                args.Domains.Context.DeactivateMode();
            }
        }
        public void DragMove(CanvasWidgetDragEventArgs e) { }
        public void DragEnd(CanvasWidgetDragEventArgs e) { }
        public void DragCancel(CanvasWidgetDragEventArgs e) { }
        public void Tick(CanvasWidgetDragEventArgs e, float delta) { }
    }
}
