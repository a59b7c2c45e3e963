/*
 * Holds the per-draw alpha and horizontal and vertical flip flags for texture drawing; any value a
 * constructor does not receive defaults to alpha 1 with no flip.
 */
namespace SpriteEditor
{
    /// <summary>
    /// テクスチャ描画時のアルファ値と反転指定
    /// </summary>
    internal struct GLDrawTextureOption
    {
        /// <summary>
        /// αを1(完全表示)→ 0(透明)
        /// </summary>
        public readonly float Alpha;
        public readonly bool FlipH;
        public readonly bool FlipV;

        public GLDrawTextureOption(float alpha = 1, bool flipH = false, bool flipV = false)
        {
            Alpha = alpha;
            FlipH = flipH;
            FlipV = flipV;
        }

        public GLDrawTextureOption(bool flipH, bool flipV)
        {
            Alpha = 1;
            FlipH = flipH;
            FlipV = flipV;
        }

        /// <summary>
        /// Explicit parameterless constructor, so `new GLDrawTextureOption()` yields Alpha 1;
        /// `default(GLDrawTextureOption)` still zero-fills and gives Alpha 0.
        /// </summary>
        public GLDrawTextureOption()
        {
            Alpha = 1;
            FlipH = false;
            FlipV = false;
        }
    }
}
