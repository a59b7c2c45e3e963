/*
 * Draws separate dashed segments with two dash colours onto a 32-bit target, alpha-blended. It
 * uses the same program as the strip function and differs only in its vertex data and primitive.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor;

internal class GLPaintFuncDrawDashedLines32 : GLPaintFunc
{
    private GLVaoDashedLines vao;
    private GLProgramDrawDashedLine32 program;
    
    public GLPaintFuncDrawDashedLines32()
    {
        vao = new GLVaoDashedLines();
        program = new GLProgramDrawDashedLine32();
    }
        
    public void Run(GLPaintTargetInfo target, PointF[] points, PointF location, BrabeniaColor colorA, BrabeniaColor colorB, float dashLength, float dashShift)
    {
        // Targets that aren't 32-bit throw.
        if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32)
            throw new SqException(0x00014063);
        
        vao.SetData(target, points, location, dashLength, dashShift);
        GL.BindVertexArray(vao.Id);
        
        GL.UseProgram(program.Id);
        GL.Enable(EnableCap.Blend);
        GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
        
        program.SetColor(colorA, colorB);
        
        // Lines takes the indices in pairs, each pair forming one segment, so consecutive segments
        // are not joined end to end.
        GL.DrawElements(BeginMode.Lines, vao.EboCount, DrawElementsType.UnsignedInt, 0);
    }
}
