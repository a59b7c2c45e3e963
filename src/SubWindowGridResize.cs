/*
 * Runs a fixed-size dialog that edits whether the grid is shown and the grid's width and height.
 * Each edit is pushed to the view model as it happens, and on close the view model learns whether
 * OK was pressed. The constructor builds a checkbox, two numeric inputs limited to 1..10000 and
 * OK/Cancel buttons, then stacks them vertically and binds language and theme callbacks. OnShown
 * loads the current values under a suppression flag so that loading does not echo back through
 * SetValues. OnClosing hands the OK flag and the window position to End, and Dispose releases the
 * bindings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SpriteEditor.ViewModel;
using SpriteEditor.Resources;

namespace SpriteEditor {

	/// <summary>
	/// グリッド幅高さ変更サブウィンドウ.
	/// </summary>
	class SubWindowGridResize: AdvancedForm {

		private SubWindowGridResizeViewModel vm;
		private ControlGroupHeadlineCheckBox groupHeadlineSize;
		private ControlGroupNumericFieldArray groupSize;
		private ControlGroupFooter2Buttons groupFooter;
		private ControlGroupAlignVertical group;

		/// <summary>
		/// Set only by onOkClicked, so closing through Cancel or the title bar reaches End with
		/// false.
		/// </summary>
		private bool okClicked;


		public SubWindowGridResize (SubWindowGridResizeViewModel vm) {
			this.vm = vm;

			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.ShowInTaskbar = false;
			this.Icon = WindowsGUI.Resources.GetIcon();

			this.groupHeadlineSize = new ControlGroupHeadlineCheckBox();
			// The checkbox and both inputs share onValueChanged, so any one change sends the whole
			// set of visibility, width and height together.
			this.groupHeadlineSize.CheckBox.EvCheckedChanged += onValueChanged;

			this.groupSize = new ControlGroupNumericFieldArray(count: 2);
			this.groupSize.Margin = this.DpiPadding(16, 0, 0, 16);
			// The lower bound of 1 keeps both sizes positive, so the int casts in onValueChanged
			// never produce a zero or negative dimension.
			this.groupSize.Inputs[0].NumericUpDown.MinValue = 1;
			this.groupSize.Inputs[0].NumericUpDown.MaxValue = 10000;
			this.groupSize.Inputs[0].EvValueChanged += onValueChanged;
			// Enter in either field acts exactly like the OK button.
			this.groupSize.Inputs[0].EvEnterKeyPressed += onOkClicked;
			this.groupSize.Inputs[1].NumericUpDown.MinValue = 1;
			this.groupSize.Inputs[1].NumericUpDown.MaxValue = 10000;
			this.groupSize.Inputs[1].EvValueChanged += onValueChanged;
			this.groupSize.Inputs[1].EvEnterKeyPressed += onOkClicked;

			this.groupFooter = new ControlGroupFooter2Buttons(buttonRight: true);
			this.groupFooter.Button0.EvClicked += onOkClicked;
			this.groupFooter.Button1.EvClicked += onCancelClicked;

			this.group = new ControlGroupAlignVertical(new IGroupableComponent[] {
				this.groupHeadlineSize,
				this.groupSize,
				this.groupFooter,
			});
			this.group.Padding = this.DpiPadding(8);
			this.group.Gap = this.DpiRound(8);
			// The group only computes positions; its controls still have to be added to the form
			// to appear.
			this.Controls.AddRange(this.group.Controls);

			this.Controls.Add(new DefocusAgent(selectable: true));

			vm.Bind.Language(this, x => {
				this.Text = Resources.Text.SubWinGridResize_Title;
				this.groupHeadlineSize.CheckBox.Text = Resources.Text.SubWinGridResize_HeadlineGrid;
				this.groupSize.Labels[0].Text = Resources.Text.General_Width;
				this.groupSize.Labels[1].Text = Resources.Text.General_Height;
				this.groupFooter.Button0.Text = Resources.Text.General_Ok;
				this.groupFooter.Button1.Text = Resources.Text.General_Cancel;
			});

			vm.Bind.Theme.Common(this, x => {
				this.BackColor = x.Components.Window.Back.ToColor();
				this.groupHeadlineSize.Border.ForeColor = x.Components.Window.Border.ToColor();
				this.groupSize.Labels[0].ForeColor = x.Components.Window.Text.ToColor();
				this.groupSize.Labels[1].ForeColor = x.Components.Window.Text.ToColor();
				this.groupFooter.Border.ForeColor = x.Components.Window.Border.ToColor();

				this.groupHeadlineSize.CheckBox.Style = x.Components.CheckBox;
				this.groupSize.Inputs[0].Style = x.Components.InputBox;
				this.groupSize.Inputs[1].Style = x.Components.InputBox;
				this.groupFooter.Button0.Style = x.Components.TextButton;
				this.groupFooter.Button1.Style = x.Components.TextButton;
			});

			// The client size must be set before setLayout, which lays the group out over the
			// client rectangle.
			this.ClientSize = this.DpiSize(288, 153);
			this.setLayout();
		}

		private void setLayout () {
			this.group.UpdateLayout(new Rectangle(Point.Empty, this.ClientSize));
		}

		protected override void OnShown (EventArgs e) {
			base.OnShown(e);

			// If assigning these properties raises the change events, the flag makes
			// onValueChanged ignore them, so SetValues never receives a mix of loaded and stale
			// values.
			this.isSuspendingToSetValues = true;
			this.groupHeadlineSize.CheckBox.Checked = this.vm.GridVisible;
			this.groupSize.Inputs[0].Value = this.vm.GridSize.Width;
			this.groupSize.Inputs[1].Value = this.vm.GridSize.Height;
			this.isSuspendingToSetValues = false;
		}

		protected override void OnClosing (CancelEventArgs e) {
			base.OnClosing(e);

			this.vm.End(this.okClicked, this.Location);
		}

		protected override void Dispose (bool disposing) {
			base.Dispose(disposing);
			this.vm.Bind.Release(this);
		}

		private bool isSuspendingToSetValues;

		private void onValueChanged () {
			if (!this.isSuspendingToSetValues) {
				// Reads all three controls at call time instead of trusting the event's source,
				// which keeps the view model's pair consistent.
				this.vm.SetValues(
					this.groupHeadlineSize.CheckBox.Checked,
					new Size((int) this.groupSize.Inputs[0].Value, (int) this.groupSize.Inputs[1].Value)
				);
			}
		}

		private void onOkClicked () {
			// The flag must be set before Close, because Close runs OnClosing, which is where End
			// reads it.
			this.okClicked = true;
			this.Close();
		}

		private void onCancelClicked () {
			this.Close();
		}
	}
}
