/*
 * A fixed-size dialog that asks for a new frame name, with one labeled text box above an OK/Cancel
 * footer. OnShown fills the box with vm.InitialName and selects all of it. OK or Enter passes the
 * text to vm.OK and closes; Cancel only closes. Language and theme are bound through vm.Bind and
 * released in Dispose.
 */
#nullable enable
using SpriteEditor.Resources;
using System.Drawing;

namespace SpriteEditor
{
    /// <summary>
    /// Frame의 이름 변경 Modal Window
    /// </summary>
    class ModalWindowRenameFrame : AdvancedForm
    {
        private ModalWindowRenameFrameViewModel vm;
        private ControlGroupTextBox groupTextBox;
        private ControlGroupFooter2Buttons groupButtons;
        private ControlGroupAlignVertical group;



        public ModalWindowRenameFrame(ModalWindowRenameFrameViewModel vm)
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

            groupTextBox = new ControlGroupTextBox();
            // A 16-unit margin on every side surrounds the label and the box.
            groupTextBox.Margin = new Padding(DpiRound(16));
            groupTextBox.Label.Width = DpiRound(64);
            groupTextBox.TextBox.Width = DpiRound(160);
            // Pressing Enter in the box confirms the same way as the OK button.
            groupTextBox.TextBox.EvEnterKeyPressed += onOkClicked;

            groupButtons = new ControlGroupFooter2Buttons(buttonRight: true);
            groupButtons.Button0.EvClicked += onOkClicked;
            groupButtons.Button1.EvClicked += onCancelClicked;

            group = new ControlGroupAlignVertical(groupTextBox, groupButtons);
            // There is no top padding; the text box's own 16-unit margin spaces it from the top
            // edge.
            group.Padding = new Padding(DpiRound(8), 0, DpiRound(8), DpiRound(8));

            // Controls are added from the two child groups directly, not through group.Controls.
            Controls.AddRange(groupTextBox.Controls);
            Controls.AddRange(groupButtons.Controls);
            Controls.Add(new DefocusAgent(selectable: true));

            // 번역 바인딩 //

            vm.Bind.Language(this, l =>
            {
                Text = Resources.Text.ModalRenameFrame_Title;

                groupTextBox.Label.Text = $"{Resources.Text.ModalRenameFrame_Name}:";

                groupButtons.Button0.Text = Resources.Text.General_Ok;
                groupButtons.Button1.Text = Resources.Text.General_Cancel;
            });

            // 테마 바인딩 //

            vm.Bind.Theme.Common(this, x =>
            {
                BackColor = x.Components.Window.Back.ToColor();

                groupTextBox.Label.Style = x.Components.Window.Text;

                groupButtons.Border.Style = x.Components.Window.Border;

                groupTextBox.TextBox.Style = x.Components.TextBox;
                
                groupButtons.Button0.Style = x.Components.TextButton;
                groupButtons.Button1.Style = x.Components.TextButton;
            });

            // The width is fixed at 320 and the height comes from the group content. setLayout is
            // then called explicitly to place the controls.
            ClientSize = new Size(DpiRound(320), group.ContentHeight);
            setLayout();
        }


        private void setLayout()
        {
            group.UpdateLayout(new Rectangle(Point.Empty, ClientSize));
        }


        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            groupTextBox.TextBox.Text = vm.InitialName;
            // With all text selected, typing replaces the old name at once.
            groupTextBox.TextBox.FocusWithSelectAll();
        }


        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Only the bindings are released; this form does not dispose vm.
            vm.Bind.Release(this);
        }


        private void onOkClicked()
        {
            // The text is passed exactly as typed, with no trimming or empty check here.
            vm.OK(groupTextBox.TextBox.Text);

            Close();
        }


        private void onCancelClicked()
        {
            Close();
        }
    }
}
