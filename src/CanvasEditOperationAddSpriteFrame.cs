/*
 * Lets the user set or add sprite frames on the canvas. It switches between two action sets
 * depending on whether the canvas holds any sprite frames yet. With no canvas or zero frames,
 * setActions is active: a fixed marquee idle, plus a left-button action that sets the sprite
 * frame. Once frames exist, addActions takes over, with an add-frame idle sized to the current
 * frame size. Every input and End call is routed through getActions. Slot events swap the active
 * set while the operation runs. In both sets, finishing the right-button action ends add-frame
 * mode.
 */
namespace SpriteEditor
{
	internal class CanvasEditOperationAddSpriteFrame
		: ICanvasEditOperation
	{
	// Field
		CanvasEditActionManager setActions = new CanvasEditActionManager();
		CanvasEditActionManager addActions = new CanvasEditActionManager();
		CanvasEditOperationArguments args;
		CanvasEditIdleActionAddSpriteFrame addIdle;
		/// <summary>
		/// True only between Start and End. The slot event handlers check it, so they swap action
		/// sets only while this operation is active.
		/// </summary>
		bool isRunning;
	// Constructor
		public CanvasEditOperationAddSpriteFrame(
			CanvasEditOperationArguments args
		) {
			this.args = args;

			var uiState = args.UiStateGroup;
			var slot = uiState.Slot;
			// These subscriptions last for the object's lifetime. They fire when the frame count
			// rises from zero or drops back to it.
			slot.EvFirstSpriteFrameAdded += onFirstSpriteFrameAdded;
			slot.EvSpriteFrameEmptied += onSpriteFrameEmptied;

			// Set sprite frame

			var idleSet = new CanvasEditIdleActionMarquee(args);
			var set = new CanvasEditActionSetSpriteFrame(args);
			var leftSet = new CanvasEditActionSimpleMouseDown(args);
			var middleSet = new CanvasEditActionScroll(args);
			var wheelSet = new CanvasEditWheelActionScaling(args);

			idleSet.CursorType = GuiCursorType.Draw;
			idleSet.Movable = false;

			// Finishing this action, bound to the right button below, leaves add-frame mode
			// through the UI state manager.
			leftSet.EvFinished += _ => {
				args.Services.UiStateManager.SpriteAnimation.StopAddFrameMode();
			};

			setActions.SetIdleAction(idleSet);
			setActions.SetButtonAction(DeviceButtonType.Left, set);
			setActions.SetButtonAction(DeviceButtonType.Middle, middleSet);
			setActions.SetButtonAction(DeviceButtonType.Right, leftSet);
			setActions.SetWheelAction(wheelSet);

			// Add sprite frame

			addIdle = new CanvasEditIdleActionAddSpriteFrame(args);
			var add = new CanvasEditActionAddSpriteFrame(args);
			var leftAdd = new CanvasEditActionSimpleMouseDown(args);
			var middleAdd = new CanvasEditActionScroll(args);
			var wheelAdd = new CanvasEditWheelActionScaling(args);

			addIdle.CursorType = GuiCursorType.Draw;

			// Same exit path as in the set branch, so a right-click ends add-frame mode in either
			// state.
			leftAdd.EvFinished += _ => {
				args.Services.UiStateManager.SpriteAnimation.StopAddFrameMode();
			};

			addActions.SetIdleAction(addIdle);
			addActions.SetButtonAction(DeviceButtonType.Left, add);
			addActions.SetButtonAction(DeviceButtonType.Middle, middleAdd);
			addActions.SetButtonAction(DeviceButtonType.Right, leftAdd);
			addActions.SetWheelAction(wheelAdd);
		}
	// Method
		public void MouseDown(CanvasEditMouseActionArgs e)
			=> getActions().MouseDown(e);
		public void MouseMove(CanvasEditMouseActionArgs e)
			=> getActions().MouseMove(e);
		public void MouseUp(CanvasEditMouseActionArgs e)
			=> getActions().MouseUp(e);
		public void MouseWheel(CanvasEditMouseActionArgs e)
			=> getActions().MouseWheel(e);

		public void KeyDown(EditorKeyEventArgs e)
			=> getActions().KeyDown(e);
		public void KeyUp(EditorKeyEventArgs e)
			=> getActions().KeyUp(e);

		public void MouseEnter()
			=> getActions().MouseEnter();
		public void MouseLeave()
			=> getActions().MouseLeave();

		public void Start()
		{
			isRunning = true;

			if (containsSprite()) {
				// The idle preview is resized before starting, so it reflects the current frame
				// size from the first frame.
				addIdle.Size = args.UiStateGroup.Canvas.SpriteFrames.Size;

				addActions.Start();
			} else {
				setActions.Start();
			}
		}
		public void End(CanvasEditActionEndReason reason)
		{
			isRunning = false;
			// Ends whichever set the current frame count selects.
			getActions().End(reason);
		}

		CanvasEditActionManager getActions()
		{
			// Decided on each call rather than cached, so input follows the canvas state. For
			// example, Count 0 gives setActions and Count 3 gives addActions.
			if (containsSprite()) {
				return addActions;
			} else {
				return setActions;
			}
		}
		bool containsSprite()
		{
			// A missing canvas is treated like a canvas with no frames.
			if (args.UiStateGroup.Canvas == null) {
				return false;
			}
			if (args.UiStateGroup.Canvas.SpriteFrames.Count == 0) {
				return false;
			}
			return true;
		}

		void onFirstSpriteFrameAdded()
		{
			if (isRunning) {
				// The old set ends before the new one starts, so at most one set is active at a
				// time.
				setActions.End(CanvasEditActionEndReason.CustomEnd);

				// The size is refreshed only when a canvas exists; otherwise addIdle keeps its
				// previous size.
				if (args.UiStateGroup.Canvas != null) {
					addIdle.Size = args.UiStateGroup.Canvas.SpriteFrames.Size;
				}

				addActions.Start();
			}
		}
		void onSpriteFrameEmptied()
		{
			if (isRunning) {
				// Mirrors onFirstSpriteFrameAdded: the add actions end first, then the set actions
				// start.
				addActions.End(CanvasEditActionEndReason.CustomEnd);

				setActions.Start();
			}
		}
	}
}
