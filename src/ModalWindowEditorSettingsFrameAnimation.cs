/*
 * Edits onion skin opacity inside a settings panel using a single labelled percentage box. Init
 * loads the view model's 0 to 1 value as a whole percent, and each change is sent back as a
 * fraction. Enter in the box raises EvOk.
 */
namespace SpriteEditor;

internal class ModalWindowEditorSettingsFrameAnimation : AdvancedPanel, IDefocusablePanel
{
    private readonly ViewModel.ModalWindowEditorSettingsFrameAnimationViewModel vm;
    private readonly ControlGroupNumericInputBox groupOnionSkinOpacity;
    private readonly ControlGroupAlignVertical group;

    public DefocusAgent DefocusAgent { get; } = new DefocusAgent(false);

    /// <summary>
    /// Empty default handler, so EvOk can be raised without a null check.
    /// </summary>
    public event Action EvOk = () =>
    {
    };

    public ModalWindowEditorSettingsFrameAnimation(ViewModel.ModalWindowEditorSettingsFrameAnimationViewModel vm)
    {
        this.vm = vm;

        this.groupOnionSkinOpacity = new ControlGroupNumericInputBox();
        this.groupOnionSkinOpacity.Label.AutoSize = true;
        this.groupOnionSkinOpacity.InputBox.MinValue = 0;
        this.groupOnionSkinOpacity.InputBox.MaxValue = 100;
        this.groupOnionSkinOpacity.InputBox.EvEnterKeyPressed += () => this.EvOk();

        this.group = new ControlGroupAlignVertical([
            this.groupOnionSkinOpacity,
        ]);

        this.Controls.AddRange(this.group.Controls);
        this.Controls.Add(this.DefocusAgent);

        vm.Bind.Theme.Common(this, x =>
        {
            this.groupOnionSkinOpacity.Label.Style = x.Components.Window.Text;
            this.groupOnionSkinOpacity.InputBox.Style = x.Components.InputBox;
        });
        vm.Bind.Language(this, x =>
        {
            this.groupOnionSkinOpacity.Label.Text = Resources.Text.ModalEditorSettings_FrameOnionSkin + ":";
        });

        this.groupOnionSkinOpacity.InputBox.EvValueChanged += this.onOnionSkinOpacityValueChanged;

        this.setLayout();
    }

    private void setLayout()
    {
        // Sizes the group to the whole panel directly instead of calling UpdateLayout.
        this.group.Size = this.Size;
    }

    public void Init()
    {
        // For example, an original opacity of 0.5 displays as 50.
        this.groupOnionSkinOpacity.InputBox.Value = (decimal)Brabenia.RoundI(this.vm.OriginalOnionSkinOpacity * 100);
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

    private void onOnionSkinOpacityValueChanged()
    {
        // Reverses Init, so 50 becomes 0.5f; because the range starts at 0, fully transparent is
        // allowed.
        this.vm.SetOnionSkinOpacity((float)this.groupOnionSkinOpacity.InputBox.Value * 0.01f);
    }
}
