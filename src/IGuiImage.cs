/*
 * Gives image dimensions as Rectangle, Size, Width and Height, plus a System.Drawing Bitmap.
 */
using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// デバイスに依存しないGUIイメージのクラス
/// </summary>
internal interface IGuiImage {
    Rectangle Rectangle { get; }
    Size Size { get; }
    int Width { get; }
    int Height { get; }

    Bitmap Bitmap { get; }
}
