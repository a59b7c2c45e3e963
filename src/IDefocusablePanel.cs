
/*
 * Gives callers a panel's DefocusAgent through one read-only property.
 */
namespace SpriteEditor;

internal interface IDefocusablePanel {
    DefocusAgent DefocusAgent { get; }
}
