/*
 * Draws an ellipse into an 8-bit paint target. A rectangle quad covers distRect, and
 * GLProgramDrawEllipseByColor8 shades it, receiving the color and the rectangle size.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    internal class GLPaintFuncDrawEllipse8 : GLPaintFunc
    {
        private GLVaoRectangle vao = null;
        private GLProgramDrawEllipseByColor8 program = null;

        public GLPaintFuncDrawEllipse8()
        {
            vao = new GLVaoRectangle();
            program = new GLProgramDrawEllipseByColor8();
        }

        public void Run(GLPaintTargetInfo target, Rectangle distRect, byte color)
        {
            // Only 8-bit targets are accepted; any other format throws SqException before GL state
            // is touched.
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8) throw new SqException(0x1560b);

            vao.SetData(target, distRect);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);
            GL.Enable(EnableCap.Blend);
            // With source-over blending, any partial alpha the shader emits mixes with the pixels
            // already in the target.
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            program.SetData(color, distRect.Size);

            GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }
    }
}
