/*
 * Routes a magic wand gesture to one of two sub-actions, chosen at mouse down: a magic wand
 * selection sub-action or a marquee translate sub-action. OnStart only stores its start arguments
 * and opens a workspace operation. The chosen sub-action is started with those stored arguments
 * when MouseDown picks it. Later mouse events go only to the active sub-action, and either
 * sub-action finishing raises this action's EvFinished. OnEnd ends the active sub-action, clears
 * it and closes the workspace operation.
 */
using System;
using System.Linq;

namespace SpriteEditor
{
	/// <summary>
	/// 魔棒ツール
	/// 内部構造が通常のMarqueeSelectツールと異なっているため独自実装。
	/// </summary>
	internal class CanvasEditActionMagicWand : ICanvasEditButtonAction
	{
		/// <summary>
		/// Initialised with an empty handler, so it can be raised without a null check.
		/// </summary>
		public event Action<ICanvasEditButtonAction> EvFinished = (a) => { };

		private CanvasEditOperationArguments args;
		private CanvasEditSubActionMagicWand subMagicWand;
		private CanvasEditSubActionTranslateMarquee subTranslate;

		/// <summary>
		/// Kept from OnStart because no sub-action exists yet at that point; MouseDown passes these
		/// arguments to the one it picks.
		/// </summary>
		private CanvasEditMouseActionStartArgs startArgs;

        /// <summary>
        /// Reads and writes the magic wand sub-action only; the translate sub-action is not
        /// affected by this setting.
        /// </summary>
        public bool ReferCurrentLayerOnly
		{
			get { return subMagicWand.ReferCurrentLayerOnly; }
			set { subMagicWand.ReferCurrentLayerOnly = value; }
		}

		//アクションは常に１つだけ存在する
		ICanvasEditButtonSubAction sub = null;

		public CanvasEditActionMagicWand(CanvasEditOperationArguments args)
		{
			this.args = args;
			subMagicWand = new CanvasEditSubActionMagicWand(args);
			subMagicWand.EvFinished += onSubFinished;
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
			// A sub-action is picked only once per action. While one is set it is kept, and the
			// calls below go to it again. With no canvas and no sub-action, the press is ignored.
			if (e.Canvas != null && sub == null)
			{
				// Control is tested before Shift, so holding both gives Subtract mode.
				if (e.ModifierKeys.HasFlag(CanvasEditMouseActionArgs.CanvasEditModifierKeys.Control))
				{
					subMagicWand.Mode = MarqueeSelectingMode.Subtract;
					subMagicWand.SelectAll = args.UiState.ToolOption.MagicWand.SelectAll;
					sub = subMagicWand;
				}
				else if (e.ModifierKeys.HasFlag(CanvasEditMouseActionArgs.CanvasEditModifierKeys.Shift))
				{
					subMagicWand.Mode = MarqueeSelectingMode.Add;
					subMagicWand.SelectAll = args.UiState.ToolOption.MagicWand.SelectAll;
					sub = subMagicWand;
				}
				else
				{
					// A plain press inside the existing marquee drags it. A plain press outside it
					// starts a new selection in Set mode.
					if (e.Canvas.Marquee.Contains(e.CanvasPx))
					{
						sub = subTranslate;
					}
					else
					{
						subMagicWand.Mode = MarqueeSelectingMode.Set;
						subMagicWand.SelectAll = args.UiState.ToolOption.MagicWand.SelectAll;
						sub = subMagicWand;
					}
				}
			}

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
