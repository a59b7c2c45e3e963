/*
 * Declares image file access by path: a support check, loading as a texture or a GUI image, and
 * saving a read-only texture.
 */
namespace SpriteEditor.Infrastructure
{
	internal interface IImageStorage
	{
		bool IsSupported(FilePath filePath);
		GLTexture32 LoadAsTexture(FilePath filePath);
		GuiImage32  LoadAsImage(FilePath filePath);
		void        Save(IReadOnlyGLTexture32 tx, FilePath filePath);
	}
}
