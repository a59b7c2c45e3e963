/*
 * Writable slot: Set with null behaves like Remove, so callers can pass a canvas that may be
 * missing.
 */
namespace SpriteEditor;

internal class CanvasSlot : ReadOnlyCanvasSlot
{
    public void Set(ICanvas? canvas)
    {
        if (canvas != null)
        {
            set(canvas);
        }
        else
        {
            remove();
        }
    }

    public void Remove()
    {
        remove();
    }
}
