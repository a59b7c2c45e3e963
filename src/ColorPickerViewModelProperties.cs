/*
 * Mirrors color picker state into bindable fields for the view. Enabled, target, color and modify
 * flag come from the UI state manager's color picker, while type, reverse layout and background
 * pattern come from the editor settings. Each field has one private setter that copies its
 * source's current value, and each setter is subscribed to that source's change event.
 */
namespace SpriteEditor;

internal class ColorPickerViewModelProperties {
	public readonly BindingObject<bool> Enabled = new();
	public readonly BindingObject<ColorPickerTargetType> CurrentTarget = new();
	public readonly BindingObject<NztkColor> CurrentColor = new();
	public readonly BindingObject<bool> CanModify = new();
	public readonly BindingObject<ColorPickerType> Type = new();
	public readonly BindingObject<bool> ReverseLayout = new();
	public readonly BindingObject<EditorDuoColorStyle> BackgroundPattern = new();
	private EditorSettings settings;
	private UiStateManager uiStateManager;
	public ColorPickerViewModelProperties ( ModelProvider models , ServiceProvider services ) {
		this.settings = models.Settings;

		this.uiStateManager = services.UiStateManager;
		this.uiStateManager.ColorPicker.EvEnabledChanged += this.setEnabled;
		this.uiStateManager.ColorPicker.EvCurrentTargetChanged += this.setCurrentTarget;
		this.uiStateManager.ColorPicker.EvCurrentColorChanged += this.setCurrentColor;
		this.uiStateManager.ColorPicker.EvCanModifyChanged += this.setCanModify;

		// The background pattern follows the palette's transparent pattern setting, not a color
		// picker setting.
		this.settings.Palette.EvTransparentPatternChanged += this.setTransparentPattern;

		this.settings.ColorPicker.EvTypeChanged += this.setType;
		this.settings.ColorPicker.EvReverseLayoutChanged += this.setReverseLayout;

		// Runs every setter once so the fields hold current values at construction; the events
		// alone would leave each field at what new() gave it until its source first changed.
		this.setEnabled();
		this.setCurrentTarget();
		this.setCurrentColor();
		this.setCanModify();
		this.setType();
		this.setReverseLayout();
		this.setTransparentPattern();
	}

	private void setEnabled () {
		this.Enabled.SetValue( this.uiStateManager.ColorPicker.Enabled );
	}

	private void setCurrentTarget () {
		this.CurrentTarget.SetValue( this.uiStateManager.ColorPicker.CurrentTarget );
	}

	private void setCurrentColor () {
		this.CurrentColor.SetValue( this.uiStateManager.ColorPicker.CurrentColor );
	}

	private void setCanModify () {
		this.CanModify.SetValue( this.uiStateManager.ColorPicker.CanModify );
	}

	private void setType () {
		this.Type.SetValue( this.settings.ColorPicker.Type );
	}

	private void setReverseLayout () {
		this.ReverseLayout.SetValue( this.settings.ColorPicker.ReverseLayout );
	}

	private void setTransparentPattern () {
		this.BackgroundPattern.SetValue( this.settings.Palette.TransparentPattern );
	}
}
