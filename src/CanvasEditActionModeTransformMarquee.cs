/*
 * Handles the left button in marquee transform mode. At mouse down it chooses between translating
 * the marquee (press inside it) and scrolling the view (press outside). OnStart stores its start
 * arguments and opens a workspace operation, and the chosen sub-action is started with them at
 * mouse down. Later events go only to that sub-action, and its finish raises EvFinished. OnEnd
 * ends and clears the sub-action before closing the operation.
 */
using System;
using System.Linq;

namespace SpriteEditor
{
	/// <summary>
	/// マーキー変形モードを滑らかにするために基本的にスクロールだけ、移動だけ
	/// </summary>
	internal class CanvasEditActionModeTransformMarquee : ICanvasEditButtonAction
	{
		public event Action<ICanvasEditButtonAction> EvFinished = (a) => { };

		private CanvasEditOperationArguments args;

		private CanvasEditSubActionScroll subScroll;
		private CanvasEditSubActionTranslateMarqueeInTransformMode subTranslate;

		/// <summary>
		/// Held from OnStart until MouseDown decides which sub-action to start.
		/// </summary>
		private CanvasEditMouseActionStartArgs startArgs;

		ICanvasEditButtonSubAction sub = null;

		public CanvasEditActionModeTransformMarquee(CanvasEditOperationArguments args)
		{
			this.args = args;
			subScroll = new CanvasEditSubActionScroll(args);
			subScroll.EvFinished += onSubFinished;
			subTranslate = new CanvasEditSubActionTranslateMarqueeInTransformMode(args);
			subTranslate.EvFinished += onSubFinished;
		}

		public void OnStart(CanvasEditMouseActionStartArgs e)
		{
			startArgs = e;

			args.Workspace.StartOperation();
		}

		public void OnEnd(CanvasEditActionEndReason reason)
		{
			sub?.OnEnd(reason);
			sub = null;

			args.Workspace.EndOperation();
		}

		public void MouseDown(CanvasEditMouseActionArgs e)
		{
			// The choice is made once per action. A missing canvas leaves no sub-action, so every
			// later event is ignored.
			if (e.Canvas != null && sub == null)
			{
                if (e.Canvas.Marquee.Contains(e.CanvasPx))
                {
                    sub = subTranslate;
                }
                else
                {
                    sub = subScroll;
                }
            }

			// Started only now, because the sub-action is not known until the press position is
			// tested.
			sub?.OnStart(startArgs);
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

		private void onSubFinished(ICanvasEditButtonSubAction sender)
		{
			EvFinished(this);
		}
	}
}
