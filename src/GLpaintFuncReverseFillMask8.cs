/*
 * Paints a byte color into an 8-bit target as the inverse of an 8-bit mask. A tiling VAO built
 * from viewport and distRect covers the area. GLProgramReverseFillMask8 receives the color and
 * mask together, and source-over blending lets its alpha decide coverage.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    internal class GLPaintFuncReverseFillMask8 : GLPaintFunc
    {
        private GLVaoTextureTile vao = null;
        private GLProgramReverseFillMask8 program = null;

        public GLPaintFuncReverseFillMask8()
        {
            vao = new GLVaoTextureTile();
            program = new GLProgramReverseFillMask8();
        }

        /// <summary>
        /// maskで無い箇所を塗りつぶす。
        /// </summary>
        /// <param name="target">塗りつぶす対象</param>
        /// <param name="mask">塗りつぶさない部分のマスク</param>
        /// <param name="viewport">タイリングのためのViewPort</param>
        /// <param name="distRect">画面上に描画する領域</param>
        /// <param name="color">塗りつぶす色</param>
        public void Run(GLPaintTargetInfo target, IReadOnlyGLTexture8 mask, Rectangle viewport, Rectangle distRect, byte color)
        {
            // A non-8-bit target throws SqException rather than returning.
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8) throw new SqException(0x14023);

            // The layout depends only on viewport and distRect; neither the mask size nor a source
            // rectangle is passed, and flips are off.
            vao.SetData(target, viewport, distRect, flipH: false, flipV: false);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            // The color here is a single byte, where the 32-bit variant takes a BrabeniaColor.
            program.SetData(color, mask);

            GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }
    }
}
