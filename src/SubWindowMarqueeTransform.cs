/*
 * Dialog that edits a marquee transform: width and height in pixels with percentage readouts and
 * step buttons, an angle, and horizontal and vertical flips. Scale edits update the ratio fields
 * widthPer and heightPer and pass through setSizePerText. Angle and flip edits call vm.SetValue
 * directly. In both cases the view model receives all five values together. OnShown calls vm.Init
 * before it reads OriginalWidth and OriginalHeight, which every ratio handler divides or
 * multiplies by. On closing, vm.End receives whether OK was chosen and the window position.
 */
using SpriteEditor.ViewModel;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class SubWindowMarqueeTransform : AdvancedForm
    {
        private SubWindowMarqueeTransformViewModel vm;
        private ControlGroupHeadline groupHeadlineScale;
        private ControlGroupNumericFieldArrayPlus groupScale;
        private ControlGroupHeadline groupHeadlineOrientation;
        private ControlGroupNumericFieldArray groupAngle;
        private ControlGroupAlignHorizontal groupFlips;
        private ControlGroupAlignVertical groupOrientation;
        private ControlGroupFooter2Buttons groupFooter;
        private ControlGroupAlignVertical group;
        private AdvancedCheckBox ctrlAspect;
        private AdvancedCheckBox ctrlFlipH;
        private AdvancedCheckBox ctrlFlipV;
        /// <summary>
        /// Width as a fraction of vm.OriginalWidth, where 1 is unchanged. For example, 60 pixels
        /// over an original 40 gives 1.5.
        /// </summary>
        private float widthPer;
        private float heightPer;
        /// <summary>
        /// Set only by onOkClicked. It stays false for Cancel and any other way of closing.
        /// </summary>
        private bool okClicked;

        public SubWindowMarqueeTransform(SubWindowMarqueeTransformViewModel vm)
        {
            this.vm = vm;

            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ShowInTaskbar = false;
            this.Icon = WindowsGUI.Resources.GetIcon();

            this.groupHeadlineScale = new ControlGroupHeadline();

            // Pixel inputs limited to 1 through 10000, where Enter acts as OK. The up/down buttons
            // and the mouse wheel step the pixel value by ratio, and a size change in the
            // percentage texts reruns the layout.
            this.groupScale = new ControlGroupNumericFieldArrayPlus(2);
            this.groupScale.Margin = this.DpiPadding(16f, 0f, 16f, 0f);
            this.groupScale.Inputs[0].MinValue = 1m;
            this.groupScale.Inputs[0].MaxValue = 10000m;
            this.groupScale.Inputs[0].EvValueChanged += this.onWidthValueChanged;
            this.groupScale.Inputs[0].EvEnterKeyPressed += this.onOkClicked;
            this.groupScale.Inputs[1].MinValue = 1m;
            this.groupScale.Inputs[1].MaxValue = 10000m;
            this.groupScale.Inputs[1].EvValueChanged += this.onHeightValueChanged;
            this.groupScale.Inputs[1].EvEnterKeyPressed += this.onOkClicked;
            ((Control)this.groupScale.Texts[0]).SizeChanged += (x, y) => this.setLayout();
            ((Control)this.groupScale.Texts[0]).MouseWheel += this.onWidthPerMouseWheel;
            ((Control)this.groupScale.Texts[1]).SizeChanged += (x, y) => this.setLayout();
            ((Control)this.groupScale.Texts[1]).MouseWheel += this.onHeightPerMouseWheel;
            this.groupScale.UpDowns[0].EvDownClicked += this.onWidthPerDownClicked;
            this.groupScale.UpDowns[0].EvUpClicked += this.onWidthPerUpClicked;
            ((Control)this.groupScale.UpDowns[0]).MouseWheel += this.onWidthPerMouseWheel;
            this.groupScale.UpDowns[1].EvDownClicked += this.onHeightPerDownClicked;
            this.groupScale.UpDowns[1].EvUpClicked += this.onHeightPerUpClicked;
            ((Control)this.groupScale.UpDowns[1]).MouseWheel += this.onHeightPerMouseWheel;

            // When checked, a change to one dimension copies its ratio to the other.
            this.ctrlAspect = new AdvancedCheckBox(true);
            ((Control)this.ctrlAspect).Margin = this.DpiPadding(16f, 0f, 0f, 16f);
            this.ctrlAspect.EvCheckedChanged += this.onAspectCheckedChanged;

            this.groupHeadlineOrientation = new ControlGroupHeadline();

            this.groupAngle = new ControlGroupNumericFieldArray(1);
            this.groupAngle.Margin = this.DpiPadding(16f, 0f, 0f, 0f);
            ((Control)this.groupAngle.Labels[0]).SizeChanged += (x, y) => this.setLayout();
            // Angle runs from -180 to 180 with two decimals and is read as a float each time the
            // values are forwarded.
            this.groupAngle.Inputs[0].MinValue = -180m;
            this.groupAngle.Inputs[0].MaxValue = 180m;
            this.groupAngle.Inputs[0].DecimalPlaces = 2;
            this.groupAngle.Inputs[0].EvValueChanged += this.onAngleValueChanged;
            this.groupAngle.Inputs[0].EvEnterKeyPressed += this.onOkClicked;

            this.ctrlFlipH = new AdvancedCheckBox(true);
            this.ctrlFlipH.AutoSize = true;
            ((Control)this.ctrlFlipH).Margin = this.DpiPadding(0f);
            this.ctrlFlipH.EvCheckedChanged += this.onFlipHCheckedChanged;

            this.ctrlFlipV = new AdvancedCheckBox(true);
            this.ctrlFlipV.AutoSize = true;
            ((Control)this.ctrlFlipV).Margin = this.DpiPadding(0f);
            this.ctrlFlipV.EvCheckedChanged += this.onFlipVCheckedChanged;

            this.groupFlips = new ControlGroupAlignHorizontal(new IGroupableComponent[] { this.ctrlFlipH, this.ctrlFlipV });
            this.groupFlips.Margin = this.DpiPadding(16f, 0f, 0f, 8f);
            this.groupFlips.Gap = this.DpiRound(8f);

            this.groupOrientation = new ControlGroupAlignVertical(new IGroupableComponent[] { this.groupAngle, this.groupFlips });
            this.groupOrientation.Gap = this.DpiRound(8f);

            this.groupFooter = new ControlGroupFooter2Buttons(true);
            this.groupFooter.Button0.EvClicked += this.onOkClicked;
            this.groupFooter.Button1.EvClicked += this.onCancelClicked;

            // Top-to-bottom order of the dialog. setLayout lays this group out over the whole
            // client area.
            this.group = new ControlGroupAlignVertical(new IGroupableComponent[]
            {
                this.groupHeadlineScale,
                this.groupScale,
                this.ctrlAspect,
                this.groupHeadlineOrientation,
                this.groupOrientation,
                this.groupFooter,
            });
            this.group.Gap = this.DpiRound(8f);
            this.group.Padding = this.DpiPadding(8f);

            this.Controls.AddRange(this.group.Controls);
            this.Controls.Add(new DefocusAgent(true));

            // Theme styles are registered with this form as the key, and Dispose passes the same
            // form to Bind.Release.
            this.vm.Bind.Theme.Common(this, (SqStylePackCommon x) =>
            {
                this.BackColor = x.Components.Window.Back.ToColor();
                this.groupHeadlineScale.Label.Style = x.Components.Window.Text;
                this.groupHeadlineScale.Border.Style = x.Components.Window.Border;
                this.groupScale.Labels[0].Style = x.Components.Window.Text;
                this.groupScale.Labels[1].Style = x.Components.Window.Text;
                this.groupScale.Texts[0].Style = x.Components.Window.Text;
                this.groupScale.Texts[1].Style = x.Components.Window.Text;
                this.groupHeadlineOrientation.Label.Style = x.Components.Window.Text;
                this.groupHeadlineOrientation.Border.Style = x.Components.Window.Border;
                this.groupAngle.Labels[0].Style = x.Components.Window.Text;
                this.groupFooter.Border.Style = x.Components.Window.Border;
                this.groupScale.Inputs[0].Style = x.Components.InputBox;
                this.groupScale.Inputs[1].Style = x.Components.InputBox;
                this.groupScale.UpDowns[0].Style = x.Components.UpDown;
                this.groupScale.UpDowns[1].Style = x.Components.UpDown;
                this.groupAngle.Inputs[0].Style = x.Components.InputBox;
                this.ctrlAspect.Style = x.Components.CheckBox;
                this.groupFooter.Button0.Style = x.Components.TextButton;
                this.groupFooter.Button1.Style = x.Components.TextButton;
                this.ctrlFlipH.Style = x.Components.CheckBox;
                this.ctrlFlipV.Style = x.Components.CheckBox;
            });

            // Width, height and angle labels get a colon appended to the localized text.
            this.vm.Bind.Language(this, (LanguageGetter x) =>
            {
                this.Text = SpriteEditor.Resources.Text.SubWinMarqueeTransform_Title;
                ((Control)this.groupHeadlineScale.Label).Text = SpriteEditor.Resources.Text.SubWinMarqueeTransform_Scale;
                ((Control)this.groupScale.Labels[0]).Text = SpriteEditor.Resources.Text.General_Width + ":";
                ((Control)this.groupScale.Labels[1]).Text = SpriteEditor.Resources.Text.General_Height + ":";
                ((Control)this.groupHeadlineOrientation.Label).Text = SpriteEditor.Resources.Text.SubWinMarqueeTransform_Orientation;
                ((Control)this.groupAngle.Labels[0]).Text = SpriteEditor.Resources.Text.SubWinMarqueeTransform_Angle + ":";
                ((Control)this.ctrlAspect).Text = SpriteEditor.Resources.Text.SubWinMarqueeTransform_LockAspect;
                ((Control)this.ctrlFlipH).Text = SpriteEditor.Resources.Text.SubWinMarqueeTransform_FlipH;
                ((Control)this.ctrlFlipV).Text = SpriteEditor.Resources.Text.SubWinMarqueeTransform_FlipV;
                ((Control)this.groupFooter.Button0).Text = SpriteEditor.Resources.Text.General_Ok;
                ((Control)this.groupFooter.Button1).Text = SpriteEditor.Resources.Text.General_Cancel;
            });

            // Set after every group exists. When the size changes, WinForms raises the size event,
            // so OnSizeChanged runs setLayout on the finished tree.
            this.ClientSize = this.DpiSize(264f, 261f);
        }

        private void setLayout()
        {
            this.groupAngle.Width = this.groupAngle.ContentsWidth;
            // The check boxes' own height, as they are made: the padding set in the constructor lays
            // the groups out before this runs, which leaves the boxes as high as the empty group.
            this.groupFlips.Height = this.DpiRound(16f);
            this.groupOrientation.Height = this.groupOrientation.ContentHeight;
            // Lays out the whole tree from the top-left corner, inset by the group's 8-unit
            // padding.
            this.group.UpdateLayout(new Rectangle(Point.Empty, this.ClientSize));
        }

        /// <summary>
        /// Shows each ratio as a percentage rounded to two places, so 1.23456 becomes "123.46%". It
        /// then forwards ratios, angle and flips to the view model, and every scale change ends
        /// here.
        /// </summary>
        private void setSizePerText()
        {
            ((Control)this.groupScale.Texts[0]).Text = MathF.Round(this.widthPer * 100f, 2).ToString() + "%";
            ((Control)this.groupScale.Texts[1]).Text = MathF.Round(this.heightPer * 100f, 2).ToString() + "%";
            this.vm.SetValue(this.widthPer, this.heightPer, (float)this.groupAngle.Inputs[0].Value, this.ctrlFlipH.Checked, this.ctrlFlipV.Checked);
        }

        protected override void Dispose(bool disposing)
        {
            // Drops the theme and language registrations before the form itself is disposed.
            this.vm.Bind.Release(this);
            base.Dispose(disposing);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Must run before OriginalWidth and OriginalHeight are read below.
            this.vm.Init();

            this.groupScale.Inputs[0].Value = this.vm.OriginalWidth;
            this.groupScale.Inputs[1].Value = this.vm.OriginalHeight;
            // Whatever the value-change handlers computed during the assignments above, both
            // ratios are reset to exactly 1 before the first display and forward.
            this.widthPer = 1f;
            this.heightPer = 1f;
            this.setSizePerText();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            this.vm.End(this.okClicked, this.Location);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.setLayout();
        }

        private void onWidthValueChanged()
        {
            // For example, with an original width of 40, an input of 60 gives 1.5.
            this.widthPer = (float)this.groupScale.Inputs[0].Value / this.vm.OriginalWidth;

            // With the aspect lock on and an original height of 30, the height ratio becomes 1.5
            // and the height input becomes 45.
            if (this.ctrlAspect.Checked)
            {
                this.heightPer = this.widthPer;
                this.groupScale.Inputs[1].Value = (decimal)(this.vm.OriginalHeight * this.heightPer);
            }

            this.setSizePerText();
        }

        private void onHeightValueChanged()
        {
            // Mirrors the width handler: the height ratio is copied to width when the aspect lock
            // is on.
            this.heightPer = (float)this.groupScale.Inputs[1].Value / this.vm.OriginalHeight;

            if (this.ctrlAspect.Checked)
            {
                this.widthPer = this.heightPer;
                this.groupScale.Inputs[0].Value = (decimal)(this.vm.OriginalWidth * this.widthPer);
            }

            this.setSizePerText();
        }

        private void onAspectCheckedChanged()
        {
            // Only checking the box acts: height takes the width ratio. Unchecking leaves both
            // ratios and inputs as they are.
            if (this.ctrlAspect.Checked)
            {
                this.heightPer = this.widthPer;
                this.groupScale.Inputs[1].Value = (decimal)(this.vm.OriginalHeight * this.heightPer);
                this.setSizePerText();
            }
        }

        private void onAngleValueChanged()
        {
            // Angle and flip changes leave the ratios untouched and forward the current values as
            // they stand.
            this.vm.SetValue(this.widthPer, this.heightPer, (float)this.groupAngle.Inputs[0].Value, this.ctrlFlipH.Checked, this.ctrlFlipV.Checked);
        }

        private void onFlipHCheckedChanged()
        {
            this.vm.SetValue(this.widthPer, this.heightPer, (float)this.groupAngle.Inputs[0].Value, this.ctrlFlipH.Checked, this.ctrlFlipV.Checked);
        }

        private void onFlipVCheckedChanged()
        {
            this.vm.SetValue(this.widthPer, this.heightPer, (float)this.groupAngle.Inputs[0].Value, this.ctrlFlipH.Checked, this.ctrlFlipV.Checked);
        }

        private void onWidthPerUpClicked()
        {
            // A whole ratio steps up by one original width, so 2.0 with a width of 40 gives 120. A
            // fractional ratio gives the original width times Brabenia.Ceiling of the ratio.
            if (this.widthPer % 1f == 0f)
            {
                this.groupScale.Inputs[0].Value = (decimal)(this.vm.OriginalWidth * (this.widthPer + 1f));
                return;
            }

            this.groupScale.Inputs[0].Value = (decimal)(this.vm.OriginalWidth * Brabenia.Ceiling(this.widthPer));
        }

        private void onWidthPerDownClicked()
        {
            // At or below 1 the result is always half the original width, so 40 gives 20 whether
            // the ratio was 1 or 0.25. Whole ratios above 1 step down by one, and others use
            // Brabenia.Floor.
            if (this.widthPer <= 1f)
            {
                this.groupScale.Inputs[0].Value = (decimal)(this.vm.OriginalWidth * 0.5);
                return;
            }

            if (this.widthPer % 1f == 0f)
            {
                this.groupScale.Inputs[0].Value = (decimal)(this.vm.OriginalWidth * (this.widthPer - 1f));
                return;
            }

            this.groupScale.Inputs[0].Value = (decimal)(this.vm.OriginalWidth * Brabenia.Floor(this.widthPer));
        }

        private void onHeightPerUpClicked()
        {
            // Same stepping as the width up-button, applied to the height input.
            if (this.heightPer % 1f == 0f)
            {
                this.groupScale.Inputs[1].Value = (decimal)(this.vm.OriginalHeight * (this.heightPer + 1f));
                return;
            }

            this.groupScale.Inputs[1].Value = (decimal)(this.vm.OriginalHeight * Brabenia.Ceiling(this.heightPer));
        }

        private void onHeightPerDownClicked()
        {
            // Same stepping as the width down-button, applied to the height input.
            if (this.heightPer <= 1f)
            {
                this.groupScale.Inputs[1].Value = (decimal)(this.vm.OriginalHeight * 0.5);
                return;
            }

            if (this.heightPer % 1f == 0f)
            {
                this.groupScale.Inputs[1].Value = (decimal)(this.vm.OriginalHeight * (this.heightPer - 1f));
                return;
            }

            this.groupScale.Inputs[1].Value = (decimal)(this.vm.OriginalHeight * Brabenia.Floor(this.heightPer));
        }

        private void onWidthPerMouseWheel(object? sender, MouseEventArgs e)
        {
            // A positive delta steps up. A zero or negative delta steps down.
            if (e.Delta > 0)
            {
                this.onWidthPerUpClicked();
                return;
            }

            this.onWidthPerDownClicked();
        }

        private void onHeightPerMouseWheel(object? sender, MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                this.onHeightPerUpClicked();
                return;
            }

            this.onHeightPerDownClicked();
        }

        private void onOkClicked()
        {
            // Enter in any input and the OK button end here. The flag is set before Close so that
            // OnClosing passes true to vm.End.
            this.okClicked = true;
            this.Close();
        }

        private void onCancelClicked()
        {
            // Leaves okClicked as it is, false unless OK was chosen, so vm.End is told the dialog
            // was not confirmed.
            this.Close();
        }
    }
}
