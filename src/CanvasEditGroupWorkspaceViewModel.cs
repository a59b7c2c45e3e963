/*
 * Connects one canvas group's editing surface in the View to an interaction service for that group
 * and to the shared command executor. The constructor creates the interaction service for the
 * given group id, subscribes to its four events, and seeds Enabled and CursorType from its current
 * state. Dispose removes the same four handlers and disposes that service. Pointer, viewport,
 * scroll and tick calls go straight to the interaction service. Marquee menu actions are sent as
 * named commands to the executor. Service events are re-raised or copied into binding objects, so
 * the View talks only to this class.
 */
using System.Drawing;
using System.Windows.Forms;
using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain.Command;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{

	// 変更通知メソッド
	// ・EvViewDataUpdated: PictureBoxがPaintイベントを起こして再描画する
	// ・EvRequestToShowMarqueeMenu: マーキーの表示角にメニューを出す

	// 他の子VMへの参照を防ぐため、通知発火のみがこのVMの責務となっている。

	internal class CanvasEditGroupWorkspaceViewModel : IDisposable
	{
		public readonly BindManager Bind;

		public event Action? EvViewDataUpdated;
		public event Action<bool>? EvRequestToShowMarqueeMenu;

		public BindingObject<bool> Enabled = new();
		public BindingObject<GuiCursorType> CursorType = new();

		/// <summary>
		/// Created for this group in the constructor and disposed in Dispose, so this view model
		/// owns it.
		/// </summary>
		private CanvasEditInteractionAppService interaction;
		/// <summary>
		/// Shared command executor taken from the application; Dispose leaves it alone.
		/// </summary>
		private CommandExecutorAppService cmd;

		public CanvasEditGroupWorkspaceViewModel(CanvasGroupId id, ViewModelArgs args)
		{
			Bind = args.BindManager;

			interaction = args.App.Canvas.CreateCanvasEditCanvasBoardAppService(id);

			// Dispose removes every handler added here, so any new subscription needs a matching
			// removal there.
			interaction.EvEnabledChanged += setEnabled;
			interaction.EvDisplayDataChanged += onViewDataChanged;
			interaction.EvCursorTypeChanged += setCursorType;
			interaction.EvRequestToShowMarqueeMenu += onRequestToShowMarqueeMenu;

			cmd = args.App.Command.Executor;

			// 初期化
			setEnabled();
			// Copies the current state now, so the bindings hold real values before any change
			// event arrives.
			setCursorType();
		}

		public void Dispose()
		{
			interaction.EvEnabledChanged -= setEnabled;
			interaction.EvDisplayDataChanged -= onViewDataChanged;
			interaction.EvCursorTypeChanged -= setCursorType;
			interaction.EvRequestToShowMarqueeMenu -= onRequestToShowMarqueeMenu;
			// The service is disposed only after its handlers are removed, so none of its events
			// reach this object during teardown.
			interaction.Dispose();
		}

		public CanvasEditWorkspaceDisplayData GetViewData()
		{
			return interaction.GetDisplayData();
		}

		public void SetViewport(float dpiScale, Size panelSize)
		{
			interaction.SetViewport(dpiScale, panelSize);
		}

		public void SetScroll(PointF pos)
		{
			interaction.SetScroll(pos);
		}

		public void Tick(float delta)
		{
			interaction.Tick(delta);
		}

		/// <summary>
		/// Each pointer method packs its arguments into a new SqMouseEventArgs and passes delta
		/// even for button and move events.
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
		/// The marquee actions below do not touch the interaction service; each one runs a single
		/// named command through the shared executor.
		/// </summary>
		public void MarqueeFlipHorizontal()
		{
			cmd.Execute(CmdName.MarqueeFlipH);
		}
		public void MarqueeFlipVertical()
		{
			cmd.Execute(CmdName.MarqueeFlipV);
		}
		public void MarqueeRotate90()
		{
			cmd.Execute(CmdName.MarqueeRotate90);
		}
		public void MarqueeRotate180()
		{
			cmd.Execute(CmdName.MarqueeRotate180);
		}
		public void MarqueeRotate270()
		{
			cmd.Execute(CmdName.MarqueeRotate270);
		}

		public void MarqueeMenuTransform()
		{
			cmd.Execute(CmdName.MarqueeTransform);
		}
		public void MarqueeMenuCut()
		{
			cmd.Execute(CmdName.CutMarquee);
		}
		public void MarqueeMenuCopy()
		{
			cmd.Execute(CmdName.CopyMarquee);
		}
		public void MarqueeMenuPaste()
		{
			cmd.Execute(CmdName.PasteMarquee);
		}
		/// <summary>
		/// Runs PasteLayers rather than PasteMarquee.
		/// </summary>
		public void MarqueeMenuPasteNewLayer()
		{
			cmd.Execute(CmdName.PasteLayers);
		}
		public void MarqueeMenuDelete()
		{
			cmd.Execute(CmdName.DeleteMarquee);
		}
		public void MarqueeSelectAll()
		{
			cmd.Execute(CmdName.MarqueeSelectAll);
		}
		public void MarqueeDisable()
		{
			cmd.Execute(CmdName.MarqueeDisable);
		}
		public void MarqueeMenuInverseMarquee()
		{
			cmd.Execute(CmdName.MarqueeInverse);
		}
		public void MarqueeMenuShiftColorIndex()
		{
			cmd.Execute(CmdName.MarqueeShiftColor);
		}

		private void setEnabled()
		{
			Enabled.SetValue(interaction.Enabled);
		}

		private void setCursorType()
		{
			CursorType.SetValue(interaction.CursorType);
		}

		private void onViewDataChanged()
		{
			EvViewDataUpdated?.Invoke();
		}
		private void onRequestToShowMarqueeMenu(bool marqueeEnabled)
		{
			EvRequestToShowMarqueeMenu?.Invoke(marqueeEnabled);
		}
	}
}
