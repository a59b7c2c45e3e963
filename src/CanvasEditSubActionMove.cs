/*
 * Drags the current layer's base texture while a button is held. Each pointer step, snapped to the
 * grid when GridSnap is on, becomes one translate command. The commands carry a tag holding
 * idCount, which goes up on every OnStart, so all steps of one drag share a tag that differs from
 * every other drag. Pressing another button mid-drag deletes the newest undo entry and finishes
 * the action.
 */
using System;

namespace SpriteEditor
{
	// 何かのキーを押している間にも入る動作
	internal class CanvasEditSubActionMove : ICanvasEditButtonSubAction
	{
		/// <summary>
		/// Shared by all instances, so tags stay distinct across instances too.
		/// </summary>
		static int idCount;

		CanvasEditOperationArguments args;
		DragAndDrop drag;

		public event Action<ICanvasEditButtonSubAction> EvFinished = (a) => { };


		public CanvasEditSubActionMove(CanvasEditOperationArguments args)
		{
			this.args = args;
			this.drag = new DragAndDrop();
		}


		public void OnStart(CanvasEditMouseActionStartArgs e)
		{
			idCount++;
			// Clears any earlier drag, so MouseMove does nothing until MouseDown starts a new one.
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
			// Skips moves that did not change the pointer position, so no empty command is issued.
			if (e.CanvasPx == drag.LastLocation)
			{
				return;
			}

			this.drag.Update(e.GridSnap ? args.Methods.GetSnapPt(e.Canvas, e.CanvasPx) : e.CanvasPx);
			// LastMotion is the offset since the previous update, e.g. moving from (10,10) to
			// (13,8) shifts the layer by (3,-2).
			e.Canvas.Cmd.Layers.TranslateBaseTexture(drag.LastMotion, "button_move" + idCount);

			e.Canvas.Refresh();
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

			// [ドラッグ開始]からの、他のボタンを押してのキャンセルはアンドゥ履歴を消す
			e.Canvas.Cmd.DeleteNewestUndoEntry(true);
			e.Canvas.Refresh();

			EvFinished(this);
		}

		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{
		}
	}
}
