/*
 * Edits canvas view settings inside a settings panel: background pattern mode and size, whether
 * the pattern ignores zoom, large grid opacity, and small grid visibility. Init copies the view
 * model's original values into the controls. After that, each control change goes straight to a
 * view model setter, with percentages and combo indices translated into domain values. Choosing
 * the match-grid pattern mode hides the size and zoom controls. Enter in either numeric box raises
 * EvOk, and the theme and language callbacks registered on the view model are released on
 * disposal.
 */
namespace SpriteEditor;

using System.Drawing;

internal class ModalWindowEditorSettingsCanvasView : AdvancedPanel, IDefocusablePanel
{
    private readonly ViewModel.ModalWindowEditorSettingsCanvasViewViewModel vm;
    private readonly ControlGroupHeadline headBackground;
    private readonly AdvancedComboBox ctrlBackgroundPatternType;
    private readonly ControlGroupNumericInputBox groupBackgroundPatternSize;
    private readonly AdvancedCheckBox ctrlIsZoomIgnored;
    private readonly ControlGroupHeadline headGridLarge;
    private readonly ControlGroupNumericInputBox groupGridLargeOpacity;
    private readonly ControlGroupHeadline headGridSmall;
    private readonly AdvancedComboBox ctrlGridSVisibility;
    private readonly ControlGroupAlignVertical group;
    /// <summary>
    /// Exposed for IDefocusablePanel and added to Controls after the grouped controls.
    /// </summary>
    public DefocusAgent DefocusAgent { get; } = new DefocusAgent(false);

    /// <summary>
    /// Starts with an empty handler, so it can be invoked without a null check even when nothing
    /// has subscribed.
    /// </summary>
    public event Action EvOk = () =>
    {
    };

    public ModalWindowEditorSettingsCanvasView(ViewModel.ModalWindowEditorSettingsCanvasViewViewModel vm)
    {
        this.vm = vm;

        // Background Pattern.
        headBackground = new ControlGroupHeadline();

        ctrlBackgroundPatternType = new AdvancedComboBox(true);
        ctrlBackgroundPatternType.Margin = this.DpiPadding(16, 0, 0, 0);
        ctrlBackgroundPatternType.Width = this.DpiRound(176);
        ctrlBackgroundPatternType.EvSelectedIndexChanged += this.onBackgroundPatternTypeChanged;

        groupBackgroundPatternSize = new ControlGroupNumericInputBox();
        groupBackgroundPatternSize.Margin = this.DpiPadding(16, 0, 0, 0);
        groupBackgroundPatternSize.InputBox.MinValue = 1;
        groupBackgroundPatternSize.InputBox.MaxValue = 32;
        groupBackgroundPatternSize.InputBox.EvValueChanged += this.onBackgroundPatternSizeChanged;
        // Enter confirms the whole panel through EvOk rather than acting on this value alone.
        groupBackgroundPatternSize.InputBox.EvEnterKeyPressed += () => this.EvOk();

        ctrlIsZoomIgnored = new AdvancedCheckBox(true);
        ctrlIsZoomIgnored.Margin = this.DpiPadding(16, 0, 0, 16);
        ctrlIsZoomIgnored.Width = 9999;
        ctrlIsZoomIgnored.AutoSize = true;
        ctrlIsZoomIgnored.EvCheckedChanged += this.onIsZoomIgnoredChanged;

        // Grid.
        headGridLarge = new ControlGroupHeadline();

        groupGridLargeOpacity = new ControlGroupNumericInputBox();
        groupGridLargeOpacity.Margin = this.DpiPadding(16, 0, 0, 16);
        groupGridLargeOpacity.InputBox.MinValue = 1;
        groupGridLargeOpacity.InputBox.MaxValue = 100;
        groupGridLargeOpacity.InputBox.EvValueChanged += this.onGridOpacityValueChanged;
        groupGridLargeOpacity.InputBox.EvEnterKeyPressed += () => this.EvOk();

        headGridSmall = new ControlGroupHeadline();

        ctrlGridSVisibility = new AdvancedComboBox(true);
        ctrlGridSVisibility.Margin = this.DpiPadding(16, 0, 0, 0);
        ctrlGridSVisibility.Width = this.DpiRound(96);
        ctrlGridSVisibility.EvSelectedIndexChanged += this.onGridSVisibilityChanged;

        // Layout.
        this.group = new ControlGroupAlignVertical([
            headBackground,
            ctrlBackgroundPatternType,
            groupBackgroundPatternSize,
            ctrlIsZoomIgnored,
            headGridLarge,
            groupGridLargeOpacity,
            headGridSmall,
            ctrlGridSVisibility,
        ]);
        // These two combo boxes keep their own widths instead of being sized by the group.
        this.group.SetFreeSize(ctrlBackgroundPatternType);
        this.group.SetFreeSize(ctrlGridSVisibility);
        this.group.Gap = this.DpiRound(8);
        this.Controls.AddRange(this.group.Controls);
        this.Controls.Add(this.DefocusAgent);

        // Bindings.
        vm.Bind.Theme.ColorPicker(this, x =>
        {
            this.headBackground.Style = x.Components.Window;
            this.groupBackgroundPatternSize.Label.ForeColor = x.Components.Window.Text.ToColor();
            this.headGridLarge.Style = x.Components.Window;
            this.groupGridLargeOpacity.Label.Style = x.Components.Window.Text;
            this.headGridSmall.Style = x.Components.Window;
            this.ctrlBackgroundPatternType.Style = x.Components.ComboBox;
            this.groupBackgroundPatternSize.InputBox.Style = x.Components.InputBox;
            this.ctrlIsZoomIgnored.Style = x.Components.CheckBox;
            this.groupGridLargeOpacity.InputBox.Style = x.Components.InputBox;
            this.ctrlGridSVisibility.Style = x.Components.ComboBox;
        });
        vm.Bind.Language(this, x =>
        {
            this.headBackground.Label.Text = Resources.Text.ModalEditorSettings_Bg;
            // Items are rebuilt on every language change, and their order must stay fixed (0 fixed
            // size, 1 match grid, 2 auto switch), because Init and onBackgroundPatternTypeChanged
            // work by index.
            this.ctrlBackgroundPatternType.Items.Clear();
            this.ctrlBackgroundPatternType.Items.Add(Resources.Text.ModalEditorSettings_BgFixedSize);
            this.ctrlBackgroundPatternType.Items.Add(Resources.Text.ModalEditorSettings_BgMatchGridSize);
            this.ctrlBackgroundPatternType.Items.Add(Resources.Text.ModalEditorSettings_BgAutoSwitch);
            this.groupBackgroundPatternSize.Label.Text = Resources.Text.ModalEditorSettings_BgSize + ":";
            this.ctrlIsZoomIgnored.Text = Resources.Text.ModalEditorSettings_BgIgnoreZoom;
            this.headGridLarge.Label.Text = Resources.Text.ModalEditorSettings_GridLarge;
            this.groupGridLargeOpacity.Label.Text = Resources.Text.ModalEditorSettings_GridLargeOpacity + ":";
            this.headGridSmall.Label.Text = Resources.Text.ModalEditorSettings_GridSmall;
            // Same rule for the small grid items: 0 hidden, 1 faint, 2 strong, 3 opaque, mirrored
            // in Init and onGridSVisibilityChanged.
            this.ctrlGridSVisibility.Items.Clear();
            this.ctrlGridSVisibility.Items.Add(Resources.Text.ModalEditorSettings_GridSmallHidden);
            this.ctrlGridSVisibility.Items.Add(Resources.Text.ModalEditorSettings_GridSmallFaint);
            this.ctrlGridSVisibility.Items.Add(Resources.Text.ModalEditorSettings_GridSmallStrong);
            this.ctrlGridSVisibility.Items.Add(Resources.Text.ModalEditorSettings_GridSmallOpaque);
        });

        this.setLayout();
    }

    private void setLayout()
    {
        // Lays out against the panel's full Size; OnSizeChanged calls this again whenever the
        // panel is resized.
        this.group.UpdateLayout(new Rectangle(Point.Empty, this.Size));
    }

    /// <summary>
    /// Loads the view model's original values into the controls, which the constructor leaves
    /// unset.
    /// </summary>
    public void Init()
    {
        // The stored opacity is a 0 to 1 fraction shown as a whole percentage, so an original
        // value of 0.35 displays as 35.
        this.groupGridLargeOpacity.InputBox.Value = (decimal)Brabenia.RoundI(this.vm.OriginalGridLargeOpacity * 100);
        this.groupBackgroundPatternSize.InputBox.Value = this.vm.OriginalBackgroundPatternSize;
        this.ctrlIsZoomIgnored.Checked = this.vm.OriginalIsZoomIgnored;

        // Auto switch is checked first, so if both original flags are true the combo shows auto
        // switch (index 2); match grid is selected only when auto switch is off.
        if (this.vm.OriginalAutoSwitchOnGridVisibility)
        {
            this.ctrlBackgroundPatternType.SelectedIndex = 2;
        }
        else if (this.vm.OriginalMatchBackgroundToGrid)
        {
            this.ctrlBackgroundPatternType.SelectedIndex = 1;
        }
        else
        {
            this.ctrlBackgroundPatternType.SelectedIndex = 0;
        }

        // Any display type outside the four listed values falls back to index 0, the hidden entry.
        if (Domain.Settings.GridSmallDisplayType.None == this.vm.OriginalGridSmallDisplayType)
        {
            this.ctrlGridSVisibility.SelectedIndex = 0;
        }
        else if (Domain.Settings.GridSmallDisplayType.Faint == this.vm.OriginalGridSmallDisplayType)
        {
            this.ctrlGridSVisibility.SelectedIndex = 1;
        }
        else if (Domain.Settings.GridSmallDisplayType.Strong == this.vm.OriginalGridSmallDisplayType)
        {
            this.ctrlGridSVisibility.SelectedIndex = 2;
        }
        else if (Domain.Settings.GridSmallDisplayType.Opaque == this.vm.OriginalGridSmallDisplayType)
        {
            this.ctrlGridSVisibility.SelectedIndex = 3;
        }
        else
        {
            this.ctrlGridSVisibility.SelectedIndex = 0;
        }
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

    private void onGridOpacityValueChanged()
    {
        // Converts the percentage back to a fraction, so 35 becomes 0.35f; the box's 1 to 100
        // range keeps the result between 0.01 and 1.
        this.vm.SetGridLargeOpacity((float)this.groupGridLargeOpacity.InputBox.Value * 0.01f);
    }

    private void onBackgroundPatternTypeChanged()
    {
        // Each branch sets both flags explicitly, so after any change at most one of match-grid
        // and auto-switch is true.
        if (this.ctrlBackgroundPatternType.SelectedIndex == 2)
        {
            this.vm.SetMatchBackgroundToGrid(false);
            this.vm.SetAutoSwitchOnGridVisibility(true);
            this.groupBackgroundPatternSize.Label.Visible = true;
            this.groupBackgroundPatternSize.InputBox.Visible = true;
            this.ctrlIsZoomIgnored.Visible = true;
        }
        else if (this.ctrlBackgroundPatternType.SelectedIndex == 1)
        {
            this.vm.SetMatchBackgroundToGrid(true);
            this.vm.SetAutoSwitchOnGridVisibility(false);
            // In match-grid mode the fixed size and the zoom option are hidden; the other two
            // modes show them again.
            this.groupBackgroundPatternSize.Label.Visible = false;
            this.groupBackgroundPatternSize.InputBox.Visible = false;
            this.ctrlIsZoomIgnored.Visible = false;
        }
        else
        {
            this.vm.SetMatchBackgroundToGrid(false);
            this.vm.SetAutoSwitchOnGridVisibility(false);
            this.groupBackgroundPatternSize.Label.Visible = true;
            this.groupBackgroundPatternSize.InputBox.Visible = true;
            this.ctrlIsZoomIgnored.Visible = true;
        }
    }

    private void onBackgroundPatternSizeChanged()
    {
        // The int cast drops any fractional part, and the box range keeps the size between 1 and
        // 32.
        this.vm.SetBackgroundPatternSize((int)this.groupBackgroundPatternSize.InputBox.Value);
    }

    private void onIsZoomIgnoredChanged()
    {
        this.vm.SetIsZoomIgnored(this.ctrlIsZoomIgnored.Checked);
    }

    private void onGridSVisibilityChanged()
    {
        switch (this.ctrlGridSVisibility.SelectedIndex)
        {
        case 0:
            this.vm.SetGridSmallVisibilityMode(Domain.Settings.GridSmallDisplayType.None);
            break;
        case 1:
            this.vm.SetGridSmallVisibilityMode(Domain.Settings.GridSmallDisplayType.Faint);
            break;
        case 2:
            this.vm.SetGridSmallVisibilityMode(Domain.Settings.GridSmallDisplayType.Strong);
            break;
        case 3:
            this.vm.SetGridSmallVisibilityMode(Domain.Settings.GridSmallDisplayType.Opaque);
            break;
        // Any other index, such as -1 when nothing is selected, maps to None just like index 0.
        default:
            this.vm.SetGridSmallVisibilityMode(Domain.Settings.GridSmallDisplayType.None);
            break;
        }
    }
}
