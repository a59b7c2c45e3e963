/*
 * Routes canvas input to the operation of whichever drawing, selection or utility tool is selected
 * in the tool menu. The constructor builds one operation per tool into a dictionary and picks the
 * current one; onCurrentToolChanged later switches to another entry. Each input and lifecycle call
 * is forwarded to the current operation's action manager, and is skipped when no operation is
 * selected. isCurrent tracks whether this operation is between Start and End. Only then does a
 * tool change end the old actions and start the new ones. Dispose removes the tool-change
 * subscription.
 */
using System.Collections.Generic;

namespace SpriteEditor
{
	internal class CanvasEditOperationTool
		: ICanvasEditOperation, IDisposable
	{
	// Field
		UiStateManager uiState;
		ICanvasEditToolOperation currentOp;
		/// <summary>
		/// Set by Start and cleared by End. It decides whether a tool switch also ends and starts
		/// actions.
		/// </summary>
		bool isCurrent;

		/// <summary>
		/// Each operation is created once and reused, so reselecting a tool returns the same
		/// instance.
		/// </summary>
		Dictionary<Tools, ICanvasEditToolOperation> operations = new Dictionary<Tools, ICanvasEditToolOperation>();
	// Constructor
		public CanvasEditOperationTool(
			CanvasEditOperationArguments args,
			ReadOnlyCanvasSlot _slot,
			ModelProvider _models,
			ServiceProvider _services
		) {
			this.uiState = args.Services.UiStateManager;
			this.uiState.ToolMenu.EvCurrentToolChanged += onCurrentToolChanged;

			// Draw
			operations.Add(
				Tools.Pen,
				new CanvasEditToolOperationPen(args)
			);
			operations.Add(
				Tools.Eraser,
				new CanvasEditToolOperationEraser(args)
			);
			operations.Add(
				Tools.Line,
				new CanvasEditToolOperationLine(args)
			);
			operations.Add(
				Tools.DrawRectangle,
				new CanvasEditToolOperationDrawRectangle(args)
			);
			operations.Add(
				Tools.FillRectangle,
				new CanvasEditToolOperationFillRectangle(args)
			);
			operations.Add(
				Tools.DrawEllipse,
				new CanvasEditToolOperationDrawEllipse(args)
			);
			operations.Add(
				Tools.FillEllipse,
				new CanvasEditToolOperationFillEllipse(args)
			);
			operations.Add(
				Tools.Bucket,
				new CanvasEditToolOperationBucket(args)
			);
			// Select
			operations.Add(
				Tools.RectangularMarquee,
				new CanvasEditToolOperationRectangularMarquee(args)
			);
			operations.Add(
				Tools.MagicWand,
				new CanvasEditToolOperationMagicWand(args)
			);
			operations.Add(
				Tools.MarqueePen,
				new CanvasEditToolOperationMarqueePen(args)
			);
			// Utility
			operations.Add(
				Tools.Move,
				new CanvasEditToolOperationMove(args)
			);
			operations.Add(
				Tools.Hand,
				new CanvasEditToolOperationHand(args)
			);
			operations.Add(
				Tools.Zoom,
				new CanvasEditToolOperationZoom(args)
			);
			operations.Add(
				Tools.Eyedropper,
				new CanvasEditToolOperationEyedropper(args)
			);

			// The indexer throws if the current tool has no entry, so the tool selected at
			// construction must be registered above.
			currentOp = operations[this.uiState.ToolMenu.CurrentTool];
		}
	// Method
		public void Dispose()
			=> this.uiState.ToolMenu.EvCurrentToolChanged -= onCurrentToolChanged;

		/// <summary>
		/// The null-conditional calls make input a no-op while no operation matches the selected
		/// tool.
		/// </summary>
		public void MouseDown(CanvasEditMouseActionArgs e)
			=> currentOp?.Actions.MouseDown(e);
		public void MouseMove(CanvasEditMouseActionArgs e)
			=> currentOp?.Actions.MouseMove(e);
		public void MouseUp(CanvasEditMouseActionArgs e)
			=> currentOp?.Actions.MouseUp(e);
		public void MouseWheel(CanvasEditMouseActionArgs e)
			=> currentOp?.Actions.MouseWheel(e);

		public void MouseEnter()
			=> currentOp?.Actions.MouseEnter();
		public void MouseLeave()
			=> currentOp?.Actions.MouseLeave();

		public void KeyDown(EditorKeyEventArgs e)
			=> currentOp?.Actions.KeyDown(e);
		public void KeyUp(EditorKeyEventArgs e)
			=> currentOp?.Actions.KeyUp(e);

		public void Start()
		{
			isCurrent = true;

			currentOp?.Actions.Start();
		}
		public void End(CanvasEditActionEndReason reason)
		{
			isCurrent = false;

			currentOp?.Actions.End(reason);
		}

		void onCurrentToolChanged()
		{
			ICanvasEditToolOperation newOp = null;
			// A tool with no entry yields null instead of throwing. This operation then ignores
			// input until a registered tool is chosen.
			if (operations.ContainsKey(uiState.ToolMenu.CurrentTool)) {
				newOp = operations[uiState.ToolMenu.CurrentTool];
			}
			// Reselecting the same operation does nothing, so its running actions are not
			// restarted.
			if (currentOp != newOp) {
				if (isCurrent) {
					// The outgoing operation is ended with the ToolChanged reason before the swap.
					// It therefore receives a different reason from a plain End call.
					currentOp?.Actions.End(CanvasEditActionEndReason.ToolChanged);
				}

				currentOp = newOp;

				if (isCurrent) {
					currentOp?.Actions.Start();
				}
			}
		}
	}
}
