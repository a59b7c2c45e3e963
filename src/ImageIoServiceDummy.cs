/*
 * Implements IImageIoService without touching files: loading gives null or a default result, and
 * saving reports ImageFileSaveStatus.None.
 */
namespace SpriteEditor
{
    internal class ImageIoServiceDummy : IImageIoService
    {
        public GuiImage32? LoadImageAsGuiImage(string filePath)
        {
            return null;
        }

        public LoadImageAsTextureResult LoadImageAsTexture(string filePath)
        {
            return new LoadImageAsTextureResult();
        }

        public ImageFileSaveStatus Save(string filePath, IReadOnlyGLTexture32 tx)
        {
            return ImageFileSaveStatus.None;
        }
    }
}
