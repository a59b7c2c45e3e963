/*
 * Copies a rectangle of an 8-bit texture onto an 8-bit target, optionally flipped. Blending is
 * off, so the source values replace what is there.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor;

internal class GLPaintFuncCopyTexture8To8 : GLPaintFunc
{
    private GLVaoTextureTrim vao;
    private GLProgramCopyTexture8To8 program;
    
    public GLPaintFuncCopyTexture8To8()
    {
        vao = new GLVaoTextureTrim();
        program = new GLProgramCopyTexture8To8();
    }
    
    public void Run(GLPaintTargetInfo target, IReadOnlyGLTexture8 src, Rectangle distRect, Rectangle srcRect, GLDrawTextureOption option)
    {
        // Targets of any other format are skipped, with no draw and no error.
        if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8)
            return;
        
        vao.SetData(target, distRect, src.Size, srcRect, option.FlipH, option.FlipV);
        GL.BindVertexArray(vao.Id);
        
        GL.UseProgram(program.Id);
        GL.Disable(EnableCap.Blend);
        
        program.SetData(src);
        
        GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
    }
}
