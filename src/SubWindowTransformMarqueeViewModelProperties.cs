/*
 * Keeps the transform-marquee dialog's display strings in a bindable object. The strings are
 * filled once on construction and replaced whenever the language service reports a change.
 */
namespace SpriteEditor;

class SubWindowTransformMarqueeViewModelProperties {
    public readonly BindingObject<SubWindowTransformMarqueePropertiesString> Strings = new();
    LanguageProvidingService language;

    public SubWindowTransformMarqueeViewModelProperties(ModelProvider models, ServiceProvider services) {
        language = services.Language;
        language.EvChanged += setStrings;
        setStrings();
    }

    void setStrings() {
        // Every label, including the angle, lock-aspect and flip captions, comes from the
        // transform-marquee table. Only OK and Cancel use the shared button table.
        Strings.SetValue(new() {
            Title = language.SubWindow.TransformMarquee.Get("title"),

            Scale = language.SubWindow.TransformMarquee.Get("scale"),
            Width = language.SubWindow.TransformMarquee.Get("width"),
            Height = language.SubWindow.TransformMarquee.Get("height"),

            Orientation = language.SubWindow.TransformMarquee.Get("orientation"),
            LockAspect = language.SubWindow.TransformMarquee.Get("lock_aspect"),
            Angle = language.SubWindow.TransformMarquee.Get("angle"),
            FlipH = language.SubWindow.TransformMarquee.Get("flip_h"),
            FlipV = language.SubWindow.TransformMarquee.Get("flip_v"),

            OkButton = language.General.Buttons.Get("ok"),
            CancelButton = language.General.Buttons.Get("cancel"),
        });
    }
}
