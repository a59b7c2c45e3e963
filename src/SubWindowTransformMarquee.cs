/*
 * Dialog for resizing, rotating and flipping the selection, which passes every change to the view
 * model before OK or Cancel is chosen. Sizes are entered in pixels but tracked as ratios of the
 * original size (widthPer, heightPer). These ratios drive the percentage labels, the aspect lock,
 * and the up/down and mouse-wheel steps. Every change ends in vm.Update with both ratios, the
 * angle and both flip states. On showing, the view model is initialized, the fields are set to the
 * original size and the ratios are reset to 1 before the first update.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    // 選択範囲変形ウィンドウ
    class SubWindowTransformMarquee : AdvancedForm
    {
        private SubWindowTransformMarqueeViewModel vm;
        private ControlGroupHeadline groupHeadlineScale;
        private ControlGroupNumericFieldArrayPlus groupScale;
        private ControlGroupHeadline groupHeadlineOrientation;
        private ControlGroupNumericFieldArray groupAngle;
        private ControlGroupAlignHorizontal groupFlips;
        private ControlGroupAlignVertical groupOrientation;
        private ControlGroupFooter2Buttons groupFooter;
        private ControlGroupAlignVertical group;
        private AdvancedCheckBox ctrlAspect;
        private AdvancedCheckBox ctrlFlipH, ctrlFlipV;
        // 幅、高さ倍率
        private float widthPer;
        /// <summary>
        /// Both ratios are relative to OriginalWidth and OriginalHeight, and 1 means unchanged. For
        /// example, an original width of 40 with 60 entered gives widthPer 1.5, shown as 150%.
        /// </summary>
        private float heightPer;
        // OkClickedが済んでいるかフラグ
        private bool okClicked = false;
        // コンストラクタ
        public SubWindowTransformMarquee(SubWindowTransformMarqueeViewModel vm)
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

            // 拡縮
            groupHeadlineScale = new ControlGroupHeadline();
            groupScale = new ControlGroupNumericFieldArrayPlus(2);
            groupScale.Margin = DpiPadding(16, 0, 16, 0);
            // Each size field takes 1 to 10000 pixels, and Enter in a field acts like OK.
            groupScale.Inputs[0].MinValue = 1;
            groupScale.Inputs[0].MaxValue = 10000;
            groupScale.Inputs[0].EvValueChanged += onWidthValueChanged;
            groupScale.Inputs[0].EvEnterKeyPressed += onOkClicked;
            groupScale.Inputs[1].MinValue = 1;
            groupScale.Inputs[1].MaxValue = 10000;
            groupScale.Inputs[1].EvValueChanged += onHeightValueChanged;
            groupScale.Inputs[1].EvEnterKeyPressed += onOkClicked;
            // A size change in either percentage label re-runs setLayout, so the row is laid out
            // again.
            groupScale.Texts[0].SizeChanged += (object? x, EventArgs y) => setLayout();
            // The wheel over a percentage label or over its up/down control steps the ratio in the
            // same way as the buttons.
            groupScale.Texts[0].MouseWheel += onWidthPerMouseWheel;
            groupScale.Texts[1].SizeChanged += (object? x, EventArgs y) => setLayout();
            groupScale.Texts[1].MouseWheel += onHeightPerMouseWheel;
            groupScale.UpDowns[0].EvDownClicked += onWidthPerDownClicked;
            groupScale.UpDowns[0].EvUpClicked += onWidthPerUpClicked;
            groupScale.UpDowns[0].MouseWheel += onWidthPerMouseWheel;
            groupScale.UpDowns[1].EvDownClicked += onHeightPerDownClicked;
            groupScale.UpDowns[1].EvUpClicked += onHeightPerUpClicked;
            groupScale.UpDowns[1].MouseWheel += onHeightPerMouseWheel;
            ctrlAspect = new AdvancedCheckBox(true);
            ctrlAspect.Margin = DpiPadding(16, 0, 0, 16);
            ctrlAspect.EvCheckedChanged += onAspectCheckedChanged;

            // 向き
            groupHeadlineOrientation = new ControlGroupHeadline();
            groupAngle = new ControlGroupNumericFieldArray(1);
            groupAngle.Margin = DpiPadding(16, 0, 0, 0);
            groupAngle.Labels[0].SizeChanged += (object? x, EventArgs y) => setLayout();
            // Angles are limited to -180..180 with two decimal places and are sent to the view
            // model as float.
            groupAngle.Inputs[0].MinValue = -180;
            groupAngle.Inputs[0].MaxValue = 180;
            groupAngle.Inputs[0].DecimalPlaces = 2;
            groupAngle.Inputs[0].EvValueChanged += onAngleValueChanged;
            groupAngle.Inputs[0].EvEnterKeyPressed += onOkClicked;
            ctrlFlipH = new AdvancedCheckBox(true);
            ctrlFlipH.AutoSize = true;
            ctrlFlipH.Margin = DpiPadding(0);
            ctrlFlipH.EvCheckedChanged += onFlipHCheckedChanged;
            ctrlFlipV = new AdvancedCheckBox(true);
            ctrlFlipV.AutoSize = true;
            ctrlFlipV.Margin = DpiPadding(0);
            ctrlFlipV.EvCheckedChanged += onFlipVCheckedChanged;
            groupFlips = new ControlGroupAlignHorizontal([ctrlFlipH, ctrlFlipV]);
            groupFlips.Margin = DpiPadding(16, 0, 0, 8);
            groupFlips.Gap = DpiRound(8);
            groupOrientation = new ControlGroupAlignVertical([groupAngle, groupFlips]);
            groupOrientation.Gap = DpiRound(8);

            // フッター
            groupFooter = new ControlGroupFooter2Buttons(true);
            groupFooter.Button0.EvClicked += onOkClicked;
            groupFooter.Button1.EvClicked += onCancelClicked;

            // グループ
            group = new ControlGroupAlignVertical([
                groupHeadlineScale,
                groupScale,
                ctrlAspect,
                groupHeadlineOrientation,
                groupOrientation,
                groupFooter]);
            group.Gap = DpiRound(8);
            group.Padding = DpiPadding(8);

            // 子Controls
            Controls.AddRange(group.Controls);
            Controls.Add(new DefocusAgent(true));

            vm.Theme.SubWindow.Bind(this, x =>
            {
                BackColor = x.Body.Back.ToColor();
                groupHeadlineScale.Label.ForeColor = x.Body.Text.ToColor();
                groupHeadlineScale.Border.ForeColor = x.Body.Border.ToColor();
                groupScale.Labels[0].ForeColor = x.Body.Text.ToColor();
                groupScale.Labels[1].ForeColor = x.Body.Text.ToColor();
                groupScale.Texts[0].ForeColor = x.Body.Text.ToColor();
                groupScale.Texts[1].ForeColor = x.Body.Text.ToColor();
                groupHeadlineOrientation.Label.ForeColor = x.Body.Text.ToColor();
                groupHeadlineOrientation.Border.ForeColor = x.Body.Border.ToColor();
                groupAngle.Labels[0].ForeColor = x.Body.Text.ToColor();
                groupFooter.Border.ForeColor = x.Body.Border.ToColor();
            });

            vm.Theme.Components.Bind(this, x =>
            {
                groupScale.Inputs[0].Style = x.Inputbox;
                groupScale.Inputs[1].Style = x.Inputbox;
                groupScale.UpDowns[0].Style = x.UpDown;
                groupScale.UpDowns[1].Style = x.UpDown;
                groupAngle.Inputs[0].Style = x.Inputbox;
                ctrlAspect.Style = x.Checkbox;
                groupFooter.Button0.Style = x.TextButton;
                groupFooter.Button1.Style = x.TextButton;
                ctrlFlipH.Style = x.Checkbox;
                ctrlFlipV.Style = x.Checkbox;
            });

            vm.Properties.Strings.Bind(this, x =>
            {
                // タイトル
                Text = x.Title;
                // 拡縮
                groupHeadlineScale.Label.Text = x.Scale;
                groupScale.Labels[0].Text = x.Width + ":";
                groupScale.Labels[1].Text = x.Height + ":";
                // 向き
                groupHeadlineOrientation.Label.Text = x.Orientation;
                groupAngle.Labels[0].Text = x.Angle + ":";
                ctrlAspect.Text = x.LockAspect;
                ctrlFlipH.Text = x.FlipH;
                ctrlFlipV.Text = x.FlipV;
                // ボタン
                groupFooter.Button0.Text = x.OkButton;
                groupFooter.Button1.Text = x.CancelButton;
            });

            // ウィンドウサイズ
            ClientSize = DpiSize(264, 261);
        }

        // 再レイアウト
        private void setLayout()
        {
            // The constructor does not call this directly. It runs from OnSizeChanged and from the
            // label SizeChanged handlers. The inner groups are sized to their content first, so
            // the outer vertical layout uses their final sizes.
            groupAngle.Width = groupAngle.ContentsWidth;
            groupFlips.Height = Brabenia.Max(ctrlFlipH.Height, ctrlFlipV.Height);
            groupOrientation.Height = groupOrientation.ContentHeight;
            group.UpdateLayout(new Rectangle(Point.Empty, ClientSize));
        }

        private void setSizePerText()
        {
            // Ratios are shown as percentages rounded to two decimals, so 1.23456 becomes 123.46%.
            // The full parameter set is then pushed to the view model, which makes this the common
            // end of every size change.
            groupScale.Texts[0].Text = MathF.Round(widthPer * 100, 2) + "%";
            groupScale.Texts[1].Text = MathF.Round(heightPer * 100, 2) + "%";
            vm.Update(widthPer, heightPer, (float)groupAngle.Inputs[0].Value, ctrlFlipH.Checked, ctrlFlipV.Checked);
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);

            // Init comes first because OriginalWidth and OriginalHeight, read next, seed both
            // fields and every later ratio.
            vm.Init();

            // ウィンドウに変形矩形のサイズを反映する
            groupScale.Inputs[0].Value = (decimal)vm.OriginalWidth;
            groupScale.Inputs[1].Value = (decimal)vm.OriginalHeight;

            // The ratios are reset to 1 after the fields are set, so the first update sends the
            // untransformed size whatever the field change handlers computed.
            widthPer = 1;
            heightPer = 1;
            setSizePerText();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Finalize receives the OK flag and the position before the three bindings are
            // removed. In this window the bindings are removed on closing rather than on disposal.
            vm.Finalize(okClicked, Location);

            vm.Theme.SubWindow.Unbind(this);
            vm.Theme.Components.Unbind(this);
            vm.Properties.Strings.Unbind(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            setLayout();
        }

        private void onWidthValueChanged()
        {
            // The new ratio is the entered pixels divided by the original, for example 80 / 40 =
            // 2. With the aspect lock on, height takes the same ratio and its field is set to
            // OriginalHeight times that ratio.
            widthPer = (float)groupScale.Inputs[0].Value / vm.OriginalWidth;
            if (ctrlAspect.Checked)
            {
                heightPer = widthPer;
                groupScale.Inputs[1].Value = (decimal)(vm.OriginalHeight * heightPer);
            }
            setSizePerText();
        }

        private void onHeightValueChanged()
        {
            // Mirrors the width handler: height drives the ratio, and when the lock is on, width
            // follows.
            heightPer = (float)groupScale.Inputs[1].Value / vm.OriginalHeight;
            if (ctrlAspect.Checked)
            {
                widthPer = heightPer;
                groupScale.Inputs[0].Value = (decimal)(vm.OriginalWidth * widthPer);
            }
            setSizePerText();
        }

        private void onAspectCheckedChanged()
        {
            // Only turning the lock on has an effect: height is brought to the width's ratio.
            // Turning it off leaves both ratios as they are.
            if (ctrlAspect.Checked)
            {
                heightPer = widthPer;
                groupScale.Inputs[1].Value = (decimal)(vm.OriginalHeight * heightPer);
                setSizePerText();
            }
        }

        private void onAngleValueChanged()
        {
            // Angle and flip changes resend the current ratios unchanged and do not touch the
            // percentage labels.
            vm.Update(widthPer, heightPer, (float)groupAngle.Inputs[0].Value, ctrlFlipH.Checked, ctrlFlipV.Checked);
        }

        private void onFlipHCheckedChanged()
        {
            vm.Update(widthPer, heightPer, (float)groupAngle.Inputs[0].Value, ctrlFlipH.Checked, ctrlFlipV.Checked);
        }

        private void onFlipVCheckedChanged()
        {
            vm.Update(widthPer, heightPer, (float)groupAngle.Inputs[0].Value, ctrlFlipH.Checked, ctrlFlipV.Checked);
        }

        // upを押下された
        private void onWidthPerUpClicked()
        {
            // A whole ratio steps up by one multiple, so a ratio of 1 with an original width of 40
            // sets the field to 80. A fractional ratio is passed through Brabenia.Ceiling instead.
            if (widthPer % 1 == 0)
                groupScale.Inputs[0].Value = (decimal)(vm.OriginalWidth * (widthPer + 1));
            else
                groupScale.Inputs[0].Value = (decimal)(vm.OriginalWidth * Brabenia.Ceiling(widthPer));
        }

        // downが押下された
        private void onWidthPerDownClicked()
        {
            // At or below 1 the field always goes to half the original size, so repeated steps
            // down stay at 50%. A whole ratio above 1 drops by one multiple, so 3 with a width of
            // 40 gives 80. A fractional ratio goes through Brabenia.Floor.
            if (widthPer <= 1)
                groupScale.Inputs[0].Value = (decimal)(vm.OriginalWidth * 0.5);
            else if (widthPer % 1 == 0)
                groupScale.Inputs[0].Value = (decimal)(vm.OriginalWidth * (widthPer - 1));
            else
                groupScale.Inputs[0].Value = (decimal)(vm.OriginalWidth * Brabenia.Floor(widthPer));
        }

        // upを押下された
        private void onHeightPerUpClicked()
        {
            // Same stepping as for width, applied to the height field and heightPer.
            if (heightPer % 1 == 0)
                groupScale.Inputs[1].Value = (decimal)(vm.OriginalHeight * (heightPer + 1));
            else
                groupScale.Inputs[1].Value = (decimal)(vm.OriginalHeight * Brabenia.Ceiling(heightPer));
        }

        // downが押下された
        private void onHeightPerDownClicked()
        {
            // Same as for width: at or below 1 the field goes to 50%; otherwise it drops one
            // multiple or goes through Brabenia.Floor.
            if (heightPer <= 1)
                groupScale.Inputs[1].Value = (decimal)(vm.OriginalHeight * 0.5);
            else if (heightPer % 1 == 0)
                groupScale.Inputs[1].Value = (decimal)(vm.OriginalHeight * (heightPer - 1));
            else
                groupScale.Inputs[1].Value = (decimal)(vm.OriginalHeight * Brabenia.Floor(heightPer));
        }

        private void onWidthPerMouseWheel(object? sender, MouseEventArgs e)
        {
            // Any positive delta counts as one step up, and zero or a negative delta counts as one
            // step down, whatever the wheel distance.
            if (e.Delta > 0) onWidthPerUpClicked();
            else onWidthPerDownClicked();
        }
        private void onHeightPerMouseWheel(object? sender, MouseEventArgs e)
        {
            if (e.Delta > 0) onHeightPerUpClicked();
            else onHeightPerDownClicked();
        }

        private void onOkClicked()
        {
            // Only this path sets the flag, so closing with Cancel or the window frame passes
            // false to Finalize.
            okClicked = true;
            Close();
        }

        private void onCancelClicked()
        {
            Close();
        }
    }
}
