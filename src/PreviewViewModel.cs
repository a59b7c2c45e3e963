/*
 * Connects the preview panel to the shared preview interaction and operation services. Pointer,
 * viewport and tick calls go straight to the interaction service. Its enabled, cursor and
 * display-data events are copied into bindings or re-raised for the View. Zoom and camera lock go
 * directly to the operation service rather than through the command executor.
 */
using System.Drawing;
using System.Windows.Forms;
using SpriteEditor.Application;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain.CanvasBoard;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{

	// 変更通知メソッド
	// ・EvViewDataUpdated: PictureBoxがPaintイベントを起こして再描画する

	// 他の子VMへの参照を防ぐため、通知発火のみがこのVMの責務となっている。

	// モデル: PreviewAppService

	internal class PreviewViewModel
	{
		public readonly BindManager Bind;

		public event Action? EvViewDataUpdated;
		public readonly BindingObject<bool> Enabled = new();
		public BindingObject<GuiCursorType> CursorType = new();

		/// <summary>
		/// Taken from the application rather than created here; this class has no Dispose and does
		/// not release it.
		/// </summary>
		private PreviewInteractionAppService interaction;
		private PreviewOperationAppService operation;

		public PreviewViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;

			interaction = args.App.Preview.Interaction;
			interaction.EvEnabledChanged += setEnabled;
			interaction.EvCursorTypeChanged += setCursorType;
			interaction.EvDisplayDataChanged += () =>
			{
				EvViewDataUpdated?.Invoke();
			};

			operation = args.App.Preview.Operation;

			// 初期化
			setEnabled();
			// Seeds the bindings from the current state, since after this they change only when an
			// event fires.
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
		/// Each pointer method wraps its arguments, delta included, in a new SqMouseEventArgs on
		/// every call.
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
		/// Zoom here calls the preview operation service directly, unlike the sprite player, which
		/// runs named commands.
		/// </summary>
		public void ZoomIn()
		{
			operation.ZoomIn();
		}
		public void ZoomOut()
		{
			operation.ZoomOut();
		}

		public void ToggleCameraLocked()
		{
			operation.ToggleCameraLocked();
		}
	}
}
