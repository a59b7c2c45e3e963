/*
 * Dispatches the input of one canvas group to the operation for the current mode. The constructor
 * builds one operation per kind, all sharing a single argument bundle. It subscribes to mode
 * changes, workspace enabling and key events. setOp chooses the active operation and ends the old
 * one before starting the new one. Mouse and key input reach the active operation only while the
 * workspace is enabled. Dispose removes the subscriptions.
 */
namespace SpriteEditor
{
	internal class CanvasEditOperationManager: IDisposable
	{
		private EditorSession session;
		private UiStateManager uiStateManager;
		private UiStateManagerCanvasEditGroup groupState;

		//如果要追加编辑操作(tool)，请新建一个CanvasEditOperations_XXXXXXXX.cs，然后将其内容实现为一个public class（就写在这个class声明的底下），并继承自ICanvasEditOperation。
		private CanvasEditOperationTool opTool;
		/// <summary>
		/// Each operation is created once and reused whenever its mode becomes active again.
		/// </summary>
		private CanvasEditOperationBrowsing opBrowsing;
		private CanvasEditOperationCanvasSize opCanvasSize;
		private CanvasEditOperationTransformMarquee opTransformMarquee;
		private CanvasEditOperationAddSpriteFrame opAddSpriteFrame;

		/// <summary>
		/// Null while the workspace is disabled or when the mode has no case in setOp.
		/// </summary>
		private ICanvasEditOperation? op;

		public CanvasEditOperationManager(int hash, ModelProvider models, ServiceProvider services)
		{
			session = models.Session;
			uiStateManager = services.UiStateManager;
			groupState = uiStateManager.CanvasEdit.GetGroup(hash);
			groupState.EvModeChanged += setOp;
			groupState.Workspace.EvEnabledChanged += setOp;
			groupState.EvKeyDown += onKeyDown;
			groupState.EvKeyUp += onKeyUp;

			var mt = new CanvasEditOperationGeneralMethodProvider(models, services, groupState);
			var args = new CanvasEditOperationArguments(models, services, services.UiStateManager, groupState, groupState.Workspace, mt);
			opTool = new CanvasEditOperationTool(args, groupState.Slot, models, services);
			opBrowsing = new CanvasEditOperationBrowsing(args);
			opCanvasSize = new CanvasEditOperationCanvasSize(args);
			opTransformMarquee = new CanvasEditOperationTransformMarquee(args);
			opAddSpriteFrame = new CanvasEditOperationAddSpriteFrame(args);

			// Runs setOp once here, so the operation for the initial mode is started right away.
			setOp();
		}

		public void Dispose()
		{
			// Removing the handlers first stops mode and key events from reaching operations
			// during teardown.
			groupState.EvModeChanged -= setOp;
			groupState.Workspace.EvEnabledChanged -= setOp;
			groupState.EvKeyDown -= onKeyDown;
			groupState.EvKeyUp -= onKeyUp;
			opTool.Dispose();
		}

		/// <summary>
		/// Maps the mode to an operation; the GridSize, FrameAnimationPlay and ShiftColorIndex
		/// modes share opBrowsing. The old operation is ended and the new one started only when the
		/// choice changes. For example, disabling the workspace yields null, so the active
		/// operation is ended and nothing is started.
		/// </summary>
		private void setOp()
		{
			ICanvasEditOperation? newOp = null;
			if (groupState.Workspace.Enabled)
			{
				switch (groupState.Mode)
				{
					case UiStateCanvasEditGroupModeType.Normal:
						newOp = opTool;
						break;

					case UiStateCanvasEditGroupModeType.CanvasSize:
						newOp = opCanvasSize;
						break;

					case UiStateCanvasEditGroupModeType.GridSize:
						newOp = opBrowsing;
						break;

					case UiStateCanvasEditGroupModeType.TransformMarquee:
						newOp = opTransformMarquee;
						break;

					case UiStateCanvasEditGroupModeType.FrameAnimationPlay:
						newOp = opBrowsing;
						break;

					case UiStateCanvasEditGroupModeType.AddSpriteFrame:
						newOp = opAddSpriteFrame;
						break;

					case UiStateCanvasEditGroupModeType.ShiftColorIndex:
						newOp = opBrowsing;
						break;
				}
			}

			if (newOp != op)
			{
				op?.End(CanvasEditActionEndReason.ModeChanged);
				op = newOp;
				op?.Start();
			}
		}

		private CanvasEditMouseActionArgs createActionArgs(CanvasEditMouseEventArgs e)
		{
			// Mouse arguments need a canvas; without one this throws.
			if (groupState.Canvas == null) { throw new Exception(); }
			var c = groupState.Canvas;
			// Snapping applies only when the grid is visible and the session's GridSnap setting is
			// on.
			var snap = c.GridVisible && session.CanvasEdit.GridSnap;
			return new CanvasEditMouseActionArgs(e, c, snap);
		}

		public void MouseDown(CanvasEditMouseEventArgs e)
		{
			if (groupState.Workspace.Enabled == false) { return; }
			// Makes this group's canvas the current one before the press is forwarded.
			uiStateManager.CanvasEdit.SetCurrentCanvas(groupState.Canvas!.ID);
			op?.MouseDown(createActionArgs(e));
		}

		public void MouseMove(CanvasEditMouseEventArgs e)
		{
			if (groupState.Workspace.Enabled == false) { return; }
			op?.MouseMove(createActionArgs(e));
		}

		public void MouseUp(CanvasEditMouseEventArgs e)
		{
			if (groupState.Workspace.Enabled == false) { return; }
			op?.MouseUp(createActionArgs(e));
		}

		public void MouseWheel(CanvasEditMouseEventArgs e)
		{
			if (groupState.Workspace.Enabled == false) { return; }
			op?.MouseWheel(createActionArgs(e));
		}

		public void MouseEnter()
		{
			if (groupState.Workspace.Enabled == false) { return; }
			op?.MouseEnter();
		}

		public void MouseLeave()
		{
			if (groupState.Workspace.Enabled == false) { return; }
			op?.MouseLeave();
		}

		private void onKeyDown(EditorKeyEventArgs e)
		{
			if (groupState.Workspace.Enabled == false) { return; }
			op?.KeyDown(e);
		}

		private void onKeyUp(EditorKeyEventArgs e)
		{
			if (groupState.Workspace.Enabled == false) { return; }
			op?.KeyUp(e);
		}
	}
}
