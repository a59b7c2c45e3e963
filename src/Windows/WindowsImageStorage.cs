/*
 * Loads png, jpg, jpeg and bmp files as GL textures or GUI images, and saves textures as image
 * files whose format is taken from the path.
 */
using SpriteEditor.Infrastructure;
using System.Linq;

namespace SpriteEditor.Windows
{
    // 画像読み書き
    class WindowsImageStorage : IImageStorage
    {
        public bool IsSupported(FilePath filePath)
        {
            var imageExtension = new string[] { "png", "jpg", "jpeg", "bmp" };

            // The extension is lowercased first, so "PNG" and "Jpg" are accepted too.
            return imageExtension.Contains(filePath.Extension.ToLower());
        }

        public GLTexture32 LoadAsTexture(FilePath filePath)
        {
            // The bitmap is disposed when the method returns, so the texture must not depend on it
            // after construction.
            using var bitmap = new System.Drawing.Bitmap(filePath.FullPath);
            var result = new GLTexture32(bitmap);

            return result;
        }

        public GuiImage32 LoadAsImage(FilePath filePath)
        {
            return new GuiImage32(filePath.FullPath);
        }

        public void Save(IReadOnlyGLTexture32 tx, FilePath filePath) 
        {
            // テクスチャからGuiImage32を作ります
            using var image = new GuiImage32(tx);

            // フォーマットはfilePathから自動で判別される
            image.Save(filePath.FullPath, ImageFormat.None);
        }
    }
}
