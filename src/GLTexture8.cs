/*
 * Wraps an OpenGL 2D texture with one 8-bit red channel, made blank, from a byte array, or as a
 * copy of a region of another such texture, and registered with GLPaint until disposed. Unlike the
 * 32-bit texture, init takes the size up front, so width and height are set before any pixel step.
 * Each constructor then fills the storage, applies the options to the still-bound texture and
 * registers last. Reads go through GLPaint targets with the "_gltx8" key or through GetTexImage,
 * whose rows come back padded to a multiple of four bytes.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    /// <summary>
    /// Rのみが0～255までの整数の範囲である8ビットのテクスチャ
    /// </summary>
    internal class GLTexture8 : IDisposable, IReadOnlyGLTexture8
    {
        private int id;
        private int width, height;
        /// <summary>
        /// The options applied at construction; Clone hands them on to the copy.
        /// </summary>
        private GLTextureOption setting;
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

        public GLTexture8(Size size)
        {
            init(size);
            initPixelsPlane();
            initParameter(new GLTextureOption());
            GLPaint.ActivateTexture(this);
        }

        public GLTexture8(Size size, byte[] pixels)
        {
            init(size);
            initPixels(pixels);
            initParameter(new GLTextureOption());
            GLPaint.ActivateTexture(this); // 未破棄のテクスチャを管理クラスに登録
        }

        public GLTexture8(Size size, GLTextureOption option)
        {
            init(size);
            initPixelsPlane();
            initParameter(option);
            GLPaint.ActivateTexture(this); // 未破棄のテクスチャを管理クラスに登録
        }

        public GLTexture8(Size size, byte[] pixels, GLTextureOption option)
        {
            init(size);
            initPixels(pixels);
            initParameter(option);
            GLPaint.ActivateTexture(this); // 未破棄のテクスチャを管理クラスに登録
        }

        public GLTexture8(IReadOnlyGLTexture8 origin, Rectangle rect, GLTextureOption option)
        {
            init(rect.Size);
            initPixelsTexture8(origin, rect);
            initParameter(option);
            GLPaint.ActivateTexture(this); // 未破棄のテクスチャを管理クラスに登録
        }

        private void init(Size size)
        {
            id = GL.GenTexture();
            this.width = size.Width;
            this.height = size.Height;
        }

        /// <summary>
        /// Uploads the caller's bytes as the red channel, at the width and height that init has
        /// already set.
        /// </summary>
        private void initPixels(byte[] pixels)
        {
            GL.BindTexture(TextureTarget.Texture2D, id);
            GL.TexImage2D<byte>(TextureTarget.Texture2D, 0, PixelInternalFormat.R8, width, height, 0, PixelFormat.Red, PixelType.UnsignedByte, pixels);
        }

        /// <summary>
        /// Allocates R8 storage without data, then draws a zero-valued rectangle over the full size
        /// with this texture as the render target, so every texel starts at 0.
        /// </summary>
        private void initPixelsPlane()
        {
            GLPaint.SaveTarget("_gltx8");

            GL.BindTexture(TextureTarget.Texture2D, id);

            GL.TexImage2D(
                TextureTarget.Texture2D,
                0,
                PixelInternalFormat.R8,
                width, height,
                0,
                PixelFormat.Red,
                PixelType.UnsignedByte,
                IntPtr.Zero); // <- 左上原点

            GLPaint.SetTarget8(this);

            GLPaint.FillRect8(0, 0, width, height, 0);

            GLPaint.RestoreTarget("_gltx8");
        }

        /// <summary>
        /// The same GPU-side region copy as the 32-bit texture: origin becomes colour attachment 0
        /// of the shared framebuffer, and CopyTexImage2D reads rect from it into R8 storage.
        /// Example: rect (2,3,4,4) yields a 4x4 texture whose (0,0) is origin's (2,3).
        /// </summary>
        private void initPixelsTexture8(IReadOnlyGLTexture8 origin, Rectangle rect)
        {
            // 現在のフレームバッファの保存
            GLPaint.SaveTarget("_gltx8");

            GL.BindFramebuffer(FramebufferTarget.Framebuffer, GLPaint.Context.FrameBuffer);

            GL.FramebufferTexture2D(FramebufferTarget.Framebuffer,
                FramebufferAttachment.ColorAttachment0,
                TextureTarget.Texture2D,
                origin.Id,
                0);

            GL.DrawBuffer(DrawBufferMode.ColorAttachment0);

            GL.ActiveTexture(TextureUnit.Texture0);
            GL.BindTexture(TextureTarget.Texture2D, id);
            GL.CopyTexImage2D(
                TextureTarget.Texture2D,
                0,
                PixelInternalFormat.R8,
                rect.X, rect.Y,
                rect.Width, rect.Height,
                0);

            GLPaint.RestoreTarget("_gltx8");
        }

        /// <summary>
        /// Binds nothing itself and relies on the texture left bound by the preceding pixel step.
        /// </summary>
        private void initParameter(GLTextureOption setting)
        {
            this.setting = setting;

            // 拡大・縮小フィルタの指定
            GL.TexParameter(TextureTarget.Texture2D,
                TextureParameterName.TextureMinFilter, (int)setting.MinFilter);
            GL.TexParameter(TextureTarget.Texture2D,
                TextureParameterName.TextureMagFilter, (int)setting.MagFilter);

            // ラップモードの指定s
            GL.TexParameter(TextureTarget.Texture2D,
                TextureParameterName.TextureWrapS, (int)setting.WrapS);
            GL.TexParameter(TextureTarget.Texture2D,
                TextureParameterName.TextureWrapT, (int)setting.WrapT);

            // ボーダーカラー
            if (setting.BorderColor != null)
            {
                GL.TexParameter(TextureTarget.Texture2D,
                    TextureParameterName.TextureBorderColor, setting.BorderColor);
            }
        }

        public void Dispose()
        {
            if (this.IsDisposed) return;

            // リソース破棄等の処理

            GL.DeleteTexture(id);

            this.isDisposed = true;

            GLPaint.DeactivateTexture(this.id); // 管理クラスに渡してテクスチャを破棄
        }

        public GLTexture8 Clone()
        {
            return this.Clone(new Rectangle(0, 0, this.width, this.height));
        }

        public GLTexture8 Clone(Rectangle rect)
        {
            // A 10x10 texture accepts (0,0,10,10) but rejects (5,5,6,6), since that rectangle's
            // right edge is 11.
            if (!new Rectangle(Point.Empty, this.Size).Contains(rect))
                throw new SqException(80149);

            return new GLTexture8(this, rect, this.setting);
        }


        public void SetPixel(Point pt, byte color)
        {
            SetPixel(pt.X, pt.Y, color);
        }

        /// <summary>
        /// Binds id on the active unit and uploads one byte as the red channel, leaving that
        /// binding in place.
        /// </summary>
        public void SetPixel(int x, int y, byte color)
        {
            GL.BindTexture(TextureTarget.Texture2D, id);
            GL.TexSubImage2D(TextureTarget.Texture2D, 0,
                x, y, 1, 1, PixelFormat.Red, PixelType.UnsignedByte, new byte[] { color });
        }

        public byte GetPixel(Point pt)
        {
            return GetPixel(pt.X, pt.Y);
        }

        /// <summary>
        /// Reads the red channel of one texel with this texture as the GLPaint render target,
        /// restoring the previous target afterwards.
        /// </summary>
        public byte GetPixel(int x, int y)
        {
            // 現在のフレームバッファの保存
            GLPaint.SaveTarget("_gltx8");
            GLPaint.SetTarget8(this);

            var pixels = new byte[1];
            GL.ReadPixels<byte>(x, y, 1, 1, PixelFormat.Red, PixelType.UnsignedByte, pixels);

            GLPaint.RestoreTarget("_gltx8");

            return pixels[0];
        }

        public byte[] ToByteArray(bool paddingCut = false)
        {
            // https://stackoverflow.com/questions/13830184/fast-pixel-reading-from-opengl-texture
            // OpenGlの内部処理で4の倍数に強制的にタスクされるため、あらかじめ作っておく必要がある。
            // pixels配列のアクセスは、横方向4の倍数で計算。左上から右下にアクセス。
            // パディングを削除することはできるが、非推奨。
            // パディングの幅 = 4 - (テクスチャの横幅 % 4)  

            int padding = (4 - width % 4) % 4;
            // With width 5 the padding is (4-1)%4 = 3, so each row spans 8 bytes; with width 8 the
            // outer modulo turns 4 into 0, so there is no padding.
            int arrayWidth = width + padding;

            var pixels = new byte[arrayWidth * height];
            GL.BindTexture(TextureTarget.Texture2D, id);
            GL.GetTexImage(TextureTarget.Texture2D, 0, PixelFormat.Red, PixelType.UnsignedByte, pixels);

            // Padding is stripped only on request and only when there is some: a 5x2 texture reads
            // into 16 bytes, and the loop copies 5 bytes from offsets 0 and 8 into a 10-byte
            // array.
            if (paddingCut && padding != 0)
            {
                byte[] paddingPixels = new byte[width * height];
                for (int y = 0; y < height; y++)
                {
                    Array.Copy(pixels, y * arrayWidth, paddingPixels, y * width, width);
                }

                return paddingPixels;
            }

            return pixels;
        }

        public void ErrorCheck()
        {
            GL.BindTexture(TextureTarget.Texture2D, id);

            int boundTextureId;
            GL.GetInteger(GetPName.TextureBinding2D, out boundTextureId);
            if (boundTextureId != id) return;

            ErrorCode err;
            err = GL.GetError();
        }


        /// <summary>
        /// Uses the padded array from ToByteArray, so texel (i,j) sits at i + j*arrayWidth; with
        /// width 5, texel (0,1) is byte 8. Each texel prints as two hex digits, with hyphens
        /// between texels of a row and nothing between rows.
        /// </summary>
        public override string ToString()
        {
            int padding = (4 - width % 4) % 4;
            int arrayWidth = width + padding;

            var pixels = ToByteArray();
            string info = "";
            for (int j = 0; j < height; j++)
            {
                for (int i = 0; i < width; i++)
                {
                    int p = i + j * arrayWidth;
                    info += $"{pixels[p + 0]:X2}";
                    if (i < width - 1) info += "-";
                }
            }
            return info;
        }
    }
}
