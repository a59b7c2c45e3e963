/*
 * Mirrors the palette's transparent-pattern style into a bindable value for the main window
 * footer. It copies the style once at construction and again on each EvTransparentPatternChanged.
 */
namespace SpriteEditor;

class MainWindowFooterViewModelProperties
{
    private EditorSettings settings;

    public BindingObject<EditorDuoColorStyle> TransparentPattern = new();

    public MainWindowFooterViewModelProperties(ModelProvider models, ServiceProvider services)
    {
        this.settings = models.Settings;

        settings.Palette.EvTransparentPatternChanged += setTransparentPattern;

        this.setTransparentPattern();
    }

    private void setTransparentPattern()
    {
        TransparentPattern.SetValue(settings.Palette.TransparentPattern);
    }
}
