/*
 * Draws a connected polyline through the given points into an 8-bit target in one flat color,
 * using a line-strip VAO drawn in GL's LineStrip mode.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    internal class GLPaintFuncDrawLineStrip8 : GLPaintFunc
    {
        private GLVaoLineStrip vao;
        private GLProgramFillByColor8 program = null;

        public GLPaintFuncDrawLineStrip8()
        {
            vao = new GLVaoLineStrip();
            program = new GLProgramFillByColor8();
        }


        public void Run(GLPaintTargetInfo target, PointF[] points, int color)
        {
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8) throw new SqException(0x14019);

            // The VAO's location argument is PointF.Empty, i.e. (0,0).
            vao.SetData(target, points, PointF.Empty);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);
            GL.Disable(EnableCap.Blend);
            // color arrives as an int but is cast to byte unchecked, so only its low 8 bits reach
            // the program; 300 becomes 44.
            program.SetColor((byte)color);
            GL.DrawElements(BeginMode.LineStrip, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }
    }
}
