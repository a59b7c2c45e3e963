/*
 * Exposes a tool's ICanvasEditActionManager through the read-only Actions property.
 */
namespace SpriteEditor
{
    internal interface ICanvasEditToolOperation
    {
        ICanvasEditActionManager Actions { get; }
    }
}
