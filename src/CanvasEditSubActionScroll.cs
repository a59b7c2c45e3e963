/*
 * Pans the canvas view while a button is held. It converts the device-pixel motion since the last
 * update into canvas units by dividing by ViewScale, reverses the sign on any flipped axis and
 * subtracts the result from ViewPosition. For example, at scale 2 a 10-pixel move to the right
 * moves ViewPosition.X by -5, so the content follows the hand. MouseUp ends the drag and finishes
 * the action.
 */
using System;
using System.Drawing;

namespace SpriteEditor
{
	// 何かのキーを押している間にも入る動作
	internal class CanvasEditSubActionScroll : ICanvasEditButtonSubAction
	{
		CanvasEditOperationArguments args;

		public event Action<ICanvasEditButtonSubAction> EvFinished = (a) => { };

		DragAndDrop drag = new DragAndDrop();

		public CanvasEditSubActionScroll(CanvasEditOperationArguments args)
		{
			this.args = args;
		}

		public void OnStart(CanvasEditMouseActionStartArgs e)
		{
			args.Workspace.SetCursor(GuiCursorType.Palm);
		}

		public void OnEnd(CanvasEditActionEndReason reason)
		{
			args.Workspace.SetCursor(GuiCursorType.Default);
		}

		public void MouseDown(CanvasEditMouseActionArgs e)
		{
			// Device pixels are used because canvas coordinates move with the view during the pan.
			drag.Start(e.DevicePx);
		}

		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			if (e.Canvas == null)
			{
				return;
			}

			if (drag.IsDragging)
			{
				drag.Update(e.DevicePx);

				// Zoom Scale
				float scale = e.Canvas.ViewScale;

				float x = drag.LastMotion.X / scale;
				float y = drag.LastMotion.Y / scale;
				if (e.Canvas.ViewFlipH)
				{
					// On a horizontally flipped view, screen-right is canvas-left, so the
					// direction is reversed.
					x *= -1;
				}
				if (e.Canvas.ViewFlipV)
				{
					y *= -1;
				}

				// - にしないといけない
				PointF location = new PointF(e.Canvas.ViewPosition.X - x, e.Canvas.ViewPosition.Y - y);
				e.Canvas.ViewPosition = location;
			}
		}

		public void MouseUp(CanvasEditMouseActionArgs e)
		{
			drag.End(e.DevicePx);

			// Finishes on release whether or not any movement happened.
			EvFinished(this);
		}

		public void OtherMouseDown(CanvasEditMouseActionArgs e)
		{
		}

		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{
		}
	}
}
