/*
 * Fills dstRect on a 32-bit target with one color. Depending on blendEnabled, the color is either
 * alpha-blended over existing pixels or written as a straight replacement.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{

    internal class GLPaintFuncFillRectangle32 : GLPaintFunc
    {
        private GLVaoRectangle vao = null;
        private GLProgramFillByColor32 program = null;

        public GLPaintFuncFillRectangle32()
        {
            vao = new GLVaoRectangle();
            program = new GLProgramFillByColor32();
        }


        /// <summary>
        /// 塗りつぶす。
        /// </summary>
        /// <param name="target"></param>
        /// <param name="dstRect"></param>
        /// <param name="color"></param>
        public void Run(GLPaintTargetInfo target, Rectangle dstRect, BrabeniaColor color, bool blendEnabled)
        {
            // Targets of other formats are skipped without error.
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) return;

            // The rectangle VAO is refilled on every call, so one instance serves any rectangle.
            vao.SetData(target, dstRect);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);

            // blendを有効化すると、現在塗られているAlpha値を考慮して、色を重ねて描く。
            // blendをはずすと、現在のAlpha値は関係なく、色で塗りつぶす。
            if (blendEnabled)
            {
                GL.Enable(EnableCap.Blend);
                GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            }
            else
            {
                // With blending off, a color whose alpha is 0 clears pixels to fully transparent;
                // blended, the same color would leave the target unchanged.
                GL.Disable(EnableCap.Blend);
            }
            program.SetColor(color);
            GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }
    }
}
