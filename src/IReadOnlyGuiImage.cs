/*
 * Adds a per-point BrabeniaColor read to IGuiImage.
 */
using System.Drawing;

namespace SpriteEditor;

internal interface IReadOnlyGuiImage: IGuiImage {
    BrabeniaColor GetPixel(Point pt);
}
