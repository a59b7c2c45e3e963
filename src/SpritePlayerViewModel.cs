/*
 * Connects the sprite player panel to the sprite player interaction service taken from the
 * application. Viewport, tick and pointer calls go straight to that service. Its enabled, cursor
 * and display-data events are copied into the bindings or re-raised for the View. Zoom runs the
 * ZoomInSprite and ZoomOutSprite commands, the same ones the footer uses while a sprite plays on
 * the canvas.
 */
using System.Drawing;
using System.Windows.Forms;
using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain.CanvasBoard;
using SpriteEditor.Domain.Command;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{

	// 変更通知メソッド
	// ・EvViewDataUpdated: PictureBoxがPaintイベントを起こして再描画する

	// 他の子VMへの参照を防ぐため、通知発火のみがこのVMの責務となっている。

	internal class SpritePlayerViewModel
	{
		public readonly BindManager Bind;

		public event Action? EvViewDataUpdated;
		public readonly BindingObject<bool> Enabled = new();
		public BindingObject<GuiCursorType> CursorType = new();

		/// <summary>
		/// Shared service from the application; this class has no Dispose and does not release it.
		/// </summary>
		private SpritePlayerInteractionAppService interaction;
		private SpritePlayerOperationAppService operation;
		private CommandExecutorAppService cmd;

		public SpritePlayerViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;

			interaction = args.App.Sprite.PlayerInteraction;
			interaction.EvEnabledChanged += setEnabled;
			interaction.EvCursorTypeChanged += setCursorType;
			interaction.EvDisplayDataChanged += () =>
			{
				EvViewDataUpdated?.Invoke();
			};

			operation = args.App.Sprite.PlayerOperation;

			cmd = args.App.Command.Executor;

			// 初期化
			setEnabled();
			// Seeds both bindings now; after this they change only through the interaction events.
			setCursorType();
		}

		private void setEnabled()
		{
			Enabled.SetValue(interaction.Enabled);
		}
		private void setCursorType()
		{
			CursorType.SetValue(interaction.CursorType);
		}

		public CanvasBoardGraphicsData GetViewData()
		{
			return interaction.GetDisplayData();
		}

		public void SetViewport(float dpiScale, Size panelSize)
		{
			interaction.SetViewport(dpiScale, panelSize);
		}

		public void Tick(float delta)
		{
			interaction.Tick(delta);
		}

		/// <summary>
		/// Each pointer call builds a fresh SqMouseEventArgs, delta included, and hands it on.
		/// </summary>
		public void MouseDown(Point location, SqButtonType button, Keys modifierKeys, int delta)
		{
			var args = new SqMouseEventArgs(location, button, modifierKeys, delta);
			interaction.MouseDown(args);
		}

		public void MouseMove(Point location, SqButtonType button, Keys modifierKeys, int delta)
		{
			var args = new SqMouseEventArgs(location, button, modifierKeys, delta);
			interaction.MouseMove(args);
		}

		public void MouseUp(Point location, SqButtonType button, Keys modifierKeys, int delta)
		{
			var args = new SqMouseEventArgs(location, button, modifierKeys, delta);
			interaction.MouseUp(args);
		}

		public void MouseEnter()
		{
			interaction.MouseEnter();
		}

		public void MouseLeave()
		{
			interaction.MouseLeave();
		}

		public void MouseWheel(Point location, SqButtonType button, Keys modifierKeys, int delta)
		{
			var args = new SqMouseEventArgs(location, button, modifierKeys, delta);
			interaction.MouseWheel(args);
		}

		/// <summary>
		/// Sent as a named command through the executor, not through the operation service.
		/// </summary>
		public void ZoomIn()
		{
			cmd.Execute(CmdName.ZoomInSprite);
		}
		public void ZoomOut()
		{
			cmd.Execute(CmdName.ZoomOutSprite);
		}
	}
}
