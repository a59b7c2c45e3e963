/*
 * While no button is pressed, shows the configured CursorType and mirrors the pointer's canvas
 * position in the footer, which is cleared when the pointer leaves.
 */
namespace SpriteEditor
{
	// 何も押してない状態の時の動作
	internal class CanvasEditIdleActionSimple : ICanvasEditIdleAction
	{
		public GuiCursorType CursorType;

		CanvasEditOperationArguments args;


		public CanvasEditIdleActionSimple(CanvasEditOperationArguments args)
		{
			this.args = args;
		}


		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			args.UiState.MainWindowFooter.Set_Cursor(e.CanvasPx);
		}

		public void MouseEnter()
		{
		}

		public void MouseLeave()
		{
			args.UiState.MainWindowFooter.Clear();
		}

		public void OnStart()
		{
			// The cursor is set once at the start, not on every move.
			args.Workspace.SetCursor(CursorType);
		}

		public void OnEnd()
		{
			args.Workspace.SetCursor(GuiCursorType.Default);
		}
	}
}
