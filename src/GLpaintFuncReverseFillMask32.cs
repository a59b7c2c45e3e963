/*
 * Paints color into a 32-bit target as the inverse of an 8-bit mask. GLVaoTextureTile positions a
 * quad from viewport and distRect. GLProgramReverseFillMask32 takes the color and mask in one
 * SetData call, and source-over blending lets the program's alpha control coverage.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    internal class GLPaintFuncReverseFillMask32 : GLPaintFunc
    {
        private GLVaoTextureTile vao = null;
        private GLProgramReverseFillMask32 program = null;

        public GLPaintFuncReverseFillMask32()
        {
            vao = new GLVaoTextureTile();
            program = new GLProgramReverseFillMask32();
        }

        /// <summary>
        /// maskで無い箇所を塗りつぶす。
        /// </summary>
        /// <param name="target">塗りつぶす対象</param>
        /// <param name="mask">塗りつぶさない部分のマスク</param>
        /// <param name="viewport">タイリングのためのViewPort</param>
        /// <param name="distRect">画面上に描画する領域</param>
        /// <param name="color">塗りつぶす色</param>
        public void Run(GLPaintTargetInfo target, IReadOnlyGLTexture8 mask, Rectangle viewport, Rectangle distRect, BrabeniaColor color)
        {
            // A non-32-bit target throws SqException rather than being skipped.
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) throw new SqException(0x15396);

            // No mask size or source rectangle is given; the layout comes only from viewport and
            // distRect, with flipping fixed off.
            vao.SetData(target, viewport, distRect, flipH: false, flipV: false);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            // Color and mask are set together after UseProgram, in a single call.
            program.SetData(color, mask);

            GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }

    }
}
