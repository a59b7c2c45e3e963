/*
 * Fills an 8-bit target with one color where an 8-bit mask permits. It maps srcRect of the mask
 * onto distRect of the target and blends source-over.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    internal class GLPaintFuncFillMask8 : GLPaintFunc
    {
        private GLVaoTextureTrim vao = null;
        private GLProgramFillMask8 program = null;

        public GLPaintFuncFillMask8()
        {
            vao = new GLVaoTextureTrim();
            program = new GLProgramFillMask8();
        }

        /// <summary>
        /// maskで、色color でmask出来る部分だけを塗りつぶす
        /// </summary>
        /// <param name="target"> 描画先</param>
        /// <param name="mask">マスク画像</param>
        /// <param name="distRect">maskをどこに描くか？</param>
        /// <param name="srcRect">mask上の、どの位置からどれだけのマスク画像を描くか？</param>
        /// <param name="color">塗りつぶす色</param>
        public void Run(GLPaintTargetInfo target, IReadOnlyGLTexture8 mask, Rectangle distRect, Rectangle srcRect, byte color)
        {
            // A non-8-bit target throws SqException.
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8) throw new SqException(0x153a5);

            // srcRect is in mask pixels and is passed with mask.Size; for a 64×64 mask, srcRect
            // (0,0,32,32) selects its top-left quarter.
            vao.SetData(target, distRect, mask.Size, srcRect, flipH: false, flipV: false);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);
            GL.Enable(EnableCap.Blend);
            // Under source-over blending, the alpha the program outputs per pixel decides how much
            // of color replaces the existing value.
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            program.SetColor(color);
            program.SetMaskTexture(mask);

            GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }
    }
}
