/*
 * A fixed-border dialog form that shows a message above up to three buttons and stores in Result
 * which button closed it. The first button gives Yes, the second No and the third Cancel. A null
 * noText or cancelText hides buttons; when only cancelText is given it moves into the second slot
 * but still yields Cancel. The client size is set once in the constructor from the label width and
 * the vertical group's content height. The theme binding is released on Dispose.
 */
using SpriteEditor.Domain.Dialog;
using SpriteEditor.ViewModel;

namespace SpriteEditor.Windows
{
    class DialogNormal : AdvancedForm
    {
        public SqDialogResult Result { get; private set; }
        private DialogViewModel vm;
        private AdvancedLabel label;
        private ControlGroupFooter3Buttons groupButtons;
        private ControlGroupAlignVertical group;

        /// <summary>
        /// yesText is always shown on the first button. noText and cancelText are compared with
        /// null to decide which other buttons appear.
        /// </summary>
        public DialogNormal(DialogViewModel vm, string text, string title, string yesText, string noText, string cancelText)
        {
            this.vm = vm;

            MaximizeBox = false;
            MinimizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Icon = WindowsGUI.Resources.GetIcon();

            Text = title;

            label = new AdvancedLabel();
            label.TextAlign = ContentAlignment.TopCenter;
            label.AutoSize = true;
            label.Margin = DpiPadding(12, 24, 12, 24);
            label.Text = text;

            groupButtons = new ControlGroupFooter3Buttons(true);
            groupButtons.Button0.Text = yesText;
            groupButtons.Button0.EvClicked += onButton0Clicked;
            // Three cases. With noText, the buttons are Yes, No and, if cancelText is set, Cancel.
            // With only cancelText, the second button carries it. With neither, only the first
            // button remains.
            if(noText is not null) {
                groupButtons.Button1.Text = noText;
                groupButtons.Button1.Visible = noText is not null;
                groupButtons.Button1.EvClicked += onButton1Clicked;
                if(cancelText is not null) {
                    groupButtons.Button2.Text = cancelText;
                    groupButtons.Button2.EvClicked += onButton2Clicked;
                }
                else {
                    groupButtons.Button2.Visible = false;
                }
            }
            else if(cancelText is not null) {
                // Cancel takes the second slot, but it is wired to onButton2Clicked, so the result
                // is Cancel, not No.
                groupButtons.Button1.Text = cancelText;
                groupButtons.Button1.Visible = true;
                groupButtons.Button1.EvClicked += onButton2Clicked;
                groupButtons.Button2.Visible = false;
            }
            else {
                groupButtons.Button1.Visible = false;
                groupButtons.Button2.Visible = false;
            }

            group = new ControlGroupAlignVertical(
                label,
                groupButtons
            );
            group.SetStretchComponent(label);
            group.Padding = DpiPadding(8, 0, 8, 8);

            Controls.Add(label);
            Controls.AddRange(groupButtons.Controls);
            Controls.Add(new DefocusAgent(true));

            vm.Bind.Theme.Common(this, x => {
                BackColor = x.Components.Window.Back.ToColor();
                label.Style = x.Components.Window.Text;
                groupButtons.Button0.Style = x.Components.TextButton;
                groupButtons.Button1.Style = x.Components.TextButton;
                groupButtons.Button2.Style = x.Components.TextButton;
                groupButtons.Border.Style = x.Components.Window.Border;
            });

            // Width is Brabenia.Max of the label width plus its horizontal margin and the group's
            // horizontal padding, and DpiRound(320). Height comes from the group's content height.
            var w = Brabenia.Max(label.Width + label.Margin.Horizontal + group.Padding.Horizontal, DpiRound(320));
            ClientSize = new Size(w, group.ContentHeight);
            setLayout();
        }

        private void setLayout()
        {
            // Lays the group out over the whole client area. It is called once because the
            // FixedDialog border keeps the user from resizing.
            group.UpdateLayout(new Rectangle(Point.Empty, ClientSize));
        }
        protected override void Dispose(bool disposing)
        {
            // The theme binding registered under this form is released after base disposal.
            base.Dispose(disposing);
            vm.Bind.Release(this);
        }

        private void onButton0Clicked()
        {
            // Result is only set by these three handlers. Closing the window any other way leaves
            // it at its default value.
            Result = SqDialogResult.Yes;
            Close();
        }
        private void onButton1Clicked()
        {
            Result = SqDialogResult.No;
            Close();
        }
        private void onButton2Clicked()
        {
            Result = SqDialogResult.Cancel;
            Close();
        }
    }
}
