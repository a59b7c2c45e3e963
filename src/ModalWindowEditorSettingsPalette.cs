/*
 * Edits the palette chip size inside a settings panel with one numeric box and keeps chips square.
 * Init loads the original width, and each change sends the view model a size whose width and
 * height are equal. Enter in the box raises EvOk.
 */
namespace SpriteEditor;

using System.Drawing;

internal class ModalWindowEditorSettingsPalette : AdvancedPanel, IDefocusablePanel
{
    private readonly ViewModel.ModalWindowEditorSettingsPaletteViewModel vm;
    private readonly ControlGroupNumericInputBox groupChipSize;
    private readonly ControlGroupAlignVertical group;

    public DefocusAgent DefocusAgent { get; } = new DefocusAgent(false);

    public event Action EvOk = () =>
    {
    };

    public ModalWindowEditorSettingsPalette(ViewModel.ModalWindowEditorSettingsPaletteViewModel vm)
    {
        this.vm = vm;

        this.groupChipSize = new ControlGroupNumericInputBox();
        this.groupChipSize.Label.AutoSize = true;
        this.groupChipSize.InputBox.MinValue = 8;
        this.groupChipSize.InputBox.MaxValue = 48;
        groupChipSize.InputBox.EvEnterKeyPressed += () => this.EvOk();

        this.group = new ControlGroupAlignVertical([
            this.groupChipSize,
        ]);

        this.Controls.AddRange(this.group.Controls);
        this.Controls.Add(this.DefocusAgent);

        vm.Bind.Theme.ColorPicker(this, x =>
        {
            this.groupChipSize.Label.Style = x.Components.Window.Text;
            this.groupChipSize.InputBox.Style = x.Components.InputBox;
        });
        vm.Bind.Language(this, x =>
        {
            this.groupChipSize.Label.Text = Resources.Text.ModalEditorSettings_PaletteChipSize + ":";
        });

        this.groupChipSize.InputBox.EvValueChanged += this.onChipSizeValueChanged;

        this.setLayout();
    }

    private void setLayout()
    {
        // Sizes the group to the whole panel directly instead of calling UpdateLayout.
        this.group.Size = this.Size;
    }

    public void Init()
    {
        // Only the width is read, since chips are edited as squares.
        this.groupChipSize.InputBox.Value = this.vm.OriginalPaletteChipSize.Width;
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

    private void onChipSizeValueChanged()
    {
        var size = (int)this.groupChipSize.InputBox.Value;
        // For example, a value of 16 becomes Size(16, 16); the box keeps it between 8 and 48.
        this.vm.SetPaletteChipSize(new Size(size, size));
    }
}
