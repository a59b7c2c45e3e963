/*
 * Moves the marquee inside the transform sub window while a button is held, passing each step's
 * motion, snapped when GridSnap is on, straight to TransformMarquee.Translate. No undo command is
 * issued, so cancelling with another button reverses the whole drag by translating back from the
 * current position to where the drag began.
 */
using System;
using System.Drawing;

namespace SpriteEditor
{
	// 何かのキーを押している間にも入る動作
	internal class CanvasEditSubActionTranslateMarqueeInTransformMode : ICanvasEditButtonSubAction
	{
		CanvasEditOperationArguments args;
		EditorActionProvider methods;
		DragAndDrop drag;

		public event Action<ICanvasEditButtonSubAction> EvFinished = (a) => { };


		public CanvasEditSubActionTranslateMarqueeInTransformMode(CanvasEditOperationArguments args)
		{
			this.args = args;
			this.methods = args.Services.EditorActions;
			this.drag = new DragAndDrop();
		}


		public void OnStart(CanvasEditMouseActionStartArgs e)
		{
			// A fresh OnStart discards any earlier drag, so motion is counted only from the next
			// MouseDown.
			this.drag.Reset();
			args.Workspace.SetCursor(GuiCursorType.SizeAll);
		}

		public void OnEnd(CanvasEditActionEndReason reason)
		{
			args.Workspace.SetCursor(GuiCursorType.Default);
		}

		public void MouseDown(CanvasEditMouseActionArgs e)
		{
			if (e.Canvas == null)
			{
				EvFinished(this);
				return;
			}
			this.drag.Start(e.GridSnap ? args.Methods.GetSnapPt(e.Canvas, e.CanvasPx) : e.CanvasPx);
		}

		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			if (e.Canvas == null)
			{
				EvFinished(this);
				return;
			}
			if (!drag.IsDragging)
			{
				return;
			}
			// Returns early when the pointer has not moved, so Translate is called only for real
			// motion.
			if (e.CanvasPx == drag.LastLocation)
			{
				return;
			}

			this.drag.Update(e.GridSnap ? args.Methods.GetSnapPt(e.Canvas, e.CanvasPx) : e.CanvasPx);

			// LastMotion is the step since the previous update, so the steps add up to the total
			// drag.
			args.UiState.SubWindow.TransformMarquee.Translate(drag.LastMotion);
		}

		public void MouseUp(CanvasEditMouseActionArgs e)
		{
			EvFinished(this);
		}

		public void OtherMouseDown(CanvasEditMouseActionArgs e)
		{
			if (!drag.IsDragging)
			{
				return;
			}

			// [ドラッグ開始]からの、他のボタンを押してのキャンセルはマーキー移動を[ドラッグ開始]に戻す
			Point motion = new Point(drag.BeginLocation.X - drag.Location.X, drag.BeginLocation.Y - drag.Location.Y);
			args.UiState.SubWindow.TransformMarquee.Translate(motion);

			EvFinished(this);
		}

		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{
		}
	}
}
