/*
 * Frame animation panel theme that groups the menu and list sections. Each section is a nested
 * class that becomes its own JSON object under menu or list.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStylePanelFrameAnimation
{
    [JsonIgnore]
    public EditorThemeStylePanelFrameAnimationMenu Menu => menu;

    [JsonIgnore]
    public EditorThemeStylePanelFrameAnimationList List => list;


    [JsonInclude]
    EditorThemeStylePanelFrameAnimationMenu menu { get; set; } = new EditorThemeStylePanelFrameAnimationMenu();

    [JsonInclude]
    EditorThemeStylePanelFrameAnimationList list { get; set; } = new EditorThemeStylePanelFrameAnimationList();

}
