/*
 * Lets the user pick the light or dark theme from a combo box inside a settings panel and reports
 * each selection to the view model immediately. The initial selection is derived from the view
 * model's original theme in the constructor, so Init has nothing to do. The combo items are
 * supplied, and later rebuilt, by the language binding.
 */
namespace SpriteEditor;

using System.Drawing;

internal class ModalWindowEditorSettingsGeneral : AdvancedPanel, IDefocusablePanel
{
    private readonly ViewModel.ModalWindowEditorSettingsGeneralViewModel vm;
    private readonly ControlGroupAlignVertical group;

    private readonly ControlGroupComboBox groupLang = new ControlGroupComboBox();
    private readonly ControlGroupComboBox groupTheme = new ControlGroupComboBox();

    public DefocusAgent DefocusAgent { get; } = new DefocusAgent(false);

    public event Action EvOk = () =>
    {
    };

    public ModalWindowEditorSettingsGeneral(ViewModel.ModalWindowEditorSettingsGeneralViewModel vm)
    {
        this.vm = vm;

        this.groupLang.ComboBox.Items.Add("ja");
        this.groupLang.Label.AutoSize = true;

        // Dark maps to index 1, and every other theme id maps to index 0, the light entry.
        if (vm.OriginalTheme == Domain.Theme.ThemeId.Dark)
        {
            this.groupTheme.ComboBox.SelectedIndex = 1;
        }
        else
        {
            this.groupTheme.ComboBox.SelectedIndex = 0;
        }
        this.groupTheme.ComboBox.EvSelectedIndexChanged += this.onThemeSelectedIndexChanged;
        this.groupTheme.Label.AutoSize = true;

        this.group = new ControlGroupAlignVertical([
            this.groupTheme,
        ]);
        this.group.Gap = this.DpiRound(8);

        this.Controls.AddRange(this.group.Controls);
        this.Controls.Add(this.DefocusAgent);

        vm.Bind.Theme.Common(this, x =>
        {
            this.groupLang.Label.Style = x.Components.Window.Text;
            this.groupTheme.Label.Style = x.Components.Window.Text;
            this.groupLang.ComboBox.Style = x.Components.ComboBox;
            this.groupTheme.ComboBox.Style = x.Components.ComboBox;
        });
        vm.Bind.Language(this, x =>
        {
            this.groupLang.Label.Text = Resources.Text.ModalEditorSettings_Language + ":";
            this.groupTheme.Label.Text = Resources.Text.ModalEditorSettings_Theme + ":";
            // Items are rebuilt on each language change in the order light, dark, matching the
            // indices used above and in onThemeSelectedIndexChanged.
            this.groupTheme.ComboBox.Items.Clear();
            this.groupTheme.ComboBox.Items.Add(Resources.Text.ModalEditorSettings_ThemeLight);
            this.groupTheme.ComboBox.Items.Add(Resources.Text.ModalEditorSettings_ThemeDark);
        });

        this.setLayout();
    }

    private void setLayout()
    {
        this.group.UpdateLayout(new Rectangle(Point.Empty, this.Size));
    }

    /// <summary>
    /// Empty, because this panel's initial state is already set in the constructor.
    /// </summary>
    public void Init()
    {
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);

        this.vm.Bind.Release(this);
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);

        this.setLayout();
    }

    private void onThemeSelectedIndexChanged()
    {
        // Index 0 is light; any other index, including -1 when nothing is selected, is reported as
        // dark.
        if (this.groupTheme.ComboBox.SelectedIndex == 0)
        {
            this.vm.SetTheme(Domain.Theme.ThemeId.Light);
        }
        else
        {
            this.vm.SetTheme(Domain.Theme.ThemeId.Dark);
        }
    }
}
