/*
 * Keeps the canvas-size dialog's display strings in a bindable object. The constructor fills them
 * once and subscribes to the language-changed event, so a language switch replaces them with
 * freshly looked-up text.
 */
namespace SpriteEditor;

class SubWindowCanvasSizeViewModelProperties {
    public readonly BindingObject<SubWindowCanvasSizePropertiesString> Strings = new();
    LanguageProvidingService language;

    public SubWindowCanvasSizeViewModelProperties(ModelProvider models, ServiceProvider services) {
        language = services.Language;
        language.EvChanged += setStrings;
        setStrings();
    }

    void setStrings() {
        // A whole new struct is built on each call, so SetValue always receives the complete set
        // of strings.
        Strings.SetValue(new() {
            Title = language.SubWindow.CanvasSize.Get("title"),
            OkButton = language.General.Buttons.Get("ok"),
            CancelButton = language.General.Buttons.Get("cancel"),
            Anchor = language.SubWindow.CanvasSize.Get("anchor"),
            Size = language.SubWindow.CanvasSize.Get("size"),
            Width = language.SubWindow.CanvasSize.Get("width"),
            Height = language.SubWindow.CanvasSize.Get("height"),
            GridUnits = language.SubWindow.CanvasSize.Get("grid_units"),
        });
    }
}
