/*
 * Draws a rectangle of an 8-bit texture onto an 8-bit target with its colour indices shifted by an
 * amount given to the program. Blending is off, so the shifted values overwrite the target.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor;

internal class GLPaintFuncShiftColorIndex8To8 : GLPaintFunc
{
    private GLVaoTextureTrim vao;
    private GLProgramShiftColorIndex8To8 program;
    
    public GLPaintFuncShiftColorIndex8To8()
    {
        vao = new GLVaoTextureTrim();
        program = new GLProgramShiftColorIndex8To8();
    }
    
    public void Run(GLPaintTargetInfo target, IReadOnlyGLTexture8 src, Rectangle dstRect, Rectangle srcRect, int shiftAmount)
    {
        // Other target formats return with no draw and no error.
        if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8)
            return;
        
        vao.SetData(target, dstRect, src.Size, srcRect, false, false);
        GL.BindVertexArray(vao.Id);
        
        GL.UseProgram(program.Id);
        GL.Disable(EnableCap.Blend);
        
        program.SetTexture(src);
        program.SetShiftAmount(shiftAmount);
        
        GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
    }
}
