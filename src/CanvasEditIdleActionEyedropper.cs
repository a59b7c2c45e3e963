/*
 * While no button is pressed, shows the eyedropper cursor, or No when the canvas is not drawable,
 * and mirrors the pointer position in the footer.
 */
namespace SpriteEditor
{
	// 何も押してない状態の時の動作
	internal class CanvasEditIdleActionEyedropper : ICanvasEditIdleAction
	{
		CanvasEditOperationArguments args;


		public CanvasEditIdleActionEyedropper(CanvasEditOperationArguments args)
		{
			this.args = args;
		}


		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			if (args.Methods.IsDrawable(args.UiStateGroup.Canvas))
			{
				args.Workspace.SetCursor(GuiCursorType.Eyedropper);
			}
			else
			{
				args.Workspace.SetCursor(GuiCursorType.No);
			}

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
		}

		public void OnEnd()
		{
			// Resets the cursor when this action stops being the idle action.
			args.Workspace.SetCursor(GuiCursorType.Default);
		}
	}
}
