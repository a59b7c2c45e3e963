/*
 * A fixed-size dialog that collects a canvas width and height, whether a grid is shown, and a grid
 * width and height, then passes them to the view model. The constructor stacks two
 * headline-and-field groups above an OK/Cancel footer, binds localized text and theme styles
 * through vm.Bind, and sizes the client area from the stacked content. OnShown fills the fields
 * from the view model's initial values and focuses the canvas width. OK, the OK button or Enter in
 * any numeric field, reads every field, calls vm.OK and closes; Cancel closes without calling it.
 * Dispose releases the bindings and disposes the view model.
 */
#nullable enable
using SpriteEditor.Resources;
using System.Drawing;

namespace SpriteEditor
{
    /// <summary>
    /// New Canvas작성의 Modal Window
    /// </summary>
    class ModalWindowNewCanvas : AdvancedForm
    {
        /// <summary>
        /// This form disposes the view model in Dispose, so the caller should not use it after the
        /// dialog is disposed.
        /// </summary>
        private ModalWindowNewCanvasViewModel vm;
        private ControlGroupHeadline groupHeadlineCanvasSize;
        private ControlGroupNumericFieldArray groupCanvasSize;
        private ControlGroupHeadlineCheckBox groupHeadlineGridSize;
        private ControlGroupNumericFieldArray groupGridSize;
        private ControlGroupFooter2Buttons groupFooter;
        private ControlGroupAlignVertical groupLeft;
        private ControlGroupAlignHorizontal groupBody;
        private ControlGroupAlignVertical group;



        public ModalWindowNewCanvas(ModalWindowNewCanvasViewModel vm)
        {
            this.vm = vm;

            // Form설정 //

            MaximizeBox = false;
            MinimizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Icon = WindowsGUI.Resources.GetIcon();

            // 컨트롤 생성 //

            groupHeadlineCanvasSize = new ControlGroupHeadline();
            // Index 0 is width and index 1 is height, matching the labels in the language binding
            // and the order onOkClicked reads them.
            groupCanvasSize = new ControlGroupNumericFieldArray(2);
            groupCanvasSize.Margin = DpiPadding(left: 16, bottom: 16);
            // The range 1 to 10000 keeps zero and negative sizes out of vm.OK; all four fields use
            // the same bounds.
            groupCanvasSize.Inputs[0].NumericUpDown.MinValue = 1;
            groupCanvasSize.Inputs[0].NumericUpDown.MaxValue = 10000;
            // Pressing Enter in any of the four fields confirms the dialog the same way as the OK
            // button.
            groupCanvasSize.Inputs[0].EvEnterKeyPressed += onOkClicked;
            
            groupCanvasSize.Inputs[1].NumericUpDown.MinValue = 1;
            groupCanvasSize.Inputs[1].NumericUpDown.MaxValue = 10000;
            groupCanvasSize.Inputs[1].EvEnterKeyPressed += onOkClicked;
            
            groupHeadlineGridSize = new ControlGroupHeadlineCheckBox();
            // Toggling the checkbox enables or disables both grid size fields through
            // onGridCheckedChanged.
            groupHeadlineGridSize.CheckBox.EvCheckedChanged += onGridCheckedChanged;
            
            groupGridSize = new ControlGroupNumericFieldArray(2);
            groupGridSize.Margin = DpiPadding(left: 16, bottom: 16);
            groupGridSize.Inputs[0].NumericUpDown.MinValue = 1;
            groupGridSize.Inputs[0].NumericUpDown.MaxValue = 10000;
            groupGridSize.Inputs[0].EvEnterKeyPressed += onOkClicked;
            
            groupGridSize.Inputs[1].NumericUpDown.MinValue = 1;
            groupGridSize.Inputs[1].NumericUpDown.MaxValue = 10000;
            groupGridSize.Inputs[1].EvEnterKeyPressed += onOkClicked;
            
            // Button0 acts as OK and Button1 as Cancel, matching the texts the language binding
            // gives them.
            groupFooter = new ControlGroupFooter2Buttons(buttonRight: true);
            groupFooter.Button0.EvClicked += onOkClicked;
            groupFooter.Button1.EvClicked += onCancelClicked;

            groupLeft = new ControlGroupAlignVertical(
                groupHeadlineCanvasSize, groupCanvasSize,
                groupHeadlineGridSize, groupGridSize
            );
            groupLeft.Gap = DpiRound(8);
            // The width is fixed at 224 DPI-scaled units, and the height follows the four stacked
            // groups.
            groupLeft.Size = new Size(DpiRound(224), groupLeft.ContentHeight);

            group = new ControlGroupAlignVertical(groupLeft, groupFooter);
            group.Gap = DpiRound(8);
            group.Padding = DpiPadding(8);

            // Only the outer group's controls are added to the form; the nested groups are placed
            // through group's layout.
            Controls.AddRange(group.Controls);
            Controls.Add(new DefocusAgent(selectable: true));

            // 번역 바인딩 //

            vm.Bind.Language(this, l =>
            {
                // Every visible string is assigned in this callback, so the labels come only from
                // this binding.
                Text = Resources.Text.ModalNewCanvas_Title;

                groupHeadlineCanvasSize.Label.Text = Resources.Text.ModalNewCanvas_HeadlineCanvas;
                groupCanvasSize.Labels[0].Text = $"{Resources.Text.General_Width}:";
                groupCanvasSize.Labels[1].Text = $"{Resources.Text.General_Height}:";

                groupHeadlineGridSize.CheckBox.Text = Resources.Text.ModalNewCanvas_HeadlineGrid;
                groupGridSize.Labels[0].Text = $"{Resources.Text.General_Width}:";
                groupGridSize.Labels[1].Text = $"{Resources.Text.General_Height}:";

                groupFooter.Button0.Text = Resources.Text.General_Ok;
                groupFooter.Button1.Text = Resources.Text.General_Cancel;
            });

            // 테마 바인딩 //

            vm.Bind.Theme.Common(this, x =>
            {
                BackColor = x.Components.Window.Back.ToColor();

                groupHeadlineCanvasSize.Label.ForeColor = x.Components.Window.Text.ToColor();
                groupHeadlineCanvasSize.Border.ForeColor = x.Components.Window.Border.ToColor();
                groupCanvasSize.Labels[0].ForeColor = x.Components.Window.Text.ToColor();
                groupCanvasSize.Labels[1].ForeColor = x.Components.Window.Text.ToColor();

                groupHeadlineGridSize.CheckBox.Style = x.Components.CheckBox;
                groupHeadlineGridSize.Border.ForeColor = x.Components.Window.Border.ToColor();
                groupGridSize.Labels[0].ForeColor = x.Components.Window.Text.ToColor();
                groupGridSize.Labels[1].ForeColor = x.Components.Window.Text.ToColor();

                groupFooter.Border.ForeColor = x.Components.Window.Border.ToColor();

                groupCanvasSize.Inputs[0].Style = x.Components.InputBox;
                groupCanvasSize.Inputs[1].Style = x.Components.InputBox;
                groupGridSize.Inputs[0].Style = x.Components.InputBox;
                groupGridSize.Inputs[1].Style = x.Components.InputBox;
                
                groupFooter.Button0.Style = x.Components.TextButton;
                groupFooter.Button1.Style = x.Components.TextButton;
            });

            // 224 for the left group plus 8 padding on each side gives the client width of 240.
            // Setting ClientSize raises OnSizeChanged when the size changes, and that runs
            // setLayout, so no explicit layout call follows.
            ClientSize = new Size(DpiRound(240), group.ContentHeight);
        }


        private void setLayout()
        {
            // Lays out the whole control tree over the full client area, starting at the origin.
            group.UpdateLayout(new Rectangle(Point.Empty, ClientSize));
        }


        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // The fields are filled every time the form is shown. The grid fields start enabled
            // only if the grid starts visible.
            groupCanvasSize.Inputs[0].Value = vm.InitialCanvasSize.Width;
            groupCanvasSize.Inputs[1].Value = vm.InitialCanvasSize.Height;

            groupHeadlineGridSize.CheckBox.Checked = vm.InitialGridVisible;
            groupGridSize.Inputs[0].NumericUpDown.Value = vm.InitialGridSize.Width;
            groupGridSize.Inputs[0].Enabled = vm.InitialGridVisible;
            groupGridSize.Inputs[1].NumericUpDown.Value = vm.InitialGridSize.Height;
            groupGridSize.Inputs[1].Enabled = vm.InitialGridVisible;

            // Focus goes to the canvas width so the user can type straight away.
            groupCanvasSize.Inputs[0].Focus();
        }


        protected override void Dispose(bool disposing)
        {
            // Base disposal runs first, then the bindings are released and the view model is
            // disposed.
            base.Dispose(disposing);

            vm.Bind.Release(this);
            vm.Dispose();
        }


        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            setLayout();
        }


        private void onOkClicked()
        {
            // Values are cast to int, and the 1 to 10000 limits keep them in range. The grid size
            // is read even when the checkbox is off, so vm.OK gets the last grid values together
            // with gridVisible false.
            Size canvas = new Size((int)groupCanvasSize.Inputs[0].Value, (int)groupCanvasSize.Inputs[1].Value);
            bool gridVisible = groupHeadlineGridSize.CheckBox.Checked;
            Size grid = new Size((int)groupGridSize.Inputs[0].Value, (int)groupGridSize.Inputs[1].Value);

            // vm.OK runs before Close; the Cancel path never reaches it.
            vm.OK(canvas, gridVisible, grid);

            Close();
        }
        

        private void onCancelClicked()
        {
            Close();
        }


        private void onGridCheckedChanged()
        {
            // Keeps both grid fields' enabled state equal to the checkbox, the same rule OnShown
            // applies at start.
            groupGridSize.Inputs[0].Enabled = groupHeadlineGridSize.CheckBox.Checked;
            groupGridSize.Inputs[1].Enabled = groupHeadlineGridSize.CheckBox.Checked;
        }
    }
}
