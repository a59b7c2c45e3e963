/*
 * Keeps the grid-size dialog's display strings in a bindable object. The strings are filled on
 * construction and rebuilt whenever the language service raises its changed event.
 */
namespace SpriteEditor;

class SubWindowGridSizeViewModelProperties {
    public readonly BindingObject<SubWindowGridSizePropertiesString> Strings = new();
    LanguageProvidingService language;

    public SubWindowGridSizeViewModelProperties(ModelProvider models, ServiceProvider services) {
        language = services.Language;
        language.EvChanged += setStrings;
        setStrings();
    }

    void setStrings() {
        // Button labels come from the shared General.Buttons table and the rest from the grid-size
        // table.
        Strings.SetValue(new() {
            Title = language.SubWindow.GridSize.Get("title"),
            OkButton = language.General.Buttons.Get("ok"),
            CancelButton = language.General.Buttons.Get("cancel"),

            Grid = language.SubWindow.GridSize.Get("grid"),
            Width = language.SubWindow.GridSize.Get("width"),
            Height = language.SubWindow.GridSize.Get("height"),
        });
    }
}
