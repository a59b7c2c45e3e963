/*
 * Fills the part of a 32-bit target that an 8-bit mask selects with one color. The VAO maps
 * distRect on the target to maskRect inside the mask texture.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    internal class GLPaintFuncFillMask32 : GLPaintFunc
    {
        private GLVaoTextureTrim vao = null;
        private GLProgramFillMask32 program = null;

        public GLPaintFuncFillMask32()
        {
            vao = new GLVaoTextureTrim();
            program = new GLProgramFillMask32();
        }


        public void Run(GLPaintTargetInfo target, IReadOnlyGLTexture8 mask, Rectangle distRect, Rectangle maskRect, BrabeniaColor color)
        {
            // Non-32-bit targets throw SqException.
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) throw new SqException(0x14f4e);

            // mask.Size accompanies maskRect, which is in mask pixels; flipping is fixed off.
            vao.SetData(target, distRect, mask.Size, maskRect, flipH: false, flipV: false);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);
            // With blending disabled, the program's output replaces target pixels, alpha included.
            GL.Disable(EnableCap.Blend);

            program.SetColor(color);
            program.SetMaskTexture(mask);

            GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }

    }
}
