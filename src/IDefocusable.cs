/*
 * Exposes EvDefocus, a parameterless event for losing focus.
 */
namespace SpriteEditor;

/// <summary>
/// 標準ウィジェットで例えるとWin32APIのWM_KILLFOCUSが発生するタイミングで処理をLeave()に投げる
/// </summary>
internal interface IDefocusable {
    event Action EvDefocus;
}
