using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// One layer of IntermediateData: a root, a folder or a paper with its 8-bit pixels.
/// </summary>
internal class IntermediateDataLayer {
    /// <summary>
    /// ID in the source canvas; frames, sprites and ParentID refer to layers by it.
    /// </summary>
    public int ID = -1;
    /// <summary>
    /// ID of the parent layer; -1 for a root.
    /// </summary>
    public int ParentID = -1;
    public LayerType LayerType = LayerType.Paper;

    public string Name = "";
    public bool Visible = true;
    public float Alpha = 1f;
    public BlendMode BlendMode = BlendMode.Normal;
    public bool IsClipping;
    /// <summary>
    /// Papers only.
    /// </summary>
    public bool IsTransparentLocked;
    /// <summary>
    /// Folders only.
    /// </summary>
    public bool FolderIsOpen = true;

    /// <summary>
    /// Papers only: where the pixels sit on the canvas.
    /// </summary>
    public Point Location;
    /// <summary>
    /// Papers only: size of the pixel block.
    /// </summary>
    public Size PixelsSize;
    /// <summary>
    /// Papers only: palette indices, row by row from the top left, Width × Height bytes with no
    /// row padding. Null for roots and folders.
    /// </summary>
    public byte[]? Pixels;
}
