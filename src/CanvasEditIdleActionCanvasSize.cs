/*
 * While no button is pressed, sets the cursor and shows the pointer's canvas position in the
 * footer. When the canvas-size sub window is enabled, SizeAll appears over its new bounds and Palm
 * elsewhere. Otherwise Palm is used everywhere.
 */
using System;

namespace SpriteEditor
{
	// 何も押してない状態の時の動作
	internal class CanvasEditIdleActionCanvasSize : ICanvasEditIdleAction
	{
		CanvasEditOperationArguments args;

		public CanvasEditIdleActionCanvasSize(CanvasEditOperationArguments args)
		{
			this.args = args;
		}


		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			if (args.UiState.SubWindow.CanvasSize.Enabled)
			{
				// NewBounds is tested in canvas pixels, the same space as e.CanvasPx.
				if (args.UiState.SubWindow.CanvasSize.NewBounds.Contains(e.CanvasPx))
				{
					args.Workspace.SetCursor(GuiCursorType.SizeAll);
				}
				else
				{
					args.Workspace.SetCursor(GuiCursorType.Palm);
				}
			}
			else
			{
				args.Workspace.SetCursor(GuiCursorType.Palm);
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
			// Hands the cursor back when this action stops being the idle action.
			args.Workspace.SetCursor(GuiCursorType.Default);
		}
	}
}
