/*
 * Loads an image either as a texture paired with a load status or as a GUI image, and saves a
 * read-only texture, returning a save status.
 */
using System.Drawing.Imaging;

namespace SpriteEditor
{
    internal interface IImageIoService
    {
        LoadImageAsTextureResult LoadImageAsTexture(string filePath);
        GuiImage32 LoadImageAsGuiImage(string filePath);
        ImageFileSaveStatus Save(string filePath, IReadOnlyGLTexture32 tx);
    }
}
