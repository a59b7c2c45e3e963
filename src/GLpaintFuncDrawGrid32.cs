/*
 * Paints a two-color checkerboard over a 32-bit target. A grid VAO sized from gridSize is textured
 * with a small 2×2 texture that tiles through repeat wrapping.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    internal class GLPaintFuncDrawGrid32 : GLPaintFunc
    {
        private GLVaoGrid vao = null;
        private GLProgramCopyTexture32To32 program = null;
        private GLTexture32 tx = null;

        public GLPaintFuncDrawGrid32()
        {
            vao = new GLVaoGrid();
            program = new GLProgramCopyTexture32To32();

            // Repeat wrapping on both axes lets texture coordinates beyond 0..1 tile the 2×2
            // pattern.
            var op = new GLTextureOption(TextureWrapMode.Repeat, TextureWrapMode.Repeat);
            tx = new GLTexture32(new Size(2, 2), op);
        }

        public void Run(GLPaintTargetInfo target, Size gridSize, BrabeniaColor colorA, BrabeniaColor colorB)
        {
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) return;

            vao.SetData(target, gridSize);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);
            GL.Disable(EnableCap.Blend);
            // The four texels form the diagonal layout A B / B A; the texture is rewritten on each
            // call so the two colors can change per draw.
            tx.SetPixels(0, 0, 2, 2, new[] { colorA, colorB, colorB, colorA });
            program.SetData(tx);

            GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }
    }
}
