namespace SpriteEditor;

/// <summary>
/// A paper's base pixels and the canvas point their top-left is drawn at.
/// </summary>
internal readonly record struct LayerBaseImageArgs(IReadOnlyGLTexture8 Texture, Point Location);
