/*
 * Wraps an OpenGL 2D texture whose texels hold two 16-bit integer channels, built blank at a given
 * size and registered with GLPaint until disposed. Construction generates a name, allocates
 * storage, then applies the sampling options to the still-bound texture before registering. Reads
 * either make this texture the GLPaint target between SaveTarget and RestoreTarget with the
 * "_gltx32rg16i" key, or fetch the whole image with GetTexImage.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    /// <summary>
    /// R, G に対してそれぞれ16bit整数の色を扱う。
    /// </summary>
    internal class GLTexture32Rg16i : IDisposable, IReadOnlyGLTexture32Rg16i
    {
        private int id;
        private int width, height;
        private bool isDisposed;

        /// <summary>
        /// テクスチャのID
        /// </summary>
        public int Id => id;

        /// <summary>
        /// テクスチャのサイズ
        /// </summary>
        public Size Size => new Size(width, height);

        /// <summary>
        /// テクスチャの幅
        /// </summary>
        public int Width => width;

        /// <summary>
        /// テクスチャの高さ
        /// </summary>
        public int Height => height;

        public bool IsDisposed => isDisposed;

        public GLTexture32Rg16i(Size size)
        {
            init();
            initPlanePixels(size);
            initParameter(new GLTextureOption());
            GLPaint.ActivateTexture(this);
        }

        public GLTexture32Rg16i(Size size, GLTextureOption setting)
        {
            init();
            initPlanePixels(size);
            initParameter(setting);
            GLPaint.ActivateTexture(this); // 未破棄のテクスチャを管理クラスに登録
        }

        private void init()
        {
            id = GL.GenTexture();
        }

        /// <summary>
        /// Storage comes from IntPtr.Zero with no fill step, so texel contents are not set here;
        /// the data side is declared as RgInteger unsigned shorts to match the Rg16i internal
        /// format.
        /// </summary>
        private void initPlanePixels(Size size)
        {
            width = size.Width;
            height = size.Height;

            GL.BindTexture(TextureTarget.Texture2D, id);
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rg16i,
                width, height, 0, PixelFormat.RgInteger, PixelType.UnsignedShort, IntPtr.Zero); // <- 左上原点
        }

        private void initParameter(GLTextureOption setting)
        {
            GL.TexParameter(TextureTarget.Texture2D,
                TextureParameterName.TextureMinFilter, (int)setting.MinFilter);
            GL.TexParameter(TextureTarget.Texture2D,
                TextureParameterName.TextureMagFilter, (int)setting.MagFilter);
            GL.TexParameter(TextureTarget.Texture2D,
                TextureParameterName.TextureWrapS, (int)setting.WrapS);
            GL.TexParameter(TextureTarget.Texture2D,
                TextureParameterName.TextureWrapT, (int)setting.WrapT);


            if (setting.BorderColor != null)
            {
                GL.TexParameter(TextureTarget.Texture2D,
                    TextureParameterName.TextureBorderColor, setting.BorderColor);
            }
        }

        public void Dispose()
        {
            // A second call returns early, so the id is deleted and unregistered only once.
            if (isDisposed) return;
            GL.DeleteTexture(id);
            this.isDisposed = true;
            GLPaint.DeactivateTexture(this.id); // 管理クラスに渡してテクスチャを破棄
        }

        /// <summary>
        /// Reads one texel through SetTarget32Rg16i and ReadPixels as RgInteger, returning the
        /// first channel as R and the second as G.
        /// </summary>
        public (ushort R, ushort G) GetPixel(int x, int y)
        {
            // 現在のフレームバッファの保存
            GLPaint.SaveTarget("_gltx32rg16i");
            GLPaint.SetTarget32Rg16i(this);

            var pixels = new ushort[2];
            GL.ReadPixels<ushort>(x, y, 1, 1, PixelFormat.RgInteger, PixelType.UnsignedShort, pixels);

            GLPaint.RestoreTarget("_gltx32rg16i");

            return (pixels[0], pixels[1]);
        }

        /// <summary>
        /// Returns the channels interleaved as R,G per texel, row by row, so a 3x2 texture gives 12
        /// values and texel (x,y) starts at index (x + y*3)*2. Each row is width*4 bytes, a
        /// multiple of four, so no row padding arises.
        /// </summary>
        public ushort[] ToUnsignedShortArray()
        {
            var tmp = new ushort[width * height * 2];
            GL.BindTexture(TextureTarget.Texture2D, id);
            GL.GetTexImage(TextureTarget.Texture2D, 0, PixelFormat.RgInteger, PixelType.UnsignedShort, tmp);
            return tmp;
        }

        /// <summary>
        /// Reads the 16x16 block at the origin and prints each texel as R then G in four hex digits
        /// each, with hyphens between texels of a row and nothing between rows.
        /// </summary>
        public override string ToString()
        {
            int t_width = 16;
            int t_height = 16;

            GLPaint.SaveTarget("_gltx32rg16i");
            GLPaint.SetTarget32Rg16i(this);

            var pixels = new ushort[t_width * t_height * 2];
            GL.ReadPixels<ushort>(0, 0, t_width, t_height, PixelFormat.RgInteger, PixelType.UnsignedShort, pixels);
            
            GLPaint.RestoreTarget("_gltx32rg16i");

            string info = "";
            for (int j = 0; j < t_height; j++)
            {
                for (int i = 0; i < t_width; i++)
                {
                    int p = (i + j * t_width) * 2;
                    info += $"{pixels[p + 0]:X4}";
                    info += $"{pixels[p + 1]:X4}";
                    if (i < t_width - 1) info += "-";
                }
            }

            return info;
        }
    }
}
