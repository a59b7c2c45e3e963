/*
 * Turns show requests into events: Show and ShowEditorSettings only raise EvRequestToShow or
 * EvRequestToShowEditorSettings with the given window type or start page.
 */
using System;

namespace SpriteEditor;

class UiStateManagerModalWindow
{

    /// <summary>
    /// The empty default handlers let both events be invoked with no subscribers.
    /// </summary>
    public event Action<ModalWindowType> EvRequestToShow = delegate{};
    public event Action<EditorSettingsPageType> EvRequestToShowEditorSettings = delegate{};


    public void Show(ModalWindowType type)
    {
        EvRequestToShow.Invoke(type);
    }

    public void ShowEditorSettings(EditorSettingsPageType startPage)
    {
        EvRequestToShowEditorSettings.Invoke(startPage);
    }
}
