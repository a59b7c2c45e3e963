/*
 * Copies a rectangle of an 8-bit texture onto an 8-bit target through a mask texture of the same
 * size. The result is blended by the alpha that the program outputs.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor;

internal class GLPaintFuncCopyTextureWithMask8To8 : GLPaintFunc
{
    private GLVaoTextureTrim vao;
    private GLProgramCopyTextureWithMask8To8 program;
    
    public GLPaintFuncCopyTextureWithMask8To8()
    {
        vao = new GLVaoTextureTrim();
        program = new GLProgramCopyTextureWithMask8To8();
    }
    
    public void Run(GLPaintTargetInfo target, IReadOnlyGLTexture8 src, IReadOnlyGLTexture8 mask, Rectangle distRect, Rectangle srcRect)
    {
        // Unlike the plain copy, a wrong target format throws rather than being skipped.
        if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8)
            throw new SqException(0x0001501C);
        // Source and mask share one source rect and one set of texture coordinates, so their sizes
        // must match.
        if (src.Size != mask.Size)
            throw new SqException(0x000150E3);

        vao.SetData(target, distRect, src.Size, srcRect, false, false);
        GL.BindVertexArray(vao.Id);
        
        GL.UseProgram(program.Id);
        GL.Enable(EnableCap.Blend);
        GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
        
        program.SetSourceTextures(src, mask);
        
        GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
    }
}
