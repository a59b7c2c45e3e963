/*
 * Draws a line of a given width between two points into an 8-bit target. GLVaoThickLine turns the
 * segment and width into triangles, and a flat-color program fills them with blending disabled.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    /// <summary>
    /// GL.LineWitdh(float)の代わりに、ラインを三角形で描く
    /// </summary>
    internal class GLPaintFuncDrawThickLine8 : GLPaintFunc
    {
        private GLVaoThickLine vao = null;
        private GLProgramFillByColor8 program = null;

        public GLPaintFuncDrawThickLine8()
        {
            vao = new GLVaoThickLine();
            program = new GLProgramFillByColor8();
        }

        public void Run(GLPaintTargetInfo target, PointF pt1, PointF pt2, float width, byte color)
        {
            // Non-8-bit targets are skipped silently rather than throwing.
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8) return;

            vao.SetData(target, pt1, pt2, width);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);
            GL.Disable(EnableCap.Blend);

            program.SetColor(color);
            // The draw uses Triangles mode, so the element buffer from SetData is read in groups
            // of three indices.
            GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }
    }
}
