/*
 * Maps a rectangle of an 8-bit texture onto the quadrilateral given by four target points on an
 * 8-bit target, so it can be drawn rotated, skewed or stretched. Blending is off, so the values
 * overwrite the target.
 */
using OpenTK.Graphics.OpenGL;
using OpenTK;

namespace SpriteEditor;

internal class GLPaintFuncCopyTextureTransform8To8 : GLPaintFunc
{
    private GLVaoTextureTransform vao;
    private GLProgramCopyTexture8To8 program;
    
    public GLPaintFuncCopyTextureTransform8To8()
    {
        vao = new GLVaoTextureTransform();
        program = new GLProgramCopyTexture8To8();
    }
    
    public void Run(GLPaintTargetInfo target, IReadOnlyGLTexture8 src, Point topLeft, Point topRight, Point bottomLeft, Point bottomRight, Rectangle srcRect)
    {
        // Targets that aren't 8-bit return without drawing, whereas the masked copy throws
        // instead.
        if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8)
            return;
        
        vao.SetData(target, topLeft, topRight, bottomLeft, bottomRight, src.Size, srcRect);
        GL.BindVertexArray(vao.Id);
        
        GL.UseProgram(program.Id);
        GL.Disable(EnableCap.Blend);
        
        program.SetData(src);
        
        GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
    }
}
