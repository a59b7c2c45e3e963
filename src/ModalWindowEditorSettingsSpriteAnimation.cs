/*
 * Selects the sprite thumbnail size (small, medium or large) from a combo box inside a settings
 * panel. The combo index and the SpriteThumbnailSizeType value are cast directly into each other
 * in both directions, so the item order must follow the enum's integer values. Init loads the
 * original size, and each selection change goes straight to the view model.
 */
namespace SpriteEditor;

using System.Drawing;

internal class ModalWindowEditorSettingsSpriteAnimation : AdvancedPanel, IDefocusablePanel
{
    private readonly ViewModel.ModalWindowEditorSettingsSpriteAnimationViewModel vm;
    private readonly ControlGroupComboBox groupThumbnailSize = new ControlGroupComboBox();
    private readonly ControlGroupAlignVertical group;

    public DefocusAgent DefocusAgent { get; } = new DefocusAgent(false);

    public event Action EvOk = () =>
    {
    };

    public ModalWindowEditorSettingsSpriteAnimation(ViewModel.ModalWindowEditorSettingsSpriteAnimationViewModel vm)
    {
        this.vm = vm;

        this.groupThumbnailSize.Label.AutoSize = true;
        // The three items are created once here; the language binding only replaces their text by
        // index, so it depends on them already existing.
        this.groupThumbnailSize.ComboBox.Items.Add("small");
        this.groupThumbnailSize.ComboBox.Items.Add("medium");
        this.groupThumbnailSize.ComboBox.Items.Add("large");
        this.groupThumbnailSize.ComboBox.EvSelectedIndexChanged += this.onThumbnailSizeSelectedIndexChanged;

        this.group = new ControlGroupAlignVertical([
            this.groupThumbnailSize,
        ]);
        this.group.Gap = this.DpiRound(8);

        this.Controls.AddRange(this.group.Controls);
        this.Controls.Add(this.DefocusAgent);

        vm.Bind.Theme.Common(this, x =>
        {
            this.groupThumbnailSize.Label.Style = x.Components.Window.Text;
            this.groupThumbnailSize.ComboBox.Style = x.Components.ComboBox;
        });
        vm.Bind.Language(this, x =>
        {
            this.groupThumbnailSize.Label.Text = Resources.Text.ModalEditorSettings_SpriteThumbnailSize + ":";
            this.groupThumbnailSize.ComboBox.Items[0].Text = Resources.Text.ModalEditorSettings_SpriteSmall;
            this.groupThumbnailSize.ComboBox.Items[1].Text = Resources.Text.ModalEditorSettings_SpriteMedium;
            this.groupThumbnailSize.ComboBox.Items[2].Text = Resources.Text.ModalEditorSettings_SpriteLarge;
        });

        this.setLayout();
    }

    private void setLayout()
    {
        // The combo width is reset to 128 DPI units on every layout pass before the group
        // positions it.
        this.groupThumbnailSize.ComboBox.Width = this.DpiRound(128);
        this.group.UpdateLayout(new Rectangle(Point.Empty, this.Size));
    }

    public void Init()
    {
        // The enum value is used directly as the index, so a value of 1 selects the second item.
        this.groupThumbnailSize.ComboBox.SelectedIndex = (int)this.vm.OriginalThumbnailSizeType;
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

    private void onThumbnailSizeSelectedIndexChanged()
    {
        // Reverse of Init: the selected index is cast straight back to the enum.
        this.vm.SetThumbnailSize((SpriteThumbnailSizeType)this.groupThumbnailSize.ComboBox.SelectedIndex);
    }
}
