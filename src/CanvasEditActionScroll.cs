/*
 * Wraps a single scroll sub-action, forwarding every call to it, including OnStart and OnEnd.
 * OnStart opens a workspace operation and OnEnd closes it around the sub-action. The sub-action's
 * finish is reported as this action's finish.
 */
using System;

namespace SpriteEditor
{
	class CanvasEditActionScroll : ICanvasEditButtonAction
	{
		public event Action<ICanvasEditButtonAction> EvFinished = (a) => { };

		private CanvasEditOperationArguments args;

		private CanvasEditSubActionScroll sub;

		public CanvasEditActionScroll(CanvasEditOperationArguments args)
		{
			this.args = args;
			sub = new CanvasEditSubActionScroll(args);
			sub.EvFinished += onSubFinished;
		}

		public void OnStart(CanvasEditMouseActionStartArgs e)
		{
			// The operation is opened before the sub-action starts. OnEnd ends the sub-action
			// before closing it, in the reverse order.
			args.Workspace.StartOperation();
			sub.OnStart(e);
		}

		public void OnEnd(CanvasEditActionEndReason reason)
		{
			sub.OnEnd(reason);
			args.Workspace.EndOperation();
		}

		public void MouseDown(CanvasEditMouseActionArgs e)
		{
			sub.MouseDown(e);
		}

		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			sub.MouseMove(e);
		}

		public void MouseUp(CanvasEditMouseActionArgs e)
		{
			sub.MouseUp(e);
		}

		public void OtherMouseDown(CanvasEditMouseActionArgs e)
		{
			sub.OtherMouseDown(e);
		}

		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{
			sub.OtherMouseUp(e);
		}

		private void onSubFinished(ICanvasEditButtonSubAction sender)
		{
			EvFinished(this);
		}
	}
}
