/*
 * Fills the destination rectangle of an 8-bit target with the byte color, driven by a mask texture
 * and a mask value. The mask's source rect is mapped onto the destination rectangle, and the
 * result is alpha-blended.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor;

internal class GLPaintFuncFillMaskWithSpecificColor8To8 : GLPaintFunc
{
    private GLVaoTextureTrim vao;
    private GLProgramFillMaskWithSpecificColor8To8 program;
    
    public GLPaintFuncFillMaskWithSpecificColor8To8()
    {
        vao = new GLVaoTextureTrim();
        program = new GLProgramFillMaskWithSpecificColor8To8();
    }
    
    public void Run(GLPaintTargetInfo target, IReadOnlyGLTexture8 mask, Rectangle dstRect, Rectangle srcRect, byte color, byte maskColor)
    {
        // Targets that aren't 8-bit throw.
        if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8)
            throw new SqException(0x00014DAE);
        
        vao.SetData(target, dstRect, mask.Size, srcRect, false, false);
        GL.BindVertexArray(vao.Id);
        
        GL.UseProgram(program.Id);
        GL.Enable(EnableCap.Blend);
        GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
        
        // The colour, the mask texture and the mask value all go to the program before the draw;
        // the program decides which texels take the colour.
        program.SetColor(color);
        program.SetMaskTexture(mask);
        program.SetMaskColor(maskColor);
        
        GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
    }
}
