/*
 * Read-only value with a parameterless change event; readers query Value again.
 */
namespace SpriteEditor;

/// <summary>
/// Changedイベントで変更を通知する値型の読み取り専用の状態管理クラス
/// </summary>
internal interface IReadOnlyEmittingObject<T> {
    event Action EvChanged;
    T Value { get; }
}
