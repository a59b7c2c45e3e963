/*
 * Redraws a rectangle of an 8-bit texture onto an 8-bit target through a remapping object given to
 * the program. Blending is off, so the results replace the target's values.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor;

internal class GLPaintFuncRemapTexture8To8 : GLPaintFunc
{
    private GLVaoTextureTrim vao;
    private GLProgramRemapTexture8To8 program;
    
    public GLPaintFuncRemapTexture8To8()
    {
        vao = new GLVaoTextureTrim();
        program = new GLProgramRemapTexture8To8();
    }
    
    public void Run(GLPaintTargetInfo target, IReadOnlyGLTexture8 src, Rectangle distRect, Rectangle srcRect, RearrangementObject remapObj)
    {
        // Targets that aren't 8-bit throw.
        if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8)
            throw new SqException(0x00015453);
        
        vao.SetData(target, distRect, src.Size, srcRect, false, false);
        GL.BindVertexArray(vao.Id);
        
        GL.UseProgram(program.Id);
        GL.Disable(EnableCap.Blend);
        
        // Both the remapping object and the source texture must be set on the program before the
        // draw that reads them.
        program.SetRemappingObject(remapObj);
        program.SetSourceTexture(src);
        
        GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
    }
}
