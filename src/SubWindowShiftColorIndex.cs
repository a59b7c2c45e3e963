/*
 * Dialog for entering a color index shift amount in a single numeric field limited to -254..254.
 * The constructor builds the field and an OK/Cancel footer, stacks them vertically, and binds
 * strings, colors and styles to this window. When the window is shown, the view model is
 * initialized and the field receives the original amount; after that, every edit goes to the view
 * model straight away. OK or Enter sets the accepted flag before closing, and OnClosing hands that
 * flag and the window position to the view model.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    // 透過色インデックス相殺ウィンドウ
    class SubWindowShiftColorIndex : AdvancedForm
    {
        private SubWindowShiftColorIndexViewModel vm;
        private ControlGroupNumericInputBox groupShift;
        private ControlGroupFooter2Buttons groupFooter;
        private ControlGroupAlignVertical group;
        /// <summary>
        /// Only onOkClicked sets this to true, so any other way of closing reports false to
        /// Finalize.
        /// </summary>
        private bool okClicked = false;
        // コンストラクタ
        public SubWindowShiftColorIndex(SubWindowShiftColorIndexViewModel vm)
        {
            // ViewModel
            this.vm = vm;
            // 最大化や最小化は不要
            MaximizeBox = false;
            MinimizeBox = false;
            // ウィンドウサイズ変更を禁止
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // タスクバー常駐も不要
            ShowInTaskbar = false;
            // アイコン
            Icon = WindowsGUI.Resources.GetIcon();

            // 作業色変更指数
            groupShift = new ControlGroupNumericInputBox();
            groupShift.Margin = DpiPadding(16, 8, 16, 8);
            groupShift.AutoSize = true;
            // The range is symmetric, so negative and positive amounts of up to 254 are accepted.
            groupShift.InputBox.NumericUpDown.MinValue = -254;
            groupShift.InputBox.NumericUpDown.MaxValue = 254;
            groupShift.InputBox.EvValueChanged += onShiftValueChanged;
            groupShift.InputBox.EvEnterKeyPressed += onOkClicked;

            // フッター
            groupFooter = new ControlGroupFooter2Buttons(true);
            groupFooter.Button0.EvClicked += onOkClicked;
            groupFooter.Button1.EvClicked += onCancelClicked;

            // グループ
            group = new ControlGroupAlignVertical([
                groupShift,
                groupFooter]);
            group.Padding = DpiPadding(8);
            group.Gap = DpiRound(8);

            // 子Controls
            Controls.AddRange(group.Controls);
            Controls.Add(new DefocusAgent(true));

            vm.Properties.Strings.Bind(this, x =>
            {
                // タイトル
                Text = x.Title;
                // ラベル
                groupShift.Label.Text = x.ShiftAmount + ":";
                // ボタン
                groupFooter.Button0.Text = x.OkButton;
                groupFooter.Button1.Text = x.CancelButton;
            });

            vm.Theme.SubWindow.Bind(this, x =>
            {
                BackColor = x.Body.Back.ToColor();
                groupShift.Label.ForeColor = x.Body.Text.ToColor();
                groupFooter.Border.ForeColor = x.Body.Border.ToColor();
            });

            vm.Theme.Components.Bind(this, x =>
            {
                groupShift.InputBox.Style = x.Inputbox;
                groupFooter.Button0.Style = x.TextButton;
                groupFooter.Button1.Style = x.TextButton;
            });

            // ウィンドウサイズ
            ClientSize = DpiSize(224, 97);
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
            // The field is set after Init, so it starts from the value the view model holds once
            // it is initialized.
            groupShift.InputBox.Value = vm.OriginalShiftAmount;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Called after the base closing handler, with the OK flag and the current Location.
            vm.Finalize(okClicked, Location);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            vm.Theme.SubWindow.Unbind(this);
            vm.Theme.Components.Unbind(this);
        }

        private void onShiftValueChanged()
        {
            // The decimal field value is cast to int, so each change reaches the view model as a
            // whole number.
            vm.Update((int)groupShift.InputBox.Value);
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
