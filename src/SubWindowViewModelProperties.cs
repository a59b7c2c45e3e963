/*
 * Keeps the generic sub-window button captions in a bindable object. The captions are filled on
 * construction and rebuilt whenever the language service raises its changed event.
 */
using SpriteEditor.Resources;

namespace SpriteEditor;

class SubWindowViewModelProperties {
    public readonly BindingObject<SubWindowPropertiesString> Strings = new();
    LanguageProvidingService language;

    public SubWindowViewModelProperties(ModelProvider models, ServiceProvider services) {
        language = services.Language;
        language.EvChanged += setStrings;
        setStrings();
    }

    void setStrings() {
        // Every caption here is read from the shared General.Buttons table.
        Strings.SetValue(new() {
            OkButton = language.General.Buttons.Get("ok"),
            CancelButton = language.General.Buttons.Get("cancel"),
            ApplyButton = language.General.Buttons.Get("apply"),
            YesButton = language.General.Buttons.Get("yes"),
            NoButton = language.General.Buttons.Get("no"),
            SaveButton = language.General.Buttons.Get("save"),
            DontSaveButton = language.General.Buttons.Get("dont_save"),
        });
    }
}
