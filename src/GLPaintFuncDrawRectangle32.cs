/*
 * Draws a rectangle frame of a given line width into a 32-bit target. GLVaoRectangleFrame supplies
 * triangle geometry from the rectangle and width, and GLProgramFillByColor32 fills it with one
 * color. The caller's flag chooses between blended drawing and straight replacement.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    internal class GLPaintFuncDrawRectangle32 : GLPaintFunc
    {
        private GLVaoRectangleFrame vao = null;
        private GLProgramFillByColor32 program = null;

        public GLPaintFuncDrawRectangle32()
        {
            vao = new GLVaoRectangleFrame();
            program = new GLProgramFillByColor32();
        }

        /// <summary>
        /// 四角形の枠を描く
        /// </summary>
        /// <param name="target"></param>
        /// <param name="dstRect"></param>
        /// <param name="lineWidth"></param>
        /// <param name="color"></param>
        /// <param name="blendEnabled"></param>
        public void Run(GLPaintTargetInfo target, Rectangle dstRect, int lineWidth, BrabeniaColor color, bool blendEnabled)
        {
            // Targets of any other format return silently, with no exception and no drawing.
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) return;

            // The frame geometry is rebuilt on every call, so one instance can draw frames of any
            // size and width.
            vao.SetData(target, dstRect, lineWidth);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);

            // blendEnabledがtrueの場合は、描画先のAlpha値を考慮したうえで重ねて描く。
            if (blendEnabled)
            {
                GL.Enable(EnableCap.Blend);
                GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            }
            else
            {
                // false ならアルファを考慮せず、描画先のピクセルを完全に置き換える。
                GL.Disable(EnableCap.Blend);
            }
            program.SetColor(color);
            GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }
    }
}
