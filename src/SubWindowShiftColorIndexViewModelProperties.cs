/*
 * Keeps the shift-color-index dialog's display strings in a bindable object. The strings are
 * filled on construction and rebuilt on each language change.
 */
namespace SpriteEditor;

class SubWindowShiftColorIndexViewModelProperties {
    public readonly BindingObject<SubWindowShiftColorIndexPropertiesString> Strings = new();
    LanguageProvidingService language;

    public SubWindowShiftColorIndexViewModelProperties(ModelProvider models, ServiceProvider services) {
        language = services.Language;
        language.EvChanged += setStrings;
        setStrings();
    }

    void setStrings() {
        // Only the OK and Cancel captions come from the shared button table.
        Strings.SetValue(new() {
            Title = language.SubWindow.ShiftColorIndex.Get("title"),
            OkButton = language.General.Buttons.Get("ok"),
            CancelButton = language.General.Buttons.Get("cancel"),

            ShiftAmount = language.SubWindow.ShiftColorIndex.Get("shift_amount"),
        });
    }
}
