/*
 * Defines the single Execute(EditorCommandArgs) contract shared by editor commands.
 */
namespace SpriteEditor.Application.Command;

/// <summary>
/// エディタのコマンドインターフェイス
/// </summary>
internal interface IEditorCommand {
    void Execute(EditorCommandArgs args);
}
