/*
 * Fills an ellipse inside distRect on an 8-bit target. A rectangle quad covers the area, and
 * GLProgramFillEllipseByColor8 shades it with one color under source-over blending.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    internal class GLPaintFuncFillEllipse8 : GLPaintFunc
    {
        private GLVaoRectangle vao = null;
        private GLProgramFillEllipseByColor8 program = null;

        public GLPaintFuncFillEllipse8()
        {
            vao = new GLVaoRectangle();
            program = new GLProgramFillEllipseByColor8();
        }
        public void Run(GLPaintTargetInfo target, Rectangle distRect, byte color)
        {
            // Wrong-format targets return quietly instead of throwing, unlike the outline variant.
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8) return; // ignore

            vao.SetData(target, distRect);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);
            GL.Enable(EnableCap.Blend);
            // If the shader emits zero alpha outside the ellipse, source-over blending leaves
            // those target pixels unchanged.
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            program.SetColor(color);
            GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }
    }
}
