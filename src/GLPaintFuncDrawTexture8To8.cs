/*
 * Draws a rectangle of an 8-bit texture onto an 8-bit target with source-alpha blending, whereas
 * the copy function overwrites. No flips are applied.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor;

internal class GLPaintFuncDrawTexture8To8 : GLPaintFunc
{
    private GLVaoTextureTrim vao;
    private GLProgramDrawTexture8To8 program8to8;
    
    public GLPaintFuncDrawTexture8To8()
    {
        vao = new GLVaoTextureTrim();
        program8to8 = new GLProgramDrawTexture8To8();
    }
    
    public void Run(GLPaintTargetInfo target, IReadOnlyGLTexture8 src, Rectangle distRect, Rectangle srcRect)
    {
        // Other target formats return silently.
        if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8)
            return;

        vao.SetData(target, distRect, src.Size, srcRect, false, false);
        GL.BindVertexArray(vao.Id);
        
        GL.UseProgram(program8to8.Id);
        // How much of the target shows through depends on the alpha the program writes for each
        // texel.
        GL.Enable(EnableCap.Blend);
        GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
        
        program8to8.SetSourceTexture(src);
        
        GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
    }
}
