/*
 * Paints an outline color into an 8-bit target from an 8-bit mask using GLProgramFillMaskOutline8.
 * The outline shape comes from that program; this code maps srcRect of the mask onto dstRect and
 * sets up blending.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    internal class GLPaintFuncFillMaskOutline8 : GLPaintFunc
    {
        private GLVaoTextureTrim vao = null;
        private GLProgramFillMaskOutline8 program = null;

        public GLPaintFuncFillMaskOutline8()
        {
            vao = new GLVaoTextureTrim();
            program = new GLProgramFillMaskOutline8();
        }

        /// <summary>
        /// Mask内側に適用されるアウトラインを書く。
        /// </summary>
        /// <param name="target">描画先</param>
        /// <param name="mask">マスク（黒か白のグレイスケール）</param>
        /// <param name="dstRect">対象上の座標</param>
        /// <param name="srcRect">マスク上の座標</param>
        /// <param name="color">色(0, 255)</param>
        public void Run(GLPaintTargetInfo target, IReadOnlyGLTexture8 mask, Rectangle dstRect, Rectangle srcRect, byte color)
        {
            // A non-8-bit target throws SqException.
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8) throw new SqException(0x140de);

            // Both flip flags are fixed false, so the mask is never mirrored here; mask.Size
            // accompanies srcRect, which is in mask pixels.
            vao.SetData(target, dstRect, mask.Size, srcRect, flipH: false, flipV: false);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);
            GL.Enable(EnableCap.Blend);
            // With source-over blending, pixels the program leaves at zero alpha keep the target's
            // existing value.
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            program.SetColor(color);
            program.SetMaskTexture(mask);

            GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }
    }
}
