/*
 * Draws a connected polyline through the given points onto a 32-bit target. It is dashed using two
 * colours, a dash length and a shift, and alpha-blended over what is already there.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor;

internal class GLPaintFuncDrawDashedLineStrip32 : GLPaintFunc
{
    private GLVaoDashedLineStrip vao;
    private GLProgramDrawDashedLine32 program;
    
    public GLPaintFuncDrawDashedLineStrip32()
    {
        vao = new GLVaoDashedLineStrip();
        program = new GLProgramDrawDashedLine32();
    }
    
    public void Run(GLPaintTargetInfo target, PointF[] points, PointF location, BrabeniaColor colorA, BrabeniaColor colorB, float dashLength, float dashShift)
    {
        // Only 32-bit targets are drawn to; any other format throws.
        if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32)
            throw new SqException(0x000140B7);
        
        vao.SetData(target, points, location, dashLength, dashShift);
        GL.BindVertexArray(vao.Id);
        
        GL.UseProgram(program.Id);
        GL.Enable(EnableCap.Blend);
        GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
        
        program.SetColor(colorA, colorB);
        
        // LineStrip joins each point to the next one, so n points give n-1 segments.
        GL.DrawElements(BeginMode.LineStrip, vao.EboCount, DrawElementsType.UnsignedInt, 0);
    }
}
