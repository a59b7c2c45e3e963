/*
 * Settings panel for the color picker, with a combo box choosing between the wheel and RGB sliders
 * and a reverse-layout checkbox stacked vertically. Init loads the view model's original values
 * into the controls, and each control change goes straight back through the view model's setters.
 * Theme and localized strings are bound on construction and unbound on dispose.
 */
namespace SpriteEditor;

internal class ModalWindowEditorSettingsColorPicker : AdvancedPanel, IDefocusablePanel
{
    private ModalWindowEditorSettingsViewModel vm;

    private ControlGroupAlignVertical group;

    public event Action EvOk = () => { };

    public DefocusAgent DefocusAgent { get; } = new DefocusAgent(false);

    private ControlGroupComboBox groupType = new ControlGroupComboBox();
    private AdvancedCheckBox ctrlReverseLayout = new AdvancedCheckBox(true);

    public ModalWindowEditorSettingsColorPicker(ModalWindowEditorSettingsViewModel vm)
    {
        this.vm = vm;

        groupType.Label.AutoSize = true;
        // Combo indices are fixed, 0 for the wheel and 1 for the sliders; these placeholder
        // entries must exist before the strings binding renames Items[0] and Items[1].
        groupType.ComboBox.Items.Add("color_wheel");
        groupType.ComboBox.Items.Add("rgb_sliders");
        groupType.ComboBox.EvSelectedIndexChanged += onTypeSelectedIndexChanged;

        ctrlReverseLayout.EvCheckedChanged += onReverseLayoutCheckedChanged;

        group = new ControlGroupAlignVertical(new IGroupableComponent[]
        {
            groupType, ctrlReverseLayout
        });
        group.Gap = DpiRound(8f);

        Controls.AddRange(group.Controls);
        Controls.Add(DefocusAgent);

        vm.Theme.SubWindow.Bind(this, x =>
        {
            groupType.Label.Style = x.Body;
        });
        vm.Theme.Components.Bind(this, x =>
        {
            groupType.ComboBox.Style = x.Combobox;
            ctrlReverseLayout.Style = x.Checkbox;
        });
        vm.Properties.Strings.Bind(this, x =>
        {
            groupType.Label.Text = $"{x.ColorPickerType}:";
            groupType.ComboBox.Items[0].Text = x.ColorWheel;
            groupType.ComboBox.Items[1].Text = x.RgbSliders;
            ctrlReverseLayout.Text = x.ColorPickerReverseLayout;
        });

        setLayout();
    }

    private void setLayout()
    {
        groupType.ComboBox.Width = DpiRound(128f);

        // Reruns from OnSizeChanged so the group fills the panel's current size.
        group.UpdateLayout(new Rectangle(Point.Empty, Size));
    }

    public void Init()
    {
        // Any other picker type leaves the combo's selection as it is.
        switch (vm.OriginalColorPickerType)
        {
            case ColorPickerType.ColorWheel:
                groupType.ComboBox.SelectedIndex = 0;
                break;
            case ColorPickerType.RgbSliders:
                groupType.ComboBox.SelectedIndex = 1;
                break;
        }

        ctrlReverseLayout.Checked = vm.OriginalColorPickerReverseLayout;
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // Unbinding stops later theme or language changes from reaching this disposed panel.
        vm.Properties.Strings.Unbind(this);
        vm.Theme.SubWindow.Unbind(this);
        vm.Theme.Components.Unbind(this);
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);

        setLayout();
    }

    private void onTypeSelectedIndexChanged()
    {
        // Inverse of the mapping in Init; any index other than 0 or 1 sets nothing.
        switch (groupType.ComboBox.SelectedIndex)
        {
            case 0:
                vm.SetColorPickerType(ColorPickerType.ColorWheel);
                break;
            case 1:
                vm.SetColorPickerType(ColorPickerType.RgbSliders);
                break;
        }
    }

    private void onReverseLayoutCheckedChanged()
    {
        vm.SetColorPickerReverseLayout(ctrlReverseLayout.Checked);
    }
}
