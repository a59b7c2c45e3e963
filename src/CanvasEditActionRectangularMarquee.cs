/*
 * Routes a rectangular marquee gesture to one of two sub-actions chosen at mouse down: drawing a
 * selection rectangle, or dragging the existing marquee. Control selects Subtract mode and Shift
 * selects Add mode. A plain press outside the marquee makes a replacing selection, while a plain
 * press inside it moves the marquee. OnStart stores its start arguments and opens a workspace
 * operation, and the chosen sub-action receives them at mouse down. Later events go only to it,
 * and its finish raises EvFinished. OnEnd ends it, clears it and closes the operation.
 */
using System;
using System.Linq;

namespace SpriteEditor
{
	class CanvasEditActionRectangularMarquee : ICanvasEditButtonAction
	{
		public event Action<ICanvasEditButtonAction> EvFinished = (a) => { };

		private CanvasEditOperationArguments args;

		/// <summary>
		/// マーキーを定義するためのアクションSubAction。
		/// </summary>
		private CanvasEditSubActionRectangularMarquee subRect;
		/// <summary>
		/// マーキーを移動させるための SubAction
		/// </summary>
		private CanvasEditSubActionTranslateMarquee subTranslate;

		/// <summary>
		/// Held from OnStart because the sub-action is chosen and started only at mouse down.
		/// </summary>
		private CanvasEditMouseActionStartArgs startArgs;

		//アクションは常に１つだけ存在する
		ICanvasEditButtonSubAction sub = null;

		public CanvasEditActionRectangularMarquee(CanvasEditOperationArguments args)
		{
			this.args = args;
			subRect = new CanvasEditSubActionRectangularMarquee(args);
			subRect.EvFinished += onSubFinished;
			subTranslate = new CanvasEditSubActionTranslateMarquee(args);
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
			// Chosen once per action. A missing canvas leaves sub null, so all later events are
			// ignored.
			if (e.Canvas != null && sub == null)
			{
				// Control is tested first, so Control+Shift subtracts.
				if (e.ModifierKeys.HasFlag(CanvasEditMouseActionArgs.CanvasEditModifierKeys.Control))
				{
					subRect.Mode = MarqueeSelectingMode.Subtract;
					sub = subRect;
				}
				else if (e.ModifierKeys.HasFlag(CanvasEditMouseActionArgs.CanvasEditModifierKeys.Shift))
				{
					subRect.Mode = MarqueeSelectingMode.Add;
					sub = subRect;
				}
				else
				{
					if (e.Canvas.Marquee.Contains(e.CanvasPx))
					{
						sub = subTranslate;
					}
					else
					{
						subRect.Mode = MarqueeSelectingMode.Set;
						sub = subRect;
					}
				}
			}

			// A second MouseDown while a sub-action is set restarts that same sub-action with the
			// stored arguments.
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
