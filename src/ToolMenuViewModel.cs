/*
 * Lets the tool menu show and change the current tool, and enables the menu only while the editor
 * is in normal mode. Each binding is subscribed to its source event and then seeded once from the
 * current value.
 */
using SpriteEditor.Application;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class ToolMenuViewModel
	{
		public readonly BindManager Bind;

		private CurrentToolAppService currentTool;
		private EditorStatusNotifierAppService editorStatus;

		public readonly BindingObject<bool> Enabled = new();
		public readonly BindingObject<Tools> CurrentTool = new();

		public ToolMenuViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;

			currentTool = args.App.CurrentTool;
			currentTool.EvChanged += setCurrentTool;
			setCurrentTool();

			editorStatus = args.App.Editor.StatusNotifier;
			editorStatus.EvModeChanged += setEnabled;
			setEnabled();
		}

		public void SelectTool(Tools toolType)
		{
			// CurrentTool is not set here; it follows the service's EvChanged event.
			currentTool.SetCurrent(toolType);
		}

		private void setEnabled()
		{
			Enabled.SetValue(editorStatus.IsModeNormal);
		}

		private void setCurrentTool()
		{
			CurrentTool.SetValue(currentTool.Current);
		}
	}
}
