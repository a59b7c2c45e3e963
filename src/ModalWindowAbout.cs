namespace SpriteEditor;

using System.Drawing;

internal class ModalWindowAbout : AdvancedForm
{
    private readonly ModalWindowAboutViewModel vm;
    private readonly AdvancedLabel ctrlApplication;
    private readonly AdvancedLabel ctrlCopyright;
    private readonly AdvancedTextViewer ctrlLicenses;
    private readonly ControlGroupFooter1Button groupButton;
    private readonly ControlGroupAlignVertical group;

    public ModalWindowAbout(ModalWindowAboutViewModel vm)
    {
        this.vm = vm;

        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.StartPosition = FormStartPosition.CenterParent;
        this.ShowInTaskbar = false;
        this.Icon = WindowsGUI.Resources.GetIcon();

        this.ctrlApplication = new AdvancedLabel();
        this.ctrlApplication.AutoSize = true;
        this.ctrlApplication.Margin = this.DpiPadding(0, 32, 0, 0);

        this.ctrlCopyright = new AdvancedLabel();
        this.ctrlCopyright.Text = Licenses.GetLicenseDrabenex();
        this.ctrlCopyright.AutoSize = true;
        this.ctrlCopyright.Margin = this.DpiPadding(0, 0, 0, 32);

        this.ctrlLicenses = new AdvancedTextViewer();
        this.ctrlLicenses.Size = this.DpiSize(128, 200);
        // License text is assembled once here by getLicenses and is not part of the language
        // binding.
        this.ctrlLicenses.Text = this.getLicenses();

        this.groupButton = new ControlGroupFooter1Button(false);
        this.groupButton.Button.EvClicked += this.onOkClicked;

        this.group = new ControlGroupAlignVertical([
            this.ctrlApplication,
            this.ctrlCopyright,
            this.ctrlLicenses,
            this.groupButton,
        ]);
        this.group.Gap = this.DpiRound(8);
        this.group.Padding = this.DpiPadding(8);
        // Only the two labels are centred; the viewer and the footer keep the group's default
        // horizontal placement.
        this.group.SetCenter(this.ctrlApplication);
        this.group.SetCenter(this.ctrlCopyright);

        // The form hosts the group's flattened control list, while the group itself only computes
        // positions.
        this.Controls.AddRange(this.group.Controls);
        this.Controls.Add(new DefocusAgent(selectable: true));

        vm.Bind.Language(this, x =>
        {
            this.Text = Resources.Text.ModalAbout_Title;
            this.ctrlApplication.Text =
                $"{Resources.Text.AppName} v{Formats.EditorVersion}";
            this.groupButton.Button.Text = Resources.Text.General_Ok;
        });

        vm.Bind.Theme.Common(this, x =>
        {
            this.BackColor = x.Components.Window.Back.ToColor();
            this.ctrlApplication.Style = x.Components.Window.Text;
            this.ctrlCopyright.Style = x.Components.Window.Text;
            this.ctrlLicenses.Style = x.Components.TextViewer;
            this.groupButton.Button.Style = x.Components.TextButton;
        });

        // ClientSize must be set before setLayout, because the layout rectangle is taken from
        // ClientSize.
        this.ClientSize = this.DpiSize(480, 373);
        this.setLayout();
    }

    private void setLayout()
    {
        this.group.UpdateLayout(new Rectangle(Point.Empty, this.ClientSize));
    }

    private string getLicenses()
    {
        // Two license texts separated by a dashed rule padded with blank lines.
        return Licenses.GetLicenseOpenTK() + "\n\n--------\n\n" + Licenses.GetLicenseOpenEXR();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);

        // Releases the bindings registered in the constructor with this form as owner.
        this.vm.Bind.Release(this);
    }

    private void onOkClicked()
    {
        this.Close();
    }
}
