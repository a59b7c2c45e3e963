/*
 * Runs a fixed-size dialog with one numeric input, ranging from -254 to 254, for how far to shift
 * the colour values inside the selection. It also has OK and Cancel buttons. Every value change is
 * passed to the view model at once through SetValue. OnShown calls Init and then loads
 * OriginalShiftAmount into the input. OnClosing reports to End whether OK was pressed, along with
 * the window position, and Dispose releases the language and theme bindings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SpriteEditor.ViewModel;
using SpriteEditor.Resources;

namespace SpriteEditor {

	/// <summary>
	/// 選択範囲画素値シフトサブウィンドウ.
	/// </summary>
	class SubWindowMarqueeShiftColor: AdvancedForm {

		private SubWindowMarqueeShiftColorViewModel vm;
		private ControlGroupNumericInputBox groupShift;
		private ControlGroupFooter2Buttons groupFooter;
		private ControlGroupAlignVertical group;
		/// <summary>
		/// Becomes true only through onOkClicked; Cancel or the title bar close leaves it false for
		/// End.
		/// </summary>
		private bool okClicked;


		public SubWindowMarqueeShiftColor (SubWindowMarqueeShiftColorViewModel vm) {
			this.vm = vm;

			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.ShowInTaskbar = false;
			this.Icon = WindowsGUI.Resources.GetIcon();

			this.groupShift = new ControlGroupNumericInputBox();
			this.groupShift.Margin = this.DpiPadding(16, 8, 16, 8);
			this.groupShift.AutoSize = true;
			// The amount is bounded to ±254 in both directions.
			this.groupShift.InputBox.NumericUpDown.MinValue = -254;
			this.groupShift.InputBox.NumericUpDown.MaxValue = 254;
			this.groupShift.InputBox.EvValueChanged += this.onShiftValueChanged;
			// Enter in the input confirms just as the OK button does.
			this.groupShift.InputBox.EvEnterKeyPressed += this.onOkClicked;

			this.groupFooter = new ControlGroupFooter2Buttons(buttonRight: true);
			this.groupFooter.Button0.EvClicked += this.onOkClicked;
			this.groupFooter.Button1.EvClicked += this.onCancelClicked;

			this.group = new ControlGroupAlignVertical(new IGroupableComponent[] {
				this.groupShift,
				this.groupFooter,
			});
			this.group.Padding = this.DpiPadding(8);
			this.group.Gap = this.DpiRound(8);
			this.Controls.AddRange(this.group.Controls);
			this.Controls.Add(new DefocusAgent(selectable: true));

			vm.Bind.Language(this, x => {
				this.Text = Resources.Text.Cmd_ShiftColorIndex;
				// The colon is appended in code, so the resource text holds only the label words.
				this.groupShift.Label.Text = Resources.Text.SubWinMarqueeShiftColor_ShiftAmount + ":";
				this.groupFooter.Button0.Text = Resources.Text.General_Ok;
				this.groupFooter.Button1.Text = Resources.Text.General_Cancel;
			});

			vm.Bind.Theme.Common(this, x => {
				this.BackColor = x.Components.Window.Back.ToColor();
				this.groupShift.Label.Style = x.Components.Window.Text;
				this.groupFooter.Border.Style = x.Components.Window.Border;
				this.groupShift.InputBox.Style = x.Components.InputBox;
				this.groupFooter.Button0.Style = x.Components.TextButton;
				this.groupFooter.Button1.Style = x.Components.TextButton;
			});

			// The size is set before setLayout, which fills the whole client rectangle.
			this.ClientSize = this.DpiSize(224, 97);
			this.setLayout();
		}

		private void setLayout () {
			this.group.UpdateLayout(new Rectangle(Point.Empty, this.ClientSize));
		}

		protected override void OnShown (EventArgs e) {
			base.OnShown(e);

			// Init runs before OriginalShiftAmount is read, so the input shows the value as it
			// stands after Init.
			this.vm.Init();
			this.groupShift.InputBox.Value = this.vm.OriginalShiftAmount;
		}

		protected override void OnClosing (CancelEventArgs e) {
			base.OnClosing(e);

			this.vm.End(this.okClicked, this.Location);
		}

		protected override void Dispose (bool disposing) {
			base.Dispose(disposing);
			this.vm.Bind.Release(this);
		}

		private void onShiftValueChanged () {
			// The input's range keeps the int cast within ±254.
			this.vm.SetValue((int) this.groupShift.InputBox.Value);
		}

		private void onOkClicked () {
			// The flag must be set before Close, since Close runs OnClosing, where End reads it.
			this.okClicked = true;
			this.Close();
		}

		private void onCancelClicked () {
			this.Close();
		}
	}
}
