/*
 * Shows a small dialog that edits the frame animation speed in frames per second, with one decimal
 * place, between 1 and 60. OnShown loads vm.OriginalFps into the box. OK and Enter pass the value
 * to vm.SetFps and then close, while Cancel just closes. Every close, however it happens, reports
 * the window location through vm.Finalize in OnClosing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor;

/// <summary>
/// 「フレームアニメの速度」
/// </summary>
internal class ModalWindowFrameAnimationSpeed : AdvancedForm
{
	/// <summary>
	/// ViewModel。
	/// </summary>
	private ModalWindowFrameAnimationSpeedViewModel vm;

	/// <summary>
	/// ボックスグループ。
	/// </summary>
	private ControlGroupNumericInputBox groupInputBox;

	/// <summary>
	/// 2つのボタンのフッター。
	/// </summary>
	private ControlGroupFooter2Buttons groupButtons;

	/// <summary>
	/// 部品グループ。
	/// </summary>
	private ControlGroupAlignVertical group;

	/// <summary>
	/// インスタンスを生成する。
	/// </summary>
	/// <param name="vm">ViewModel。</param>
	public ModalWindowFrameAnimationSpeed(ModalWindowFrameAnimationSpeedViewModel vm)
	{
		this.vm = vm;

		MaximizeBox = false;
		MinimizeBox = false;
		FormBorderStyle = FormBorderStyle.FixedSingle;
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		Icon = WindowsGUI.Resources.GetIcon();

		groupInputBox = new ControlGroupNumericInputBox();
		groupInputBox.Margin = new Padding(DpiRound(16));
		// The input box accepts values from 1 to 60 with one decimal place, such as 12.5.
		groupInputBox.InputBox.MinValue = 1;
		groupInputBox.InputBox.MaxValue = 60;
		groupInputBox.InputBox.DecimalPlaces = 1;
		// Enter in the box takes the OK path, so the value is stored before the dialog closes.
		groupInputBox.InputBox.EvEnterKeyPressed += onOkClicked;
		groupButtons = new ControlGroupFooter2Buttons(true);
		groupButtons.Button0.EvClicked += onOkClicked;
		groupButtons.Button1.EvClicked += onCancelClicked;
		group = new ControlGroupAlignVertical(
			groupInputBox,
			groupButtons
		);
		group.Padding = new Padding(DpiRound(8), 0, DpiRound(8), DpiRound(8));
		// The child controls of the two groups are added separately; the vertical group itself
		// only arranges them.
		Controls.AddRange(groupInputBox.Controls);
		Controls.AddRange(groupButtons.Controls);
		Controls.Add(
			new DefocusAgent(true)
		);

		vm.Properties.Strings.Bind(
			this,
			x =>
			{
				Text = x.Title;
				groupInputBox.Label.Text = x.Fps + ":";
				groupButtons.Button0.Text = x.OkButton;
				groupButtons.Button1.Text = x.CancelButton;
			}
		);
		vm.Theme.SubWindow.Bind(
			this,
			x =>
			{
				BackColor = x.Body.Back.ToColor();
				groupInputBox.Label.Style = x.Body;
				groupButtons.Border.ForeColor = x.Body.Border.ToColor();
			}
		);
		vm.Theme.Components.Bind(
			this,
			x =>
			{
				groupInputBox.InputBox.Style = x.Inputbox;
				groupButtons.Button0.Style = x.TextButton;
				groupButtons.Button1.Style = x.TextButton;
			}
		);

		// The height comes from the group's content height, so the window fits its two rows; only
		// the width is a fixed, DPI-scaled 320.
		ClientSize = new Size(
			DpiRound(320f),
			group.ContentHeight
		);
		setLayout();
	}

	/// <summary>
	/// レイアウトを更新する。
	/// </summary>
	private void setLayout()
	{
		groupInputBox.Width = DpiRound(72);
		group.UpdateLayout(new Rectangle(Point.Empty, ClientSize));
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		// The stored frame rate is a float, and the input box takes a decimal, so it is cast here.
		groupInputBox.InputBox.Value = (decimal)vm.OriginalFps;
	}

	protected override void OnClosing(CancelEventArgs e)
	{
		base.OnClosing(e);
		// This runs on OK, on Cancel and on the title-bar close alike, so Finalize receives the
		// location in every case; whether the value was applied depends only on the earlier SetFps
		// call.
		vm.Finalize(Location);
	}

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
		vm.Properties.Strings.Unbind(this);
		vm.Theme.SubWindow.Unbind(this);
		vm.Theme.Components.Unbind(this);
	}

	/// <summary>
	/// OKボタンが押された。
	/// </summary>
	private void onOkClicked()
	{
		// SetFps is called before Close, so it always comes ahead of Finalize in OnClosing.
		vm.SetFps((float)groupInputBox.InputBox.Value);
		Close();
	}

	/// <summary>
	/// キャンセルボタンが押された。
	/// </summary>
	private void onCancelClicked()
	{
		Close();
	}
}
