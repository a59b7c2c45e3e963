/*
 * Moves either the marquee or the layer content, chosen once in OnStart. With an enabled marquee,
 * mouse events go to the marquee translate sub-action; otherwise they go to the move sub-action.
 * Unlike the marquee tools, the sub-action is started directly in OnStart with its start
 * arguments. All later events, and the sub-action's finish, pass straight through.
 */
using System;

namespace SpriteEditor
{
	class CanvasEditActionMove : ICanvasEditButtonAction
	{
		public event Action<ICanvasEditButtonAction> EvFinished = (a) => { };

		private CanvasEditOperationArguments args;
		private CanvasEditSubActionMove subMove;
		private CanvasEditSubActionTranslateMarquee subTranslateMarquee;

		private ICanvasEditButtonSubAction sub;

		bool isTranslatingMarquee = false;

		DragAndDrop drag = new DragAndDrop();

		public CanvasEditActionMove(CanvasEditOperationArguments args)
		{
			this.args = args;
			subMove = new CanvasEditSubActionMove(args);
			subMove.EvFinished += onSubFinished;

			subTranslateMarquee = new CanvasEditSubActionTranslateMarquee(args);
			subTranslateMarquee.EvFinished += onSubFinished;
		}

		public void OnStart(CanvasEditMouseActionStartArgs e)
		{
			// With no canvas the action finishes without opening an operation. Sub keeps its
			// earlier value, which is null on a fresh instance.
			if (e.Canvas == null)
			{
				EvFinished(this);
				return;
			}

			args.Workspace.StartOperation();

			if (e.Canvas.Marquee.Enabled)
			{
				sub = subTranslateMarquee;
			}
			else
			{
				sub = subMove;
			}
			sub.OnStart(e);
		}

		public void OnEnd(CanvasEditActionEndReason reason)
		{
			// Sub is not cleared here; the next OnStart reassigns it.
			sub?.OnEnd(reason);
			args.Workspace.EndOperation();
		}

		public void MouseDown(CanvasEditMouseActionArgs e)
		{
			sub?.MouseDown(e);
		}

		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			sub?.MouseMove(e);
		}

		public void MouseUp(CanvasEditMouseActionArgs e)
		{
			sub?.MouseUp(e);
		}

		public void OtherMouseDown(CanvasEditMouseActionArgs e)
		{
			sub?.OtherMouseDown(e);
		}

		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{
			sub?.OtherMouseUp(e);
		}

		private void onSubFinished(ICanvasEditButtonSubAction sub)
		{
			EvFinished(this);
		}
	}
}
