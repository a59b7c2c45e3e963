/*
 * Holds the sampling settings that the texture classes store and apply through TexParameter: min
 * and mag filters, S and T wrap modes, and an optional border colour. Constructors that take no
 * filters use Nearest for both, and those that take no wrap modes use ClampToEdge. A null border
 * colour makes the textures skip setting it.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    internal struct GLTextureOption
    {
        #region フィールド
        // 拡大・縮小フィルター
        private TextureMinFilter minFilter;
        private TextureMagFilter magFilter;

        // ラップモード
        private TextureWrapMode wrapS, wrapT;

        // ボーダー色
        private float[] borderColor;
        #endregion


        #region プロパティ
        /// <summary>
        /// テクスチャの拡大・縮小時のフィルタ方法
        /// </summary>
        public TextureMinFilter MinFilter => minFilter;

        /// <summary>
        /// テクスチャの拡大・縮小時のフィルタ方法
        /// </summary>
        public TextureMagFilter MagFilter => magFilter;

        /// <summary>
        /// テクスチャ外の領域参照時にのS軸方向ラップ方法
        /// </summary>
        public TextureWrapMode WrapS => wrapS;

        /// <summary>
        /// テクスチャ外の領域参照時のT軸方法のラップ方法
        /// </summary>
        public TextureWrapMode WrapT => wrapT;

        /// <summary>
        /// ボーダー色
        /// </summary>
        public float[] BorderColor => borderColor;
        #endregion


        #region コンストラクタ

        /// <summary>
        /// ・拡大：最近傍フィルタ
        /// </summary>
        public GLTextureOption()
        {
            // C# runs this parameterless constructor only for new GLTextureOption();
            // default(GLTextureOption) and array elements skip it, leaving the enum fields at 0
            // and borderColor null.
            this.minFilter = TextureMinFilter.Nearest;
            this.magFilter = TextureMagFilter.Nearest;
            this.wrapS = TextureWrapMode.ClampToEdge;
            this.wrapT = TextureWrapMode.ClampToEdge;
            // A four-element array rather than null, so textures built with this option do set a
            // border colour.
            this.borderColor = new float[4];
        }

        /// <summary>
        /// ・拡大：最近傍フィルタ ・ボーダー色なし
        /// </summary>
        public GLTextureOption(TextureWrapMode wrapS, TextureWrapMode wrapT)
        {
            // Null here, so initParameter and SetOption skip the border colour entirely.
            this.borderColor = null;

            this.minFilter = TextureMinFilter.Nearest;
            this.magFilter = TextureMagFilter.Nearest;
            this.wrapS = wrapS;
            this.wrapT = wrapT;
        }

        /// <summary>
        /// ・拡大：最近傍フィルタ
        /// </summary>
        public GLTextureOption(TextureWrapMode wrapS, TextureWrapMode wrapT, float[] borderColor)
        {
            this.minFilter = TextureMinFilter.Nearest;
            this.magFilter = TextureMagFilter.Nearest;
            this.wrapS = wrapS;
            this.wrapT = wrapT;
            // The array is stored as given, not copied, so a later change to the caller's array,
            // or to BorderColor's elements, reaches every option value that holds it.
            this.borderColor = borderColor;
        }

        /// <summary>
        /// ・ボーダー色なし
        /// </summary>
        public GLTextureOption(TextureMinFilter minFilter, TextureMagFilter magFilter)
        {
            this.minFilter = minFilter;
            this.magFilter = magFilter;
            this.wrapS = TextureWrapMode.ClampToEdge;
            this.wrapT = TextureWrapMode.ClampToEdge;
            this.borderColor = new float[4];
        }

        /// <summary>
        /// 完全指定
        /// </summary>
        public GLTextureOption(TextureMinFilter minFilter, TextureMagFilter magFilter,
            TextureWrapMode wrapS, TextureWrapMode wrapT, float[] borderColor = null)
        {
            this.minFilter = minFilter;
            this.magFilter = magFilter;
            this.wrapS = wrapS;
            this.wrapT = wrapT;
            this.borderColor = borderColor;
        }
        #endregion


        /// <summary>
        /// The border part reads indexes 0 to 3, so a non-null array needs at least four elements,
        /// while null prints as "null". Default options give "MinFilter:Nearest, MagFilter:Nearest,
        /// WrapS:ClampToEdge, WrapT:ClampToEdge, BorderColor:[0,0,0,0]".
        /// </summary>
        public override string ToString()
        {
            string text = "MinFilter:" + minFilter.ToString() +
                ", MagFilter:" + magFilter.ToString() +
                ", WrapS:" + wrapS.ToString() +
                ", WrapT:" + wrapT.ToString() +
                ", BorderColor:" + (borderColor != null ?
                    "[" + borderColor[0].ToString() + "," +
                    borderColor[1].ToString() + "," +
                    borderColor[2].ToString() + "," +
                    borderColor[3].ToString() + "]" : "null");
            return text;
        }
    }
}
