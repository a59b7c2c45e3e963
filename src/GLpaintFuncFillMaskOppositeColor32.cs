/*
 * Draws a region of a 32-bit source texture through an 8-bit mask onto a 32-bit target, with
 * overall alpha and optional flips taken from option. Both the source and mask rectangles are
 * converted from pixels to 0..1 texture coordinates. GLVaoTextureBlend then lays out distRect with
 * both coordinate sets.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    internal class GLPaintFuncFillMaskOppositeColor32 : GLPaintFunc
    {
        private GLVaoTextureBlend vao = null;
        private GLProgramFillMaskOppositeColor32 program = null;

        public GLPaintFuncFillMaskOppositeColor32()
        {
            vao = new GLVaoTextureBlend();
            program = new GLProgramFillMaskOppositeColor32();
        }

        public void Run(GLPaintTargetInfo target, IReadOnlyGLTexture32 src, IReadOnlyGLTexture8 mask, Rectangle distRect, RectangleF srcRect, RectangleF maskRect, GLDrawTextureOption option)
        {
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) throw new SqException(0x140e1);

            Rectangle dr = new Rectangle(distRect.X, distRect.Y, distRect.Width, distRect.Height);
            // Dividing by the texture size normalises pixels; for a 256×128 source, srcRect
            // (64,32,128,64) becomes (0.25,0.25,0.5,0.5).
            RectangleF sr = new RectangleF(srcRect.X / src.Width, srcRect.Y / src.Height, srcRect.Width / src.Width, srcRect.Height / src.Height);
            // The mask rectangle is normalised by the mask's own size, so source and mask may
            // differ in resolution.
            RectangleF mr = new RectangleF(maskRect.X / mask.Width, maskRect.Y / mask.Height, maskRect.Width / mask.Width, maskRect.Height / mask.Height);

            // Flips are applied through the VAO's vertex data; alpha is handled separately by the
            // program.
            vao.SetData(target, dr, sr, mr, option.FlipH, option.FlipV);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            // option.Alpha reaches the program together with both textures.
            program.SetData(src, mask, option.Alpha);

            GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }
    }
}
