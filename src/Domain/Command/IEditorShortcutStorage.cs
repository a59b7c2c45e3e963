/*
 * Saves and loads shortcut bindings as a map keyed by Keys values.
 */
using System.Windows.Forms;

namespace SpriteEditor.Domain.Command;

internal interface IEditorShortcutStorage {
    bool ExistsFile();
    void Save(IReadOnlyDictionary<Keys, string> shortcuts);
    Dictionary<Keys, string> Load();
}
