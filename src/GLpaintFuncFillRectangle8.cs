/*
 * Fills distRect on an 8-bit target with one byte color, using a rectangle VAO and a flat-color
 * program under source-over blending.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    internal class GLPaintFuncFillRectangle8 : GLPaintFunc
    {
        private GLVaoRectangle vao = null;
        private GLProgramFillByColor8 program = null;

        public GLPaintFuncFillRectangle8()
        {
            vao = new GLVaoRectangle();
            program = new GLProgramFillByColor8();
        }

        public void Run(GLPaintTargetInfo target, Rectangle distRect, byte color)
        {
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8) return; // ignore

            // The quad is rebuilt from distRect on every call.
            vao.SetData(target, distRect);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);
            // Unlike GLPaintFuncFillRectangle32, blending here is not optional.
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            program.SetColor(color);
            GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }
    }
}
