
/*
 * Modal message box reused for every prompt. Show sets the text, labels and shows up to three
 * buttons for the requested button type, sizes the window to fit, and blocks in ShowDialog until a
 * button or the close box ends it. The button handlers store a NormalDialogResult in a field that
 * Show then returns, so that field is reset at the start of each showing. Theme and localized
 * title come from view model bindings, which dispose releases.
 */
namespace SpriteEditor;

internal class NormalDialog : AdvancedForm
{
    private NormalDialogViewModel vm;

    private AdvancedLabel label;
    private ControlGroupFooter3Buttons groupButtons;
    private ControlGroupAlignVertical group;

    private DialogButtonType type;
    private NormalDialogResult result;

    private EditorThemeStyleSubWindow style = new EditorThemeStyleSubWindow();

    /// <summary>
    /// Owner passed to ShowDialog; it is set from outside after construction.
    /// </summary>
    public Form? ParentWindow;

    public NormalDialog(NormalDialogViewModel vm)
    {
        this.vm = vm;

        MaximizeBox = false;
        MinimizeBox = false;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        ShowInTaskbar = false;

        Icon = WindowsGUI.Resources.GetIcon();

        label = new AdvancedLabel
        {
            TextAlign = ContentAlignment.MiddleCenter,
            AutoSize = true,
            Margin = DpiPadding(12f, 24, 12, 24),
        };

        groupButtons = new ControlGroupFooter3Buttons(true);
        groupButtons.Button0.EvClicked += onButton0Clicked;
        groupButtons.Button1.EvClicked += onButton1Clicked;
        groupButtons.Button2.EvClicked += onButton2Clicked;

        group = new ControlGroupAlignVertical(new IGroupableComponent[]
        {
            label, groupButtons
        });
        group.SetStretchComponent(label);
        group.Padding = DpiPadding(8f, 0f, 8f, 8f);

        Controls.Add(label);
        Controls.AddRange(groupButtons.Controls);
        Controls.Add(new DefocusAgent(true));

        vm.Theme.SubWindow.Bind(this, x =>
        {
            style = x;
            BackColor = x.Body.Back.ToColor();
            label.Style = x.Body;
            groupButtons.Border.ForeColor = x.Body.Border.ToColor();
        });
        vm.Theme.Components.Bind(this, x =>
        {
            groupButtons.Button0.Style = x.TextButton;
            groupButtons.Button1.Style = x.TextButton;
            groupButtons.Button2.Style = x.TextButton;
        });
        vm.Properties.Strings.Bind(this, x =>
        {
            Text = x.Title;
        });
    }

    private void setLayout()
    {
        group.UpdateLayout(new Rectangle(Point.Empty, ClientSize));
    }

    public NormalDialogResult Show(DialogButtonType type, string text)
    {
        // Cancel is the default, so closing the window without pressing a button reports Cancel.
        result = NormalDialogResult.Cancel;
        // Kept for onButton1Clicked, whose result depends on the button type.
        this.type = type;
        label.Text = text;

        switch (type)
        {
            case DialogButtonType.OK:
            {
                groupButtons.Button0.Text = vm.Properties.Strings.Value.OKButton;
                groupButtons.Button0.Visible = true;
                groupButtons.Button1.Visible = false;
                groupButtons.Button2.Visible = false;
            }
            break;
            case DialogButtonType.OKCancel:
            {
                groupButtons.Button0.Text = vm.Properties.Strings.Value.OKButton;
                groupButtons.Button1.Text = vm.Properties.Strings.Value.CancelButton;
                groupButtons.Button0.Visible = true;
                groupButtons.Button1.Visible = true;
                groupButtons.Button2.Visible = false;
            }
            break;
            case DialogButtonType.YesNo:
            {
                groupButtons.Button0.Text = vm.Properties.Strings.Value.YesButton;
                groupButtons.Button1.Text = vm.Properties.Strings.Value.NoButton;
                groupButtons.Button0.Visible = true;
                groupButtons.Button1.Visible = true;
                groupButtons.Button2.Visible = false;
            }
            break;
            case DialogButtonType.YesNoCancel:
            {
                groupButtons.Button0.Text = vm.Properties.Strings.Value.YesButton;
                groupButtons.Button1.Text = vm.Properties.Strings.Value.NoButton;
                groupButtons.Button2.Text = vm.Properties.Strings.Value.CancelButton;
                groupButtons.Button0.Visible = true;
                groupButtons.Button1.Visible = true;
                groupButtons.Button2.Visible = true;
            }
            break;
            case DialogButtonType.SaveDontSaveCancel:
            {
                groupButtons.Button0.Text = vm.Properties.Strings.Value.SaveButton;
                groupButtons.Button1.Text = vm.Properties.Strings.Value.DontSaveButton;
                groupButtons.Button2.Text = vm.Properties.Strings.Value.CancelButton;
                groupButtons.Button0.Visible = true;
                groupButtons.Button1.Visible = true;
                groupButtons.Button2.Visible = true;
            }
            break;
            // An unknown type changes no button text or visibility, leaving whatever the previous
            // call set.
            default:
                break;
        }

        // Width covers the auto-sized label plus its margins and the group padding, but never
        // drops below the DpiRound(320) minimum; e.g. a 200-wide label with 24 of margin and 16 of
        // padding needs 240, so the minimum wins.
        int clientWidth = Nztk.Max(label.Width + label.Margin.Horizontal + group.Padding.Horizontal, DpiRound(320f));
        // Height is whatever the vertical group needs for its content.
        ClientSize = new Size(clientWidth, group.ContentHeight);

        setLayout();

        // Blocks until a button handler or the close box calls Close.
        ShowDialog(ParentWindow);

        return result;
    }

    protected override void Dispose(bool disposing)
    {
        // Bindings are released so later theme or string changes no longer touch this form.
        base.Dispose(disposing);
        vm.Theme.SubWindow.Unbind(this);
        vm.Theme.Components.Unbind(this);
        vm.Properties.Strings.Unbind(this);
    }

    /// <summary>
    /// Button0 reports Yes for every type, including OK and Save.
    /// </summary>
    private void onButton0Clicked()
    {
        result = NormalDialogResult.Yes;
        Close();
    }

    private void onButton1Clicked()
    {
        // Only the three-button types map the middle button to No; all other types report Cancel.
        switch (type)
        {
            case DialogButtonType.YesNoCancel:
            case DialogButtonType.SaveDontSaveCancel:
                result = NormalDialogResult.No;
                break;
            default:
                result = NormalDialogResult.Cancel;
                break;
        }
        Close();
    }

    private void onButton2Clicked()
    {
        // Button2 is visible only for the three-button types, where it is Cancel.
        result = NormalDialogResult.Cancel;
        Close();
    }
}
