/*
 * Draws a rectangle frame with a float line width into an 8-bit target, using a frame VAO and a
 * flat-color program with source-over blending.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    internal class GLPaintFuncDrawRectangle8 : GLPaintFunc
    {
        private GLVaoRectangleFrame vao = null;
        private GLProgramFillByColor8 program = null;

        public GLPaintFuncDrawRectangle8()
        {
            vao = new GLVaoRectangleFrame();
            program = new GLProgramFillByColor8();
        }
        public void Run(GLPaintTargetInfo target, Rectangle dstRect, float lineWidth, byte color)
        {
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8) return; // ignore
            // The frame geometry is rebuilt from dstRect and lineWidth on every call.
            vao.SetData(target, dstRect, lineWidth);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);
            GL.Enable(EnableCap.Blend);
            // Unlike GLPaintFuncDrawRectangle32, blending here is always on, not chosen by the
            // caller.
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            program.SetColor(color);
            GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }
    }
}
