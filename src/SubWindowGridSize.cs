/*
 * Dialog that edits grid visibility and grid width and height, sending each change to its view
 * model while the window is open. The constructor builds a checkbox headline, a two-field numeric
 * row and an OK/Cancel footer, stacks them vertically, and binds localized strings, theme colors
 * and control styles through callbacks keyed by this window. When the window is shown, the view
 * model is initialized and its original values are copied into the controls. OK, or Enter in
 * either size field, marks the result as accepted before closing. On closing, the view model
 * receives that flag and the window position, and disposal removes the three bindings.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    // 格子設定ウィンドウ
    class SubWindowGridSize : AdvancedForm
    {
        private SubWindowGridSizeViewModel vm;
        private ControlGroupHeadlineCheckBox groupHeadlineSize;
        private ControlGroupNumericFieldArray groupSize;
        private ControlGroupFooter2Buttons groupFooter;
        private ControlGroupAlignVertical group;
        /// <summary>
        /// Only onOkClicked sets this flag. Cancel, the title bar close button or any other way of
        /// closing leaves it false, and OnClosing reports that value to the view model.
        /// </summary>
        private bool okClicked = false;
        // コンストラクタ
        public SubWindowGridSize(SubWindowGridSizeViewModel vm)
        {
            // ViewModel
            this.vm = vm;
            // 最大化や最小化は不要
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // ウィンドウサイズ変更を禁止
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            // タスクバー常駐も不要
            this.ShowInTaskbar = false;
            // アイコン
            this.Icon = WindowsGUI.Resources.GetIcon();
            // 表示格子
            groupHeadlineSize = new ControlGroupHeadlineCheckBox();
            // Each toggle goes to the view model immediately, not only when OK is pressed.
            groupHeadlineSize.CheckBox.EvCheckedChanged += onGridVisibleCheckedChanged;
            // サイズ
            groupSize = new ControlGroupNumericFieldArray(2);
            groupSize.Margin = DpiPadding(16, 0, 0, 16);
            // Both size fields accept 1 to 10000. Each change resends the whole size, and Enter in
            // a field acts like OK.
            groupSize.Inputs[0].NumericUpDown.MinValue = 1;
            groupSize.Inputs[0].NumericUpDown.MaxValue = 10000;
            groupSize.Inputs[0].EvValueChanged += onGridSizeValueChanged;
            groupSize.Inputs[0].EvEnterKeyPressed += onOkClicked;
            groupSize.Inputs[1].NumericUpDown.MinValue = 1;
            groupSize.Inputs[1].NumericUpDown.MaxValue = 10000;
            groupSize.Inputs[1].EvValueChanged += onGridSizeValueChanged;
            groupSize.Inputs[1].EvEnterKeyPressed += onOkClicked;
            // フッター
            groupFooter = new ControlGroupFooter2Buttons(true);
            groupFooter.Button0.EvClicked += onOkClicked;
            groupFooter.Button1.EvClicked += onCancelClicked;
            // グループ
            group = new ControlGroupAlignVertical([
                groupHeadlineSize,
                groupSize,
                groupFooter]);
            group.Padding = DpiPadding(8);
            group.Gap = DpiRound(8);
            // 子Controls
            Controls.AddRange(group.Controls);
            Controls.Add(new DefocusAgent(true));
            // Each Bind callback is registered under this window, so Dispose can remove it with
            // Unbind(this).
            vm.Properties.Strings.Bind(this, x =>
            {
                // タイトル
                Text = x.Title;
                groupHeadlineSize.CheckBox.Text = x.Grid;
                groupSize.Labels[0].Text = x.Width;
                groupSize.Labels[1].Text = x.Height;
                groupFooter.Button0.Text = x.OkButton;
                groupFooter.Button1.Text = x.CancelButton;
            });

            vm.Theme.SubWindow.Bind(this, x =>
            {
                BackColor = x.Body.Back.ToColor();
                groupHeadlineSize.Border.ForeColor = x.Body.Border.ToColor();
                groupSize.Labels[0].ForeColor = x.Body.Text.ToColor();
                groupSize.Labels[1].ForeColor = x.Body.Text.ToColor();
                groupFooter.Border.ForeColor = x.Body.Border.ToColor();
            });

            vm.Theme.Components.Bind(this, x =>
            {
                groupHeadlineSize.CheckBox.Style = x.Checkbox;
                groupSize.Inputs[0].Style = x.Inputbox;
                groupSize.Inputs[1].Style = x.Inputbox;
                groupFooter.Button0.Style = x.TextButton;
                groupFooter.Button1.Style = x.TextButton;
            });

            // ウィンドウサイズ
            ClientSize = DpiSize(288, 153);
            // setLayout runs after ClientSize is set, so the group is laid out across the final
            // client rectangle.
            setLayout();
        }

        private void setLayout()
        {
            group.UpdateLayout(new Rectangle(Point.Empty, ClientSize));
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);

            // 画面反映
            vm.Init();
            // The controls are filled only after Init, so whatever Init does to
            // OriginalGridVisible and OriginalGridSize shows up here. Keep this order.
            groupHeadlineSize.CheckBox.Checked = vm.OriginalGridVisible;
            groupSize.Inputs[0].Value = vm.OriginalGridSize.Width;
            groupSize.Inputs[1].Value = vm.OriginalGridSize.Height;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            // Runs after the base handler and passes whether OK was pressed, together with the
            // window's current screen position.
            vm.Finalize(okClicked, Location);
        }

        protected override void Dispose(bool disposing)
        {
            // Base disposal runs first. The three bindings registered in the constructor are then
            // removed, so the view model no longer calls into this window.
            base.Dispose(disposing);

            vm.Properties.Strings.Unbind(this);
            vm.Theme.SubWindow.Unbind(this);
            vm.Theme.Components.Unbind(this);
        }

        private void onGridVisibleCheckedChanged()
        {
            vm.SetGridVisible(groupHeadlineSize.CheckBox.Checked);
        }

        private void onGridSizeValueChanged()
        {
            // The decimal field values are cast to int, and width and height are always sent
            // together. For example, changing the width to 32 while the height shows 16 sends
            // Size(32, 16).
            vm.SetGridSize(new Size((int)groupSize.Inputs[0].Value, (int)groupSize.Inputs[1].Value));
        }

        private void onOkClicked()
        {
            okClicked = true;
            Close();
        }

        private void onCancelClicked()
        {
            Close();
        }
    }
}
