/*
 * Gives access to a panel's PanelHighlightAgent.
 */
namespace SpriteEditor;

internal interface IMainPanel {
    PanelHighlightAgent Highlight { get; }
}
