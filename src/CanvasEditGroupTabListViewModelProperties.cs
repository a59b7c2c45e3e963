/*
 * Exposes one group's tab-list enabled flag and localized menu strings as binding objects. Enabled
 * is refreshed when the tab list's enabled state changes, and Strings when the language changes.
 */
using OpenTK.GLControl;

namespace SpriteEditor;

internal class CanvasEditGroupTabListViewModelProperties
{
    LanguageProvidingService language;
    UiStateManagerCanvasEditGroup groupState;

    public BindingObject<bool> Enabled = new();
    public BindingObject<CanvasEditGroupTabListPropertyStrings> Strings = new();

    public CanvasEditGroupTabListViewModelProperties(int groupID, ModelProvider models, ServiceProvider services)
    {
        groupState = services.UiStateManager.CanvasEdit.GetGroup(groupID);
        groupState.TabList.EvEnabledChanged += setEnabled;
        language = services.Language;
        language.EvChanged += setStrings;

        // Both values are pushed once here, so the bindings hold a value before either event first
        // fires.
        setEnabled();
        setStrings();
    }

    private void setEnabled()
    {
        Enabled.SetValue(groupState.TabList.Enabled);
    }

    private void setStrings()
    {
        Strings.SetValue(new()
        {
            OpenFileLocation = language.Panels.CanvasEdit.Get("open_file_location"),
            Close = language.Panels.CanvasEdit.Get("close"),
        });
    }
}
