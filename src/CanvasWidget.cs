/*
 * Tool handlers for a canvas widget, each implementing the drag interface's DragStart, DragMove,
 * DragEnd, DragCancel and Tick. The drawing tools clear the shared temporary image from the
 * injected CanvasWidgetArgs, draw a preview into it on start and move, copy it into the layer with
 * DrawToMain on end, and call DisableRendering on end or cancel. The selection tools render the
 * temporary image in contrasting colours and, on end, clone its buffer or build a filled mask to
 * add to, subtract from or replace the marquee. Before changing pixels, most tools first call
 * FinishFloating on the marquee. Tools that auto-scroll re-run DragMove from Tick when the view
 * has scrolled.
 */
using OpenTK.GLControl;
using System.Numerics;
using SpriteEditor.Domain.CanvasBoard;


namespace SpriteEditor;

/// <summary>
/// CanvasWidget's Z layer.
/// </summary>
class CanvasWidgetZ
{
   // Canvas.
   public const int TransparencyGridBack = 0;
   /// <summary>
   /// The onion-skin and canvas image layers follow the back transparency grid.
   /// </summary>
   public const int OnionSkinPrev = 1;
   public const int OnionSkinNext = 2;
   public const int CanvasImage = 3;
   /// <summary>
   /// Each temporary constant is its base constant plus 10, so the 10 to 13 group repeats the 0 to
   /// 3 order.
   /// </summary>
   public const int TransparencyGridTemporary = 10;
   public const int OnionSkinPrevTemporary = 11;
   public const int OnionSkinNextTemporary = 12;
   public const int TemporaryImage = 13;
   /// <summary>
   /// The grid lines sit above every canvas and temporary layer.
   /// </summary>
   public const int GridSmall = 20;
   public const int GridLarge = 21;

   // Canvas' operation.
   public const int MarqueeToolOperator = 30;
   /// <summary>
   /// The marquee outline sits above its tool operator.
   /// </summary>
   public const int Marquee = 40;

   // Canvas' operation.
   public const int NormalToolOperator = 50;
   /// <summary>
   /// The normal-tool and browsing operators sit above the marquee.
   /// </summary>
   public const int BrowsingOperator = 51;

   // Others.
   public const int InfoToast = 1000;

   // Canvas resize tool.
   public const int CanvasResizePreview = 100;
   /// <summary>
   /// The corner handle is 101 and the edge handle 102, so edges sit above corners.
   /// </summary>
   public const int CanvasResizeHandleEdge = 102;
   public const int CanvasResizeHandleCorner = 101;
   /// <summary>
   /// The resize, sprite-edit and sprite-add groups each start at 100.
   /// </summary>
   public const int CanvasResizeArea = 103;


   // Sprite Edit Mode.
   public const int MarqueeTransform = 100;


   // Sprite Add Mode.
   public const int AddSpriteOperator = 100;
}

/// <summary>
/// A drag event bucket stands on host side of CanvasWidget.
/// </summary>
class CanvasHostDragEventBucket
   : ICanvasWidgetDragEvent
{
   /// <summary>
   /// Decides which colour GetColor returns, both for the preview and for the committed fill.
   /// </summary>
   public CanvasEditDrawColorType ColorType;
   /// <summary>
   /// Passed through to CreateBucketMask to limit the fill region to the current layer.
   /// </summary>
   public bool ReferCurrentLayerOnly;
   /// <summary>
   /// When true, only the outline of the flood mask is drawn instead of the whole region.
   /// </summary>
   public bool OutlineFill;

   /// <summary>
   /// Shared services (temporary image, colour, grid, status) used by every handler that holds
   /// them.
   /// </summary>
   private SpriteEditor.Application.CanvasWidgetArgs args;

   public CanvasHostDragEventBucket(SpriteEditor.Application.CanvasWidgetArgs args)
   {
      this.args = args;
   }

   /// <summary>
   /// The whole fill is worked out here; later drags do not change it, and DragEnd commits whatever
   /// this left in the temporary image.
   /// </summary>
   public void DragStart(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Deactivate floating status before modification.
      e.Canvas.Cmd.Marquee.FinishFloating();

      // Create flood fill mask.
      using (var bucketResult = args.Color.CreateBucketMask(e.Canvas, e.CanvasPx, ReferCurrentLayerOnly, true))
      {
         // A disabled result or a null mask leaves the temporary image unchanged and returns.
         if (bucketResult.Enabled != true) return;
         if (bucketResult.Mask is null) return;

         // Both branches copy the mask into the same rectangle of the temporary image, so source
         // and destination rects match.
         if (OutlineFill == true)
         {
            args.TemporaryImage.FillMaskOutline(e.Canvas, bucketResult.Mask, bucketResult.Rect, bucketResult.Rect);
         }
         else
         {
            args.TemporaryImage.CopyTexture(e.Canvas, bucketResult.Mask, bucketResult.Rect, bucketResult.Rect);
         }
         // Called inside the using block, after the mask has been copied and before it is
         // disposed.
         args.TemporaryImage.RenderAsLayer(e.Canvas, args.Color.GetColor(e.Canvas, ColorType));
      }

   }

   /// <summary>
   /// Movement has no effect on a bucket fill.
   /// </summary>
   public void DragMove(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Nope.
   }

   /// <summary>
   /// GetColor is evaluated again here, so a colour changed during the drag is the one committed.
   /// </summary>
   public void DragEnd(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Save result into bitmap layer.
      args.TemporaryImage.DrawToMain(e.Canvas, args.Color.GetColor(e.Canvas, ColorType));
      // Hides the preview only after DrawToMain has copied it, and the refresh then shows the
      // committed layer.
      args.TemporaryImage.DisableRendering(e.Canvas);
      e.Canvas.Refresh();
   }

   /// <summary>
   /// Discards the preview without touching the layer.
   /// </summary>
   public void DragCancel(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Cancel result.
      args.TemporaryImage.DisableRendering(e.Canvas);
   }

   /// <summary>
   /// The bucket does not auto-scroll.
   /// </summary>
   public void Tick(CanvasWidgetDragEventArgs e, float delta)
   {
      // Nope.
   }

}

/// <summary>
/// A drag event eyedropper stands on host side of CanvasWidget.
/// </summary>
class CanvasHostDragEventEyedropper
   : ICanvasWidgetDragEvent
{
   /// <summary>
   /// Passed to PickColor so that only the current layer is sampled.
   /// </summary>
   public bool ReferCurrentLayerOnly;

   private SpriteEditor.Application.CanvasWidgetArgs args;

   public CanvasHostDragEventEyedropper(SpriteEditor.Application.CanvasWidgetArgs args)
   {
      this.args = args;
   }

   /// <summary>
   /// Unlike the drawing tools, the eyedropper does not check IsDrawable, so it works on any
   /// canvas.
   /// </summary>
   public void DragStart(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null) return;

      // Hack: Erase temporary image in advance.
      args.TemporaryImage.DisableRendering(e.Canvas);

      // Deactivate floating status before modification.
      e.Canvas.Cmd.Marquee.FinishFloating();
      // Refreshes the canvas after the preview is hidden and floating is finished, before
      // sampling.
      e.Canvas.Refresh();

      // Pick color.
      var colorIndex = args.Color.PickColor(e.Canvas, e.CanvasPx, ReferCurrentLayerOnly);
      // PickColor returns -1 when no colour index is found, and the status info is then cleared.
      if (colorIndex == -1)
      {
         args.StatusDisplay.ClearEditInfo();
      }
      else
      {
         // The index is cast to byte, so PickColor results are expected to be within 0 to 255.
         e.Canvas.Palette.MainColorIndex = (byte)colorIndex;
         var color = e.Canvas.Palette.GetSurfaceColor(colorIndex);
         // Reports the picked position, index, surface colour and layer mode in the status bar.
         args.StatusDisplay.SetEditInfoEyedropper(e.CanvasPx, colorIndex, color, ReferCurrentLayerOnly);
      }

      // Refresh cursor.
      e.Cursor.Type = GuiCursorType.Eyedropper;
   }

   /// <summary>
   /// Repeats the pick on every move, so dragging updates the main colour continuously.
   /// </summary>
   public void DragMove(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null) return;

      // Pick color.
      var colorIndex = args.Color.PickColor(e.Canvas, e.CanvasPx, ReferCurrentLayerOnly);
      if (colorIndex == -1)
      {
         args.StatusDisplay.ClearEditInfo();
         // Returns early so the palette keeps the last valid pick.
         return;
      }
      e.Canvas.Palette.MainColorIndex = (byte)colorIndex;
      var color = e.Canvas.Palette.GetSurfaceColor(colorIndex);
      args.StatusDisplay.SetEditInfoEyedropper(e.CanvasPx, colorIndex, color, ReferCurrentLayerOnly);

   }

   /// <summary>
   /// Picking is complete once the pointer stops; there is nothing to commit.
   /// </summary>
   public void DragEnd(CanvasWidgetDragEventArgs e)
   {
      // Nope.
   }

   public void DragCancel(CanvasWidgetDragEventArgs e)
   {
      // Nope.
   }

   public void Tick(CanvasWidgetDragEventArgs e, float delta)
   {
      // Nope.
   }

}

/// <summary>
/// A drag event geometric shape stands on host side of CanvasWidget.
/// </summary>
class CanvasHostDragEventGeometricShape
   : ICanvasWidgetDragEvent
{
   /// <summary>
   /// Sets the colour for both the preview and the committed shape.
   /// </summary>
   public CanvasEditDrawColorType ColorType;
   /// <summary>
   /// Only the four rectangle and ellipse values produce a drawing; any other value renders an
   /// empty temporary image.
   /// </summary>
   public CanvasEditDrawShapeType ShapeType;
   /// <summary>
   /// Outline thickness for DrawRectangle and DrawEllipse; the filled shapes ignore it.
   /// </summary>
   public int LineWidth = 1;

   private SpriteEditor.Application.CanvasWidgetArgs args;

   /// <summary>
   /// Owned per handler and driven from Tick while the drag is active.
   /// </summary>
   private SpriteEditor.Application.CanvasWidgetAutoScrollHelper autoScroll;


   public CanvasHostDragEventGeometricShape(SpriteEditor.Application.CanvasWidgetArgs args)
   {
      this.args = args;
      this.autoScroll = new();
   }

   /// <summary>
   /// The drag rectangle is snapped to the grid before anything is drawn.
   /// </summary>
   public void DragStart(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;
      var rect = args.Grid.GetSnapRect(e.Canvas, e.CanvasDrag.GetRect());

      // Deactivate floating status before modification.
      e.Canvas.Cmd.Marquee.FinishFloating();

      // Draw to temporary image.
      args.TemporaryImage.Clear(e.Canvas);
      // The temporary image is cleared first, so the shape always shows the current rectangle
      // without leftover pixels.
      if (ShapeType == CanvasEditDrawShapeType.DrawRectangle)
      {
         args.TemporaryImage.DrawRectangle(e.Canvas, rect, LineWidth);
      }
      else if (ShapeType == CanvasEditDrawShapeType.FillRectangle)
      {
         args.TemporaryImage.FillRectangle(e.Canvas, rect);
      }
      else if (ShapeType == CanvasEditDrawShapeType.DrawEllipse)
      {
         args.TemporaryImage.DrawEllipse(e.Canvas, rect, LineWidth);
      }
      else if (ShapeType == CanvasEditDrawShapeType.FillEllipse)
      {
         args.TemporaryImage.FillEllipse(e.Canvas, rect);
      }
      // Shows the temporary image as a layer in the chosen colour.
      args.TemporaryImage.RenderAsLayer(e.Canvas, args.Color.GetColor(e.Canvas, ColorType));
   }

   /// <summary>
   /// Same drawing as DragStart, because each move rebuilds the shape from the drag's begin point
   /// to the current point.
   /// </summary>
   public void DragMove(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;
      var rect = args.Grid.GetSnapRect(e.Canvas, e.CanvasDrag.GetRect());

      // Draw to temporary image.
      args.TemporaryImage.Clear(e.Canvas);
      if (ShapeType == CanvasEditDrawShapeType.DrawRectangle)
      {
         args.TemporaryImage.DrawRectangle(e.Canvas, rect, LineWidth);
      }
      else if (ShapeType == CanvasEditDrawShapeType.FillRectangle)
      {
         args.TemporaryImage.FillRectangle(e.Canvas, rect);
      }
      else if (ShapeType == CanvasEditDrawShapeType.DrawEllipse)
      {
         args.TemporaryImage.DrawEllipse(e.Canvas, rect, LineWidth);
      }
      else if (ShapeType == CanvasEditDrawShapeType.FillEllipse)
      {
         args.TemporaryImage.FillEllipse(e.Canvas, rect);
      }
      args.TemporaryImage.RenderAsLayer(e.Canvas, args.Color.GetColor(e.Canvas, ColorType));

      // Update status bar.
      args.StatusDisplay.SetEditInfoRect(e.CanvasPx, rect);
   }

   /// <summary>
   /// Copies the last preview into the layer in the current colour.
   /// </summary>
   public void DragEnd(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Save result into bitmap layer.
      args.TemporaryImage.DrawToMain(e.Canvas, args.Color.GetColor(e.Canvas, ColorType));
      args.TemporaryImage.DisableRendering(e.Canvas);
      e.Canvas.Refresh();
   }

   /// <summary>
   /// Drops the preview; the layer keeps its earlier pixels.
   /// </summary>
   public void DragCancel(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Cancel result.
      args.TemporaryImage.DisableRendering(e.Canvas);
   }

   /// <summary>
   /// Needs no IsDrawable check here because DragMove checks it itself.
   /// </summary>
   public void Tick(CanvasWidgetDragEventArgs e, float delta)
   {
      // Property.
      if (e.Canvas is null) return;

      // Property.
      if (autoScroll.Scroll(e.Canvas, e.Camera, e.DevicePx, delta))
      {
         // When Scroll reports true, DragMove re-runs so the preview is rebuilt without waiting
         // for a mouse event.
         DragMove(e);
      }
   }
}

/// <summary>
/// A drag event magic wand stands on host side of CanvasWidget.
/// </summary>
class CanvasHostDragEventMagicWand
   : ICanvasWidgetDragEvent
{
   /// <summary>
   /// Passed to both CreateColorMask and CreateBucketMask.
   /// </summary>
   public bool ReferCurrentLayerOnly;
   /// <summary>
   /// True picks every matching colour through CreateColorMask; false floods only the connected
   /// region through CreateBucketMask.
   /// </summary>
   public bool SelectAll;

   private SpriteEditor.Application.CanvasWidgetArgs args;

   public CanvasHostDragEventMagicWand(SpriteEditor.Application.CanvasWidgetArgs args)
   {
      this.args = args;
   }

   /// <summary>
   /// Builds the selection preview once at press time; DragEnd converts it into the marquee.
   /// </summary>
   public void DragStart(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Create color mask.
      if (SelectAll)
      {
         (var mask, var rect) = args.Color.CreateColorMask(e.Canvas, e.CanvasPx, ReferCurrentLayerOnly);
         // The colour mask is copied into the same rectangle it covers on the canvas.
         args.TemporaryImage.CopyTexture(e.Canvas, mask, rect, rect);
         args.TemporaryImage.RenderAsOpponentColor(e.Canvas, true);
         // The tuple result has no using block, so the mask is disposed by hand once it has been
         // copied.
         mask.Dispose();
         return;
      }

      // Create flood fill mask.
      using (var bucketResult = args.Color.CreateBucketMask(e.Canvas, e.CanvasPx, ReferCurrentLayerOnly, false))
      {
         // Returns without a preview if the result is disabled or has no mask, leaving the
         // temporary image as it was.
         if (bucketResult.Enabled != true) return;
         if (bucketResult.Mask is null) return;

         args.TemporaryImage.CopyTexture(e.Canvas, bucketResult.Mask, bucketResult.Rect, bucketResult.Rect);
         // The same opponent-colour rendering as the select-all branch.
         args.TemporaryImage.RenderAsOpponentColor(e.Canvas, true);
      }
   }

   /// <summary>
   /// Moving does not change a magic-wand selection.
   /// </summary>
   public void DragMove(CanvasWidgetDragEventArgs e)
   {
   }

   /// <summary>
   /// Turns the area drawn by DragStart into marquee changes.
   /// </summary>
   public void DragEnd(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Save result into mask.
      var lastRect = e.Canvas.TemporaryImage.TotalEditRect;
      // An empty total edit rect, such as after an early return in DragStart, leaves the marquee
      // unchanged but still hides the preview.
      if (lastRect.Width >= 1 && lastRect.Height >= 1)
      {
         // The clone covers only the edited rectangle and is disposed when DragEnd returns, so it
         // lives only for the marquee call below.
         using var texture = e.Canvas.TemporaryImage.Buffer.Clone(lastRect);

         // Shift adds to the selection, Alt subtracts from it, and no modifier replaces it; Shift
         // wins if both are held.
         if (e.IsShiftPressed == true)
         {
            e.Canvas.Cmd.Marquee.AddMask(texture, lastRect.Location);
         }
         else if (e.IsAltPressed == true)
         {
            e.Canvas.Cmd.Marquee.SubtractMask(texture, lastRect.Location);
         }
         else
         {
            e.Canvas.Cmd.Marquee.SetMask(texture, lastRect.Location);
         }
      }
      // Runs on both paths, so the preview never stays after release.
      args.TemporaryImage.DisableRendering(e.Canvas);
   }

   public void DragCancel(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Cancel result.
      args.TemporaryImage.DisableRendering(e.Canvas);
   }

   public void Tick(CanvasWidgetDragEventArgs e, float delta)
   {
      // Nope.
   }

}

/// <summary>
/// Event: Request to show marquee menu.
/// </summary>
class CanvasHostDragEventMarqueeMenu
   : ICanvasWidgetDragEvent
{
   /// <summary>
   /// Raised once per press; it has no handlers until the host subscribes.
   /// </summary>
   public event Action? EvRequestToShowMarqueeMenu;

   /// <summary>
   /// Only the press matters: it asks the host to show the menu, and the rest of the drag is
   /// ignored.
   /// </summary>
   public void DragStart(CanvasWidgetDragEventArgs args)
   {
      EvRequestToShowMarqueeMenu?.Invoke();
   }
   public void DragMove(CanvasWidgetDragEventArgs args)
   {
   }
   public void DragEnd(CanvasWidgetDragEventArgs args)
   {
   }
   public void DragCancel(CanvasWidgetDragEventArgs args)
   {
   }

   public void Tick(CanvasWidgetDragEventArgs e, float delta)
   {
      // Nope.
   }
}

/// <summary>
/// Event: Manipulate marquee's area.
/// </summary>
class CanvasHostDragEventMarqueePen
   : ICanvasWidgetDragEvent
{
   /// <summary>
   /// When true, the pen stroke removes its area from the selection instead of adding it.
   /// </summary>
   public bool IsEraser;
   /// <summary>
   /// Width of the stroke that is later cloned as the mask.
   /// </summary>
   public int LineWidth = 1;

   private SpriteEditor.Application.CanvasWidgetArgs args;

   public CanvasHostDragEventMarqueePen(SpriteEditor.Application.CanvasWidgetArgs args)
   {
      this.args = args;
   }

   /// <summary>
   /// Start, move and end do not check IsDrawable, because they change only the selection.
   /// </summary>
   public void DragStart(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null) return;

      // Deactivate floating status before modification.
      e.Canvas.Cmd.Marquee.FinishFloating();

      // Draw a line in temporary layer.
      args.TemporaryImage.Clear(e.Canvas);
      // A line from the press point to itself marks a single dot of LineWidth.
      args.TemporaryImage.DrawLine(e.Canvas, e.CanvasPx, e.CanvasPx, LineWidth);
      args.TemporaryImage.RenderAsOpponentColor(e.Canvas, true);

      // Refresh cursor.
      e.Cursor.Type = GuiCursorType.Draw;
      // Shows the cursor position in the status bar.
      args.StatusDisplay.SetEditInfoCursor(e.CanvasPx);
   }

   /// <summary>
   /// Unlike the paint pen, the image is not cleared, so segments collect into a single stroke.
   /// </summary>
   public void DragMove(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null) return;

      // Draw a line in temporary layer.
      args.TemporaryImage.DrawLine(e.Canvas, e.CanvasDrag.Location, e.CanvasDrag.LastLocation, LineWidth);
      // Re-rendered after each segment so that the growing stroke stays visible.
      args.TemporaryImage.RenderAsOpponentColor(e.Canvas, true);
      args.StatusDisplay.SetEditInfoCursor(e.CanvasPx);
   }

   public void DragEnd(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null) return;
      // Clamps the stroke's total edit rect to the canvas bounds, so the clone and mask stay
      // inside the image; for example, an edit rect of (-2,0,10,10) on a 64×64 canvas becomes
      // (0,0,8,10).
      var rect = Rectangle.Intersect(e.Canvas.TemporaryImage.TotalEditRect, new Rectangle(Point.Empty, e.Canvas.Size));

      // Get result texture.
      using var texture = e.Canvas.TemporaryImage.Buffer.Clone(rect);

      // The whole stroke becomes one subtract or one add, chosen only by IsEraser.
      if (IsEraser == true)
      {
         e.Canvas.Cmd.Marquee.SubtractMask(texture, rect.Location);
      }
      else
      {
         e.Canvas.Cmd.Marquee.AddMask(texture, rect.Location);
      }
      // Hides the stroke after the marquee has taken the mask, then refreshes the view.
      args.TemporaryImage.DisableRendering(e.Canvas);
      e.Canvas.Refresh();
   }

   /// <summary>
   /// Unlike start, move and end, this returns without hiding the stroke when the canvas is not
   /// drawable.
   /// </summary>
   public void DragCancel(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Cancel result.
      args.TemporaryImage.DisableRendering(e.Canvas);
   }

   public void Tick(CanvasWidgetDragEventArgs e, float delta)
   {
      // Nope.
   }
}

/// <summary>
/// Event: Manipulate marquee's area.
/// </summary>
class CanvasHostDragEventMarqueeSub
   : ICanvasWidgetDragEvent
{
   public event Action? EvRequestToShowMarqueeMenu;

   /// <summary>
   /// Acts as a toggle: a press on an active selection clears it, and a press with no selection
   /// opens the menu.
   /// </summary>
   public void DragStart(CanvasWidgetDragEventArgs args)
   {
      // Check canvas.
      if (args.Canvas is null) return;

      // If already enabled, just disable it.
      if (args.Canvas.Marquee.Enabled == true)
      {
         args.Canvas.Cmd.Marquee.Disable();
         // Returns so that clearing the selection and opening the menu never happen on the same
         // press.
         return;
      }

      // If not, request marquee menu.
      EvRequestToShowMarqueeMenu?.Invoke();
   }

   public void DragMove(CanvasWidgetDragEventArgs args)
   {
   }

   public void DragEnd(CanvasWidgetDragEventArgs args)
   {
   }

   public void DragCancel(CanvasWidgetDragEventArgs args)
   {
   }

   public void Tick(CanvasWidgetDragEventArgs e, float delta)
   {
      // Nope.
   }
}

/// <summary>
/// Event: Move marquee's mask image.
/// </summary>
class CanvasHostDragEventMove
   : ICanvasWidgetDragEvent
{
   /// <summary>
   /// Static, so it is shared by every instance and counts drags for the whole process.
   /// </summary>
   static int idCount;

   private SpriteEditor.Application.CanvasWidgetArgs args;
   /// <summary>
   /// Tracks the grid-snapped pointer position; its LastMotion is the step since the previous
   /// update.
   /// </summary>
   private DragAndDrop drag = new DragAndDrop();
   /// <summary>
   /// Records whether this drag issued any move command, which DragCancel needs.
   /// </summary>
   private bool hasMoved;

   public CanvasHostDragEventMove(SpriteEditor.Application.CanvasWidgetArgs args)
   {
      this.args = args;
   }

   /// <summary>
   /// The drag begins on a snapped point, so all later motions are whole grid steps.
   /// </summary>
   public void DragStart(CanvasWidgetDragEventArgs e)
   {
      // Check canvas.
      if (e.Canvas is null) return;

      // Refresh cursor.
      e.Cursor.Type = GuiCursorType.Cross;

      // Gives this drag a new number so that every command it sends shares a single key, for
      // example "drag_event3" during the third drag.
      idCount++;
      // Reset for each drag so a cancel after a plain click removes nothing.
      hasMoved = false;

      // Track.
      drag.Start(args.Grid.GetSnapPt(e.Canvas, e.CanvasPx));
   }

   /// <summary>
   /// Each move applies only the step since the previous update, not the total offset from the
   /// start.
   /// </summary>
   public void DragMove(CanvasWidgetDragEventArgs e)
   {
      // Check canvas.
      if (e.Canvas is null) return;

      // Update.
      drag.Update(args.Grid.GetSnapPt(e.Canvas, e.CanvasPx));
      // Set before the command is issued, so a cancel will remove it.
      hasMoved = true;

      // With a selection the floating marquee image moves; without one the base texture of the
      // layers is translated.
      if (e.Canvas.Marquee.Enabled == true)
      {
         // If marquee is enabled, move floating image.
         var p = new Point(
            e.Canvas.Marquee.Location.X + drag.LastMotion.X,
            e.Canvas.Marquee.Location.Y + drag.LastMotion.Y
            );
         // New position is the current marquee location plus the last step; for example, a
         // location of (10,4) with a step of (2,-1) gives (12,3).
         e.Canvas.Cmd.Marquee.SetLocation(p, "drag_event" + idCount.ToString());
         e.Canvas.Refresh();
      }
      else
      {
         // If marquee is not enabled, move actual image.
         e.Canvas.Cmd.Layers.TranslateBaseTexture(drag.LastMotion, "button_move" + idCount.ToString());
         // The key prefix differs from the marquee branch but carries the same drag number.
         e.Canvas.Refresh();
      }
   }

   public void DragEnd(CanvasWidgetDragEventArgs e)
   {
      // Check canvas.
      if (e.Canvas is null) return;

      // Nope.
   }

   /// <summary>
   /// The commands have already been applied during the drag, so undo is the only way to reverse
   /// them.
   /// </summary>
   public void DragCancel(CanvasWidgetDragEventArgs e)
   {
      // Check canvas.
      if (e.Canvas is null) return;

      // Removes only the newest undo entry, and only when this drag actually sent a move; a
      // click-then-cancel keeps earlier history.
      if (hasMoved) e.Canvas.Cmd.DeleteNewestUndoEntry(true);
      e.Canvas.Refresh();
   }

   public void Tick(CanvasWidgetDragEventArgs e, float delta)
   {
      // Nope.
   }
}

/// <summary>
/// A drag event pen stands on host side of CanvasWidget.
/// </summary>
class CanvasHostDragEventPen
   : ICanvasWidgetDragEvent
{
   /// <summary>
   /// Sets the colour of the preview and of the stroke committed on release.
   /// </summary>
   public CanvasEditDrawColorType ColorType;
   /// <summary>
   /// Width passed to every DrawLine and also used to size the backup and the drawing rect.
   /// </summary>
   public int LineWidth = 1;
   /// <summary>
   /// Enables replacing a single-pixel L-shaped corner with a direct line.
   /// </summary>
   public bool SmoothLine;

   /// <summary>
   /// Holds the pixels under the most recent single-pixel segment so smoothing can restore them.
   /// </summary>
   GLTexture8? txPrevBackup;

   /// <summary>
   /// True right after a smoothing step, which blocks a second smoothing on the next move.
   /// </summary>
   private bool isJustSmoothing;
   /// <summary>
   /// Start point of the previous segment, used as the far end of the replacement line.
   /// </summary>
   private Point lastLastLocation;
   /// <summary>
   /// Step of the previous move, compared with the current step in shouldSmoothing.
   /// </summary>
   private Point lastLastMotion;

   private SpriteEditor.Application.CanvasWidgetArgs args;

   public CanvasHostDragEventPen(SpriteEditor.Application.CanvasWidgetArgs args)
   {
      this.args = args;
   }

   /// <summary>
   /// Prepares the backup texture, hides any floating marquee, draws a dot and seeds the smoothing
   /// history.
   /// </summary>
   public void DragStart(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Temporary buffer for apply smooth line.
      // Note: Surrounding by transparent area is required.
      if (txPrevBackup is null || txPrevBackup.Width + 1 != LineWidth)
      {
         // The old texture is disposed before a new one replaces it.
         txPrevBackup?.Dispose();
         txPrevBackup = new GLTexture8(new Size(LineWidth + 1, LineWidth + 1));
      }

      // Deactivate floating status before modification.
      e.Canvas.Cmd.Marquee.FinishFloating();

      // Draw a line in temporary layer.
      args.TemporaryImage.Clear(e.Canvas);
      // A line from the press point to itself draws the first dot.
      args.TemporaryImage.DrawLine(e.Canvas, e.CanvasPx, e.CanvasPx, LineWidth);
      args.TemporaryImage.RenderAsLayer(e.Canvas, args.Color.GetColor(e.Canvas, ColorType));

      // Refresh cursor.
      e.Cursor.Type = GuiCursorType.Draw;
      args.StatusDisplay.SetEditInfoCursor(e.CanvasPx);

      // Smooth line.
      lastLastLocation = e.CanvasDrag.LastLocation;
      // These initial values come from the drag state at press time and are overwritten after the
      // first move.
      lastLastMotion = e.CanvasDrag.LastMotion;
   }

   /// <summary>
   /// Draws one segment per move, or, for a perpendicular pair of single-pixel steps, undoes the
   /// last segment and draws a diagonal.
   /// </summary>
   public void DragMove(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;
      // A zero step adds nothing and would overwrite the smoothing history, so it returns.
      if (e.CanvasDrag.Location == e.CanvasDrag.LastLocation) return;

      // Shortcut.
      var drag = e.CanvasDrag;
      var canvasWidget = e.Canvas;
      var tmpImage = args.TemporaryImage;

      // Smoothing.
      var point = drag.LastLocation;
      // The segment runs from point (the previous location) to drag.Location, and motion is its
      // step.
      var motion = drag.LastMotion;
      // Area of the segment about to be drawn, padded by the line width; the backup copies this
      // area.
      var drawingRect = getDrawingRect(drag.Location, point);


      // Smoothing is refused right after a smoothing step, so two corners in a row are not merged
      // into one longer line.
      if (isJustSmoothing == false && shouldSmoothing(motion, lastLastMotion))
      {
         // Do smoothing.
         var copyCanvasRect = canvasWidget.TemporaryImage.LastEditRect;
         // The backup is copied to the last edit rect on the canvas, starting at the backup's
         // origin.
         var copyTexRect = new Rectangle(Point.Empty, canvasWidget.TemporaryImage.LastEditRect.Size);
         // Copies the backup pixels back over the temporary image, erasing the corner segment
         // drawn on the previous move.
         tmpImage.CopyTexture(
            canvasWidget,
            txPrevBackup,
            copyCanvasRect,
            copyTexRect
            );
         // Draws straight from the start of the previous segment to the current point; for
         // example, moves (0,0) to (1,0) to (1,1) become a single line from (0,0) to (1,1).
         tmpImage.DrawLine(canvasWidget, drag.Location, lastLastLocation, LineWidth);
         // Marks that this step replaced a corner, so the next step draws normally.
         isJustSmoothing = true;
      }
      else
      {
         // Smooth line.
         if (SmoothLine && isUnsmoothMotion(motion)) // user cursor moved by single pixel
         {
            // The backup is taken before DrawLine, so it holds the pixels as they were before this
            // segment.
            GLPaint.SetTarget8(txPrevBackup!);
            GLPaint.Clear8();
            // Copies the drawing rect of the temporary buffer into the backup at its origin.
            GLPaint.CopyTexture8To8(canvasWidget.TemporaryImage.Buffer, 0, 0, drawingRect);
         }

         // Draw a line in temporary layer.
         tmpImage.DrawLine(canvasWidget, drag.Location, drag.LastLocation, LineWidth);
         // Clears the flag so the following step may be smoothed again.
         isJustSmoothing = false;
      }
      // Re-renders after either branch so the change is visible.
      args.TemporaryImage.RenderAsLayer(e.Canvas, args.Color.GetColor(e.Canvas, ColorType));


      // Stored only after drawing, so the next move compares its step with this one.
      lastLastLocation = point;
      lastLastMotion = motion;
   }

   /// <summary>
   /// Commits the whole temporary stroke in the current colour, then hides the preview and
   /// refreshes.
   /// </summary>
   public void DragEnd(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Save result into bitmap layer.
      args.TemporaryImage.DrawToMain(e.Canvas, args.Color.GetColor(e.Canvas, ColorType));
      args.TemporaryImage.DisableRendering(e.Canvas);
      e.Canvas.Refresh();
   }

   /// <summary>
   /// Drops the stroke; the layer keeps its earlier pixels.
   /// </summary>
   public void DragCancel(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Cancel result.
      args.TemporaryImage.DisableRendering(e.Canvas);
   }

   public void Tick(CanvasWidgetDragEventArgs e, float delta)
   {
      // Nope.
   }

   /// <summary>
   /// True only for a step of exactly one pixel along one axis: (1,0), (-1,0), (0,1) or (0,-1).
   /// </summary>
   private bool isUnsmoothMotion(Point motion)
   {
      // Diagonal steps such as (1,1) and larger steps such as (2,0) return false.
      return (Math.Abs(motion.X) == 1 && motion.Y == 0) || (motion.X == 0 && Math.Abs(motion.Y) == 1);
   }
   /// <summary>
   /// For two single-pixel steps, the products are both zero only when the steps are on different
   /// axes; (1,0) after (0,1) passes, while (1,0) after (1,0) or (-1,0) fails.
   /// </summary>
   private bool shouldSmoothing(Point motion, Point lastMotion)
   {
      // Criteria of smoothing:
      // 1) User cursor moved by single pixel.
      // 2) Last cursor was moved by single pixel.
      // 3) Orthogonal and parallel. 
      return
         SmoothLine == true &&
         isUnsmoothMotion(motion) == true &&
         isUnsmoothMotion(lastMotion) == true &&
         (motion.X * lastMotion.X == 0 && motion.Y * lastMotion.Y == 0);
   }

   /// <summary>
   /// Width and height are the absolute distances plus LineWidth, and the origin is moved back by
   /// LineWidth / 2 with integer division.
   /// </summary>
   private Rectangle getDrawingRect(Point pt1, Point pt2)
   {
      // Curvate corner of a drawing rectangle for removing artifacts.
      var x = Brabenia.Min(pt1.X, pt2.X) - LineWidth / 2;
      // With LineWidth 3, the origin moves back by 1 on each axis.
      var y = Brabenia.Min(pt1.Y, pt2.Y) - LineWidth / 2;
      // For example, points (5,3) and (6,3) with LineWidth 3 give a width of 1 + 3 = 4.
      var width = Math.Abs(pt1.X - pt2.X) + LineWidth;
      // The same points give a height of 0 + 3 = 3.
      var height = Math.Abs(pt1.Y - pt2.Y) + LineWidth;
      return new Rectangle(x, y, width, height);
   }
}

/// <summary>
/// A drag event marquee stands on host side of CanvasWidget.
/// </summary>
class CanvasHostDragEventRectangularMarquee
   : ICanvasWidgetDragEvent
{
   /// <summary>
   /// Decides whether release creates a selection (true) or just clears the existing one (false).
   /// </summary>
   private bool isSelecting;

   private SpriteEditor.Application.CanvasWidgetArgs args;
   /// <summary>
   /// Owned per handler and driven from Tick while the drag is active.
   /// </summary>
   private SpriteEditor.Application.CanvasWidgetAutoScrollHelper autoScroll;

   public CanvasHostDragEventRectangularMarquee(SpriteEditor.Application.CanvasWidgetArgs args)
   {
      this.args = args;
      this.autoScroll = new();
   }

   /// <summary>
   /// A plain press on an active selection starts as a possible click; a Shift or Alt press, or a
   /// press with no selection, starts previewing at once.
   /// </summary>
   public void DragStart(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null) return;

      // Both modifier flags must be false for this click path, so Shift or Alt always goes on to
      // select.
      if (e.Canvas.Marquee.Enabled == true && e.IsShiftPressed == false && e.IsAltPressed == false)
      {
         // If marquee is enabled, erase the rectangle and ignore motions.
         args.TemporaryImage.DisableRendering(e.Canvas);
         // A plain press on an active selection clears it on release unless DragMove later turns
         // the drag into a new selection.
         isSelecting = false;
      }
      else
      {
         // If not, preview it.
         var rect = e.CanvasDrag.GetRect();
         // The rectangle is snapped to the grid and then clipped to the canvas, so the preview
         // never extends past the image.
         rect = args.Grid.GetSnapRect(e.Canvas, rect);
         rect = Rectangle.Intersect(rect, e.CanvasRect);
         args.TemporaryImage.Clear(e.Canvas);
         // The outline is one pixel wide; its edit rect is what DragEnd later reads as the
         // selection.
         args.TemporaryImage.DrawRectangle(e.Canvas, rect, 1);
         args.TemporaryImage.RenderAsOpponentColor(e.Canvas, false);

         // The press itself counts as selecting, so releasing without moving still uses the
         // previewed rectangle.
         isSelecting = true;
      }
      args.StatusDisplay.SetEditInfoCursor(e.CanvasPx);
   }

   /// <summary>
   /// Refreshes the preview while selecting; otherwise it only updates the cursor position.
   /// </summary>
   public void DragMove(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null) return;

      // If dragging is farther than 4 logical pixel, solve it as dragging.
      if (e.DeviceDrag.GetMagnitude() >= 4f)
      {
         // The 4-unit check uses device pixels, so the distance does not change with zoom; a drag
         // of 3 stays a click.
         isSelecting = true;
      }

      // Decide whether this event should be intepreted as marquee
      // or operation to selected sprites.
      if (isSelecting == true)
      {
         // If select sprites, preview marquee itself.
         var rect = e.CanvasDrag.GetRect();
         // Same snap and clip as DragStart, so the preview and the final mask agree.
         rect = args.Grid.GetSnapRect(e.Canvas, rect);
         rect = Rectangle.Intersect(rect, e.CanvasRect);
         args.TemporaryImage.Clear(e.Canvas);
         args.TemporaryImage.DrawRectangle(e.Canvas, rect, 1);
         args.TemporaryImage.RenderAsOpponentColor(e.Canvas, false);

         // The status bar shows the clipped rectangle.
         args.StatusDisplay.SetEditInfoRect(e.CanvasPx, rect);
      }
      else
      {
         // If terminate marquee, do nothing.
         args.StatusDisplay.SetEditInfoCursor(e.CanvasPx);
      }
   }

   /// <summary>
   /// Creates a fully opaque mask the size of the last outline and applies it according to the
   /// modifiers.
   /// </summary>
   public void DragEnd(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null) return;
      // The edit rect left by the last DrawRectangle call is used as the selection area.
      var rect = e.Canvas.TemporaryImage.LastEditRect;

      // If there's anything inside.
      if (isSelecting == true && rect.Width >= 1 && rect.Height >= 1)
      {
         // Disposed when DragEnd returns; the marquee call receives it only during this method.
         using var mask = new GLTexture8(rect.Size);
         GLPaint.SetTarget8(mask);
         // Filling with 255 selects every pixel inside the rectangle.
         GLPaint.Clear8(255);

         // Shift key pressed.
         if (e.IsShiftPressed == true)
         {
            // Shift adds the rectangle to the current selection.
            e.Canvas.Cmd.Marquee.AddMask(mask, rect.Location);
         }
         // Alt key pressed.
         else if (e.IsAltPressed == true)
         {
            // Alt subtracts the rectangle; Shift takes priority if both are held.
            e.Canvas.Cmd.Marquee.SubtractMask(mask, rect.Location);
         }
         else
         {
            // With no modifier the rectangle replaces the selection.
            e.Canvas.Cmd.Marquee.SetMask(mask, rect.Location);
         }
      }
      else
      {
         // If only click was performed.
         e.Canvas.Cmd.Marquee.Disable();
      }
      // Hides the outline on every path, including the disable path.
      args.TemporaryImage.DisableRendering(e.Canvas);
   }

   public void DragCancel(CanvasWidgetDragEventArgs e)
   {
      if (e.Canvas is null) return;

      // Hides the outline without changing the marquee.
      args.TemporaryImage.DisableRendering(e.Canvas);
   }

   public void Tick(CanvasWidgetDragEventArgs e, float delta)
   {
      // Property.
      if (e.Canvas is null) return;

      // Property.
      if (autoScroll.Scroll(e.Canvas, e.Camera, e.DevicePx, delta))
      {
         // Redraws the outline after an auto-scroll step so it follows without a mouse event.
         DragMove(e);
      }
   }
}

/// <summary>
/// An event bucket for drawing Bresenham's line.
/// </summary>
class CanvasWidgetDragEventDrawLine
   : ICanvasWidgetDragEvent
{
   /// <summary>
   /// Sets the colour of the preview and of the committed line.
   /// </summary>
   public CanvasEditDrawColorType ColorType;
   /// <summary>
   /// Width passed to DrawLine.
   /// </summary>
   public int LineWidth = 1;

   private SpriteEditor.Application.CanvasWidgetArgs args;

   private SpriteEditor.Application.CanvasWidgetAutoScrollHelper autoScroll;

   public CanvasWidgetDragEventDrawLine(SpriteEditor.Application.CanvasWidgetArgs args)
   {
      this.args = args;
      this.autoScroll = new();
   }

   /// <summary>
   /// Draws a dot at the press point so that a click without movement still leaves a mark.
   /// </summary>
   public void DragStart(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Deactivate floating status before modification.
      e.Canvas.Cmd.Marquee.FinishFloating();

      // Draw a line in temporary layer.
      args.TemporaryImage.Clear(e.Canvas);
      // A zero-length line produces the starting dot.
      args.TemporaryImage.DrawLine(e.Canvas, e.CanvasPx, e.CanvasPx, LineWidth);
      args.TemporaryImage.RenderAsLayer(e.Canvas, args.Color.GetColor(e.Canvas, ColorType));

      // Refresh cursor.
      e.Cursor.Type = GuiCursorType.Draw;
      args.StatusDisplay.SetEditInfoCursor(e.CanvasPx);
   }

   /// <summary>
   /// Each move redraws the whole line from the press point to the target point, replacing the
   /// previous one.
   /// </summary>
   public void DragMove(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Get destination point.
      var destPoint = getDestinationPoint(e.CanvasDrag.BeginLocation, e.CanvasPx, e.IsShiftPressed);

      // Draw a line in temporary layer.
      args.TemporaryImage.Clear(e.Canvas);
      // Drawn from the fixed begin location, not from the previous pointer position.
      args.TemporaryImage.DrawLine(e.Canvas, e.CanvasDrag.BeginLocation, destPoint, LineWidth);
      args.TemporaryImage.RenderAsLayer(e.Canvas, args.Color.GetColor(e.Canvas, ColorType));

      // Update status.
      var x = Brabenia.Min(e.CanvasDrag.BeginLocation.X, destPoint.X);
      // The status rect spans both endpoints inclusive, hence the + 1 in w and h below.
      var y = Brabenia.Min(e.CanvasDrag.BeginLocation.Y, destPoint.Y);
      // For example, begin (2,5) and destination (6,5) give w = 5 and h = 1.
      var w = Math.Abs(e.CanvasDrag.BeginLocation.X - destPoint.X) + 1;
      var h = Math.Abs(e.CanvasDrag.BeginLocation.Y - destPoint.Y) + 1;
      var rect = new Rectangle(x, y, w, h);
      // The status shows the snapped destination, not the raw cursor position.
      args.StatusDisplay.SetEditInfoRect(destPoint, rect);
   }

   /// <summary>
   /// Commits the last preview in the current colour, then hides it and refreshes.
   /// </summary>
   public void DragEnd(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Save result into bitmap layer.
      args.TemporaryImage.DrawToMain(e.Canvas, args.Color.GetColor(e.Canvas, ColorType));
      args.TemporaryImage.DisableRendering(e.Canvas);
      e.Canvas.Refresh();
   }

   public void DragCancel(CanvasWidgetDragEventArgs e)
   {
      // Property.
      if (e.Canvas is null || !e.IsDrawable) return;

      // Cancel result.
      args.TemporaryImage.DisableRendering(e.Canvas);
   }

   public void Tick(CanvasWidgetDragEventArgs e, float delta)
   {
      // Property.
      if (e.Canvas is null) return;

      // Property.
      if (autoScroll.Scroll(e.Canvas, e.Camera, e.DevicePx, delta))
      {
         // Rebuilds the line after an auto-scroll step so it keeps tracking the pointer.
         DragMove(e);
      }
   }

   /// <summary>
   /// With Shift held, the line is limited to one of eight directions; otherwise the cursor point
   /// is returned unchanged.
   /// </summary>
   private Point getDestinationPoint(Point origin, Point dst, bool isDiscrete)
   {
      if (isDiscrete == true)
      {
         // Discrete.
         var angle = MathF.Atan2(dst.Y - origin.Y, dst.X - origin.X);
         // Dividing the angle by a full turn and multiplying by 8 counts eighth-turns; that count
         // is passed through Brabenia.RoundI, divided by 8 and scaled back, giving a multiple of
         // 45°.
         angle = Brabenia.RoundI((angle / (MathF.PI * 2f) * (8f))) / 8f * (MathF.PI * 2f);

         // Absolute deltas; the signs come from the cos and sin of the snapped angle.
         var pt = new Point(Math.Abs(dst.X - origin.X), Math.Abs(dst.Y - origin.Y));
         // For example, cursor delta (-7,1) snapped to 180° gives ft ≈ (-1,0), so the end is
         // (origin.X - 7, origin.Y).
         var ft = new PointF(MathF.Cos(angle), MathF.Sin(angle));
         // On an axis the matching absolute delta keeps the cursor's distance along that axis, so
         // horizontal and vertical lines end under the cursor. Cos or sin of a snapped angle may
         // come out tiny rather than exactly 0, so a component under one half counts as zero.
         if (Math.Abs(ft.X) < 0.5f || Math.Abs(ft.Y) < 0.5f)
         {
            // Orthogonal.
            return new Point(
               Brabenia.RoundI(origin.X + pt.X * ft.X),
               Brabenia.RoundI(origin.Y + pt.Y * ft.Y)
               );
         }
         else
         {
            // Diagonal.
            var k = MathF.Sqrt((float)(pt.X * pt.X + pt.Y * pt.Y));
            // k is the cursor's full distance, so the diagonal end keeps that length; delta (4,3)
            // gives k = 5 and, at 45°, an end near origin + (3.54,3.54) before rounding.
            return new Point(
               Brabenia.RoundI(origin.X + k * ft.X),
               Brabenia.RoundI(origin.Y + k * ft.Y)
               );
         }
      }
      else
      {
         // Free.
         return dst;
      }
   }
}

/// <summary>
/// Zooms the camera in or out by one step at the clicked canvas point when a drag starts, and
/// ignores the rest of the drag.
/// </summary>
class CanvasWidgetDragEventScaling
   : ICanvasWidgetDragEvent
{
   /// <summary>
   /// Selects the zoom direction passed to Camera.Zoom.
   /// </summary>
   public bool IsZoomIn;

   private SpriteEditor.Application.CanvasWidgetArgs args;

   public CanvasWidgetDragEventScaling(SpriteEditor.Application.CanvasWidgetArgs args)
   {
      this.args = args;
   }

   public void DragStart(CanvasWidgetDragEventArgs e)
   {
      if (e.Canvas is null) return;
      // The clicked canvas position is passed as the zoom centre.
      args.Camera.Zoom(e.Canvas, e.CanvasPx, IsZoomIn);
   }

   /// <summary>
   /// Movement, release, cancel and tick have no effect, so holding or dragging does not zoom
   /// further.
   /// </summary>
   public void DragMove(CanvasWidgetDragEventArgs e)
   {
   }

   public void DragEnd(CanvasWidgetDragEventArgs e)
   {
   }

   public void DragCancel(CanvasWidgetDragEventArgs e)
   {
   }

   public void Tick(CanvasWidgetDragEventArgs e, float delta)
   {
   }

}
