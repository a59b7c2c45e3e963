namespace SpriteEditor;

/// <summary>
/// What a root needs to rebuild its picture: the palette, and the marquee mask that cuts out the
/// floating pixels of attached papers (null when the marquee is off).
/// </summary>
internal record CanvasLayerRefreshArgs(IReadOnlyGLTexturePalette Palette, IReadOnlyGLTexture8? MarqueeMask, Point MarqueeLocation, bool MarqueeTransparentMode = false);
