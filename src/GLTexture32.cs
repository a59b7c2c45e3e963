/*
 * Wraps one OpenGL 2D texture with four 8-bit channels, made blank at a size, from a Bitmap, or as
 * a copy of a region of another texture, and registered with GLPaint until disposed. Every
 * constructor runs the same four steps in order: generate a name, fill the storage, apply the
 * sampling options while the texture is still bound, and only then register. GetPixel and ToString
 * read by making this texture the GLPaint render target between SaveTarget and RestoreTarget with
 * the "_gltx32" key. Writes upload straight into the bound texture. Width and height are fixed at
 * creation and size every readback array.
 */
using OpenTK.Graphics.OpenGL;
using OpenTK;
using System.Drawing.Imaging;
using PixelFormat = OpenTK.Graphics.OpenGL.PixelFormat;

namespace SpriteEditor
{
    /// <summary>
    /// R,G,B,Aがそれぞれ0～255までの整数の範囲である32ビットのテクスチャ
    /// </summary>
    internal class GLTexture32 : IDisposable, IReadOnlyGLTexture32
    {
        /// <summary>
        /// OpenGL texture name from GL.GenTexture; Dispose deletes it and also passes it to
        /// GLPaint.DeactivateTexture.
        /// </summary>
        private int id;
        /// <summary>
        /// Set by the pixel step from the size, bitmap or rectangle; they size every readback array
        /// and the full-texture rectangle that Clone uses.
        /// </summary>
        private int width, height;
        private bool isDisposed;
        private GLTextureOption option;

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

        /// <summary>
        /// テクスチャの拡大縮小オプション
        /// </summary>
        public GLTextureOption Option => option;

        /// <summary>
        /// テクスチャが破棄されているかどうか
        /// </summary>
        public bool IsDisposed => isDisposed;

        /// <summary>
        /// 引数の大きさを持つ単色の四角形のテクスチャ。ピクセルの色は白（255,255,255,255）でわたされる
        /// </summary>
        /// <param name="size">テクスチャサイズ</param>
        public GLTexture32(Size size)
        {
            init();
            initPlanePixels(size);
            initParameter(new GLTextureOption());
            // Registration comes last in every constructor, so a texture whose setup throws is
            // never handed to GLPaint.
            GLPaint.ActivateTexture(this); // 未破棄のテクスチャを管理クラスに登録
        }

        /// <summary>
        ///  引数の大きさを持つ単色の四角形のテクスチャをわたす
        /// </summary>
        /// <param name="size">テクスチャサイズ</param>
        /// <param name="option">テクスチャの拡大縮小オプション</param>
        public GLTexture32(Size size, GLTextureOption option)
        {
            init();
            initPlanePixels(size);
            initParameter(option);
            GLPaint.ActivateTexture(this); // 未破棄のテクスチャを管理クラスに登録
        }

        /// <summary>
        /// 引数のビットマップを描いたテクスチャ
        /// </summary>
        /// <param name="bitmap">ビットマップデータ</param>
        public GLTexture32(Bitmap bitmap)
        {
            init();
            initPixelsByBitmap(bitmap);
            initParameter(new GLTextureOption());
            GLPaint.ActivateTexture(this); // 未破棄のテクスチャを管理クラスに登録
        }

        /// <summary>
        ///  引数のビットマップを描いたテクスチャをわたす
        /// </summary>
        /// <param name="bitmap">ビットマップデータ</param>
        /// <param name="option">テクスチャの拡大縮小オプション</param>
        public GLTexture32(Bitmap bitmap, GLTextureOption option)
        {
            init();
            initPixelsByBitmap(bitmap);
            initParameter(option);
            GLPaint.ActivateTexture(this); // 未破棄のテクスチャを管理クラスに登録
        }

        /// <summary>
        /// Builds a texture from the rect region of origin, in origin's texel coordinates; Clone
        /// checks the rectangle before calling this, but this constructor itself does not.
        /// </summary>
        public GLTexture32(IReadOnlyGLTexture32 origin, Rectangle rect, GLTextureOption option)
        {
            init();
            initPixelsTexture32(origin, rect);
            initParameter(option);
            GLPaint.ActivateTexture(this); // 未破棄のテクスチャを管理クラスに登録
        }

        private void init()
        {
            id = GL.GenTexture();
        }

        /// <summary>
        /// Allocates storage with no source data, then draws a full-size rectangle into it as the
        /// render target so every texel starts defined. Example: a 32x16 size gives a 32x16 RGBA
        /// texture with each texel set to BrabeniaColor.Transparent.
        /// </summary>
        private void initPlanePixels(Size size)
        {
            width = size.Width;
            height = size.Height;

            GLPaint.SaveTarget("_gltx32");

            GL.BindTexture(TextureTarget.Texture2D, id);

            // IntPtr.Zero only reserves the width*height*4 bytes; the content comes from
            // FillRect32 below, which needs this texture made the render target first.
            GL.TexImage2D(
                TextureTarget.Texture2D,
                0,
                PixelInternalFormat.Rgba,
                width, height,
                0,
                PixelFormat.Rgba,
                PixelType.UnsignedByte,
                IntPtr.Zero); // <- 左上原点

            GLPaint.SetTarget32(this);
            GLPaint.FillRect32(0, 0, width, height, BrabeniaColor.Transparent, false);

            GLPaint.RestoreTarget("_gltx32");
        }

        /// <summary>
        /// LockBits as Format32bppArgb gives rows whose bytes lie in memory as B, G, R, A with a
        /// stride of width*4, which is why the upload declares PixelFormat.Bgra while the texture
        /// still stores RGBA.
        /// </summary>
        private void initPixelsByBitmap(Bitmap bitmap)
        {
            width = bitmap.Width;
            height = bitmap.Height;

            GL.ActiveTexture(TextureUnit.Texture0);
            GL.BindTexture(TextureTarget.Texture2D, id);

            var dstBmpData = bitmap.LockBits(new Rectangle(0, 0, width, height),
                ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // TextureにBitmapの情報を、TextureのアドレスからBitmap.Width * Bitmap.Height * 4(RGBAの座標×4)分コピーする
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba,
                dstBmpData.Width, dstBmpData.Height, 0, PixelFormat.Bgra, PixelType.UnsignedByte, dstBmpData.Scan0);

            // Unlocking has to wait until after TexImage2D, which reads from Scan0; the call has
            // copied the bytes by the time it returns.
            bitmap.UnlockBits(dstBmpData);
        }

        /// <summary>
        /// Copies rect out of origin on the GPU: origin becomes colour attachment 0 of the shared
        /// framebuffer, then CopyTexImage2D reads rect from that framebuffer into fresh storage
        /// here. The attachment must come first, since the copy reads whatever the current
        /// framebuffer holds. Example: rect (8,4,16,16) gives a 16x16 texture whose (0,0) is
        /// origin's (8,4).
        /// </summary>
        private void initPixelsTexture32(IReadOnlyGLTexture32 origin, Rectangle rect)
        {
            width = rect.Width;
            height = rect.Height;

            // 現在のフレームバッファの保存
            GLPaint.SaveTarget("_gltx32");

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
                PixelInternalFormat.Rgba,
                rect.X, rect.Y,
                rect.Width, rect.Height,
                0);

            GLPaint.RestoreTarget("_gltx32");
        }

        /// <summary>
        /// No bind of its own: TexParameter changes whatever texture is bound to Texture2D, so this
        /// step depends on the pixel step having just bound id and has to follow it.
        /// </summary>
        private void initParameter(GLTextureOption setting)
        {
            this.option = setting;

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
                // Skipped when BorderColor is null, as with the two-wrap-mode GLTextureOption
                // constructor; the parameterless option supplies a four-element array, so it does
                // set a border colour.
                GL.TexParameter(TextureTarget.Texture2D,
                    TextureParameterName.TextureBorderColor, setting.BorderColor);
            }
        }

        // 未破棄のあるクラスはIDisposableインターフェースを使用してリソース破棄を行う。
        // IDisposableインターフェースにはDisposeの定義がある。
        public void Dispose()
        {
            // A second call returns here, so the name is deleted and deregistered only once.
            if (this.IsDisposed) return;

            // リソース破棄等の処理

            GL.DeleteTexture(id);

            this.isDisposed = true;

            GLPaint.DeactivateTexture(this.id); // 管理クラスに渡してテクスチャを破棄
        }


        /// <summary>
        /// ピクセル情報を複製した新しいテクスチャ
        /// </summary>
        /// <returns></returns>
        public GLTexture32 Clone()
        {
            // Forwards the whole texture as a rectangle from (0,0); that rectangle contains
            // itself, so it always passes the bounds check in Clone(rect).
            return this.Clone(new Rectangle(0, 0, this.width, this.height));
        }

        /// <summary>
        /// 指定領域のの複製を使用した新しいテクスチャ
        /// </summary>
        /// <param name="rect">コピー元の矩形領域</param>
        /// <returns></returns>
        /// <exception cref="SqException"></exception>
        public GLTexture32 Clone(Rectangle rect)
        {
            // Rectangle.Contains is true only when rect lies wholly inside, edges included: for a
            // 64x64 texture (0,0,64,64) passes, but (60,0,8,8) throws because its right edge is
            // 68. The copy keeps this texture's option.
            if (!new Rectangle(Point.Empty, this.Size).Contains(rect)) throw new SqException(88649);
            return new GLTexture32(this, rect, this.option);
        }

        /// <summary>
        /// Writes one texel with TexSubImage2D as R,G,B,A bytes; it binds id on whatever unit is
        /// active and leaves that binding in place afterwards.
        /// </summary>
        public void SetPixel(int x, int y, BrabeniaColor color)
        {
            GL.BindTexture(TextureTarget.Texture2D, id);
            GL.TexSubImage2D<byte>(TextureTarget.Texture2D, 0,
                x, y, 1, 1, PixelFormat.Rgba, PixelType.UnsignedByte, [color.R, color.G, color.B, color.A]);
        }


        public void SetPixels(int x, int y, int width, int height, BrabeniaColor[] colors)
        {
            // The colours must exactly fill the region, row by row from (x,y): a 3x2 region needs
            // 6 colours, and any other count throws before anything is uploaded.
            if (width * height != colors.Length) throw new Exception("setpixels");

            // Interleaves each colour into four bytes, so colour i fills bytes i*4 to i*4+3 in
            // R,G,B,A order; 6 colours give 24 bytes.
            var sendPixels = new byte[colors.Length * 4];
            for (int i = 0; i < colors.Length; i++)
            {
                sendPixels[i * 4] = colors[i].R;
                sendPixels[i * 4 + 1] = colors[i].G;
                sendPixels[i * 4 + 2] = colors[i].B;
                sendPixels[i * 4 + 3] = colors[i].A;
            }

            GL.BindTexture(TextureTarget.Texture2D, id);
            GL.TexSubImage2D<byte>(TextureTarget.Texture2D, 0, x, y, width, height,
                PixelFormat.Rgba, PixelType.UnsignedByte, sendPixels);
        }

        /// <summary>
        /// 対象ピクセルの色を取得する
        /// </summary>
        /// <param name="pt"></param>
        public BrabeniaColor GetPixel(Point pt)
        {
            return GetPixel(pt.X, pt.Y);
        }

        /// <summary>
        /// Reads the texel by making this texture the GLPaint render target and calling ReadPixels,
        /// then puts the previous target back before converting.
        /// </summary>
        public BrabeniaColor GetPixel(int x, int y)
        {
            // 現在のフレームバッファの保存
            GLPaint.SaveTarget("_gltx32");
            GLPaint.SetTarget32(this);

            var pixels = new byte[4];
            GL.ReadPixels<byte>(x, y, 1, 1, PixelFormat.Rgba, PixelType.UnsignedByte, pixels);

            GLPaint.RestoreTarget("_gltx32");

            // ReadPixels yields R,G,B,A while FromARGB takes alpha first, so bytes [10,20,30,255]
            // become FromARGB(255,10,20,30).
            return BrabeniaColor.FromARGB(pixels[3], pixels[0], pixels[1], pixels[2]);
        }

        /// <summary>
        /// テクスチャの情報をセッティングする。
        /// </summary>
        /// <param name="option">拡大・縮小フィルタ及びラップモード等の情報</param>
        public void SetOption(GLTextureOption option)
        {
            this.option = option;

            GLPaint.SaveTarget("_gltx32");

            // Unlike initParameter, this binds id on unit 0 itself, since another texture may be
            // bound by the time options are changed after construction.
            GL.ActiveTexture(TextureUnit.Texture0);
            GL.BindTexture(TextureTarget.Texture2D, id);

            // 拡大・縮小フィルタの指定
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter,
                (int)this.option.MinFilter);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter,
                (int)this.option.MagFilter);

            // ラップモードの指定s
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS,
                (int)this.option.WrapS);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT,
                (int)this.option.WrapT);

            // ボーダーカラー
            if (option.BorderColor != null)
            {
                GL.TexParameter(TextureTarget.Texture2D,
                    TextureParameterName.TextureBorderColor, this.option.BorderColor);
            }

            GLPaint.RestoreTarget("_gltx32");
        }

        /// <summary>
        /// テクスチャのピクセル情報をUnsignedIntの配列で返す
        /// </summary>
        /// <returns>ピクセル情報のUnsignedIntの配列</returns>
        public uint[] ToUnsignedIntArray()
        {
            // One uint per texel; with Rgba and UnsignedInt8888Reversed, R lands in the lowest
            // byte and A in the highest, so opaque red reads back as 0xFF0000FF.
            uint[] tmp = new uint[width * height];
            GL.BindTexture(TextureTarget.Texture2D, id);
            GL.GetTexImage(TextureTarget.Texture2D, 0, PixelFormat.Rgba, PixelType.UnsignedInt8888Reversed, tmp);
            return tmp;
        }

        /// <summary>
        /// Dumps every texel as eight hex digits in R,G,B,A order, with a hyphen between texels of
        /// a row and nothing between rows; a 2x1 texture of opaque red then all-zero gives
        /// FF0000FF-00000000.
        /// </summary>
        public override string ToString()
        {
            GLPaint.SaveTarget("_gltx32");
            GLPaint.SetTarget32(this);

            var pixels = new byte[width * height * 4];
            GL.ReadPixels<byte>(0, 0, width, height, PixelFormat.Rgba, PixelType.UnsignedByte, pixels);

            GLPaint.RestoreTarget("_gltx32");

            string info = "";
            for (int j = 0; j < height; j++)
            {
                for (int i = 0; i < width; i++)
                {
                    int p = (i + j * width) * 4;
                    info += $"{pixels[p + 0]:X2}";
                    info += $"{pixels[p + 1]:X2}";
                    info += $"{pixels[p + 2]:X2}";
                    info += $"{pixels[p + 3]:X2}";
                    if (i < width - 1) info += "-";
                }
            }
            return info;
        }
    }
}
