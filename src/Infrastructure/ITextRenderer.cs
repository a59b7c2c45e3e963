/*
 * Declares rendering a string in a given color into a texture.
 */
namespace SpriteEditor.Infrastructure
{
	internal interface ITextRenderer
	{
		GLTexture32 RenderUiText(string text, NztkColor color);
	}
}
