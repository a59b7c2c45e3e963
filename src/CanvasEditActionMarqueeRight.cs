/*
 * Handles a right-button press in one step. If a marquee is enabled and the press is outside it,
 * the marquee is disabled; otherwise the marquee menu is requested. The action finishes on that
 * same press, so the remaining mouse handlers do nothing.
 */
using System;
using System.Linq;

namespace SpriteEditor
{
	class CanvasEditActionMarqueeRight : ICanvasEditButtonAction
	{
		private CanvasEditOperationArguments args;

		public event Action<ICanvasEditButtonAction> EvFinished = (a) => { };

		public CanvasEditActionMarqueeRight(CanvasEditOperationArguments args)
		{
			this.args = args;
		}

		public void OnStart(CanvasEditMouseActionStartArgs e)
		{
			args.Workspace.StartOperation();
		}

		public void OnEnd(CanvasEditActionEndReason reason)
		{
			args.Workspace.EndOperation();
		}

		public void MouseDown(CanvasEditMouseActionArgs e)
		{
			if (e.Canvas == null)
			{
				EvFinished(this);
				return;
			}

			// A press with no enabled marquee, or one inside the marquee, falls to the menu
			// branch.
			if (e.Canvas.Marquee.Enabled && !e.Canvas.Marquee.Contains(e.CanvasPx))
			{
				e.Canvas.Cmd.Marquee.Disable();
			}
			else
			{
				args.UiStateGroup.RequestToShowMarqueeMenu();
			}
			EvFinished(this);
		}

		public void MouseMove(CanvasEditMouseActionArgs e)
		{
		}

		public void MouseUp(CanvasEditMouseActionArgs e)
		{
		}

		public void OtherMouseDown(CanvasEditMouseActionArgs e)
		{
		}

		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{
		}
	}
}
