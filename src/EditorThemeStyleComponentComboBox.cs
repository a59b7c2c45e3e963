/*
 * Combo box theme: a reactive box for the button, and for its list the style type the menu bar
 * uses, held in an instance of its own.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStyleComponentComboBox
{
    [JsonIgnore]
    public EditorStyleReactiveBox Button => button;

    [JsonIgnore]
    public EditorThemeStyleComponentMenuBar List => list;


    [JsonInclude]
    EditorStyleReactiveBox button { get; set; } = new EditorStyleReactiveBox();

    [JsonInclude]
    EditorThemeStyleComponentMenuBar list { get; set; } = new EditorThemeStyleComponentMenuBar();
}
