/*
 * Routes main window body input to application services and reports layout changes back to the
 * View. Modifier and navigation keys go to the canvas key operation service. Shortcut keys go to
 * the command executor as raw key data, and gaining focus sets the command target to neutral.
 * Layout refresh and the request to save settings at termination are re-raised as View events. The
 * properties object keeps the layout structure binding in step with the layout service.
 */
using System.Drawing;
using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class MainWindowBodyViewModel
	{
		public readonly BindManager Bind;
		public readonly MainWindowBodyViewModelProperties Properties;

		private CommandExecutorAppService cmd;
		private LayoutAppService layout;
		private CanvasKeyOperationAppService keyOp;
		private EditorTerminationAppService termination;

		// View通知

		public event Action? EvRequestToRecordMainPanelSizes;
		public event Action? EvLayoutRefreshed;

		public MainWindowBodyViewModel(ViewModelArgs args)
		{
			cmd = args.App.Command.Executor;
			layout = args.App.Editor.Layout;
			layout.EvRefreshed += () =>
			{
				EvLayoutRefreshed?.Invoke();
			};

			keyOp = args.App.Canvas.KeyOperation;

			termination = args.App.Editor.Termination;
			// At termination the View is asked to record its panel sizes, which it can pass back
			// through RecordMainPanelBounds.
			termination.EvRequestToFinalizeForSavingSettings += () =>
			{
				EvRequestToRecordMainPanelSizes?.Invoke();
			};

			Bind = args.BindManager;
			Properties = new(layout);
		}

		public void ModifierKeyDown(EditorKeyEventArgs e)
		{
			keyOp.ModifierKeyDown(e);
		}
		public void ModifierKeyUp(EditorKeyEventArgs e)
		{
			keyOp.ModifierKeyUp(e);
		}

		public void NavigationKeyDown(EditorKeyEventArgs e)
		{
			keyOp.NavigationKeyDown(e);
		}
		public void NavigationKeyUp(EditorKeyEventArgs e)
		{
			keyOp.NavigationKeyUp(e);
		}

		public void ShortcutKeyDown(EditorKeyEventArgs e)
		{
			cmd.ExecuteShortcut(e.KeyData);
		}

		public void Focus()
		{
			cmd.SetTarget(CommandTargetType.Neutral);
		}

		public void SetMainPanelService(IMainPanelService mainPanels)
		{
			layout.SetMainPanelService(mainPanels);
		}

		public void RecordMainPanelBounds(EditorPanelType panel, Rectangle bounds)
		{
			layout.RecordPanelBounds(panel, bounds);
		}
	}

	internal class MainWindowBodyViewModelProperties
	{
		private LayoutAppService layout;

		public BindingObject<EditorLayoutStructureData> LayoutStructure = new();

		public MainWindowBodyViewModelProperties(LayoutAppService layout)
		{
			this.layout = layout;
			// Subscribes first, then copies the current structure, so the binding holds a value
			// from the start.
			layout.EvStructureUpdated += setLayout;

			// 初期化
			setLayout();
		}

		private void setLayout()
		{
			LayoutStructure.SetValue(layout.StructureData);
		}

		/// <summary>
		/// Reads the layout service's current panel data on each call; nothing is cached here.
		/// </summary>
		public EditorLayoutPanelDataSet GetPanelDataSet()
		{
			return layout.PanelDataSet;
		}
	}
}
