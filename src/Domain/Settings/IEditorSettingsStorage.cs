/*
 * Loads and saves EditorSettings; CanLoad reports whether Load has something to read.
 */
namespace SpriteEditor.Domain.Settings;
interface IEditorSettingsStorage {
    bool CanLoad();
    EditorSettings Load();
    void Save(EditorSettings settings);
}
