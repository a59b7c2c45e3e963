/*
 * Draws one line segment between two points into an 8-bit target with a single color. It binds a
 * line VAO and a flat-color program, then issues a Lines draw.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    internal class GLPaintFuncDrawLine8 : GLPaintFunc
    {
        private GLVaoLine vao;
        private GLProgramFillByColor8 program = null;


        public GLPaintFuncDrawLine8()
        {
            vao = new GLVaoLine();
            program = new GLProgramFillByColor8();
        }


        public void Run(GLPaintTargetInfo target, PointF pt1, PointF pt2, byte color)
        {
            // Non-8-bit targets throw SqException instead of being skipped.
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8) throw new SqException(0x143ab);

            vao.SetData(target, pt1, pt2);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);
            // With blending off, the color value overwrites target pixels outright.
            GL.Disable(EnableCap.Blend);
            program.SetColor(color);
            GL.DrawElements(BeginMode.Lines, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }
    }
}
