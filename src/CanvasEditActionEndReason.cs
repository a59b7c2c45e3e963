/*
 * Values that report how an edit action ended: a normal finish, a mode or tool switch, removal of
 * the action, or a special end.
 */
using System.Windows.Forms;

namespace SpriteEditor
{
    // CanvasEditViewModelのクリック終了理由を示す列挙型
    enum CanvasEditActionEndReason
    {
        Finished,           // 操作が正常に完了した
        ModeChanged,        // モードが変更された
        ToolChanged,        // 道具が変更された
        ActionRemoved,      // 操作が削除された
        CustomEnd,          // 特殊終了
    }
}
