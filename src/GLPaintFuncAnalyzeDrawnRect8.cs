/*
 * Finds the bounding rectangle of the nonzero texels of an 8-bit texture on the GPU. The texture
 * is treated as a power-of-two square. A first pass per axis halves it into (min, max) pairs of
 * drawn columns or rows. Later passes ping-pong between two cached integer textures, halving each
 * time, until one texel holds the answer.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor;

internal class GLPaintFuncAnalyzeDrawnRect8 : GLPaintFunc
{
    /// <summary>
    /// Largest side of the analysis square, 65536; a texture wider or taller than this throws.
    /// </summary>
    private const int MAX_SIZE = 0x00010000;
    
    private GLVaoTextureTrim vao;
    private GLProgramAnalyzeDrawnRect_X program0x;
    private GLProgramOrganizeDrawnRect_X program1x;
    private GLProgramAnalyzeDrawnRect_Y program0y;
    private GLProgramOrganizeDrawnRect_Y program1y;
    
    /// <summary>
    /// Ping-pong targets: tx1 is half the analysis square and tx2 a quarter of it. Both are kept
    /// between runs and reused while they are large enough.
    /// </summary>
    private GLTexture32Rg16i? tx1, tx2;
    
    public GLPaintFuncAnalyzeDrawnRect8()
    {
        vao = new GLVaoTextureTrim();
        program0x = new GLProgramAnalyzeDrawnRect_X();
        program1x = new GLProgramOrganizeDrawnRect_X();
        program0y = new GLProgramAnalyzeDrawnRect_Y();
        program1y = new GLProgramOrganizeDrawnRect_Y();
    }

    public Rectangle Run(IReadOnlyGLTexture8 tx)
    {
        // A zero-size texture has nothing drawn in it, so the GPU passes are skipped.
        if (Brabenia.Max(tx.Width, tx.Height) == 0)
            return Rectangle.Empty;
        
        // Every pass changes the shared paint target, so the caller's target is restored before
        // returning.
        GLPaint.SaveTarget("_glfunc");
        
        int analysisSize = getAnalysisSize(tx.Size);
        setTextures(analysisSize);
        
        (int left, int width) = analyze_X(tx, analysisSize);
        (int top, int height) = analyze_Y(tx, analysisSize);
        
        GLPaint.RestoreTarget("_glfunc");

        return new Rectangle(left, top, width, height);
    }
    /// <summary>
    /// Returns the smallest power of two, at least 2, that covers the larger side; a 3 by 5 texture
    /// gives 8.
    /// </summary>
    private int getAnalysisSize(Size txSize)
    {
        int max = Brabenia.Max(txSize.Width, txSize.Height);
        for (int size = 2; size <= MAX_SIZE; size *= 2)
            if (max <= size)
                return size;
        
        throw new SqException(0x0001484A);
    }
    private void setTextures(int srcSize)
    {
        // The textures only ever grow: a smaller run keeps the larger textures and draws into
        // their top-left corner.
        if (tx1 == null || tx1.Width < srcSize / 2)
        {
            tx1?.Dispose();
            tx2?.Dispose();
            tx1 = new GLTexture32Rg16i(new Size(srcSize / 2, srcSize / 2));
            tx2 = new GLTexture32Rg16i(new Size(srcSize / 4, srcSize / 4));
        }
    }

    private (int, int) analyze_X(IReadOnlyGLTexture8 tx, int srcSize)
    {
        GLPaint.SetTarget32Rg16i(tx1!);
        analyzePhase0_X(tx, srcSize);
        
        // Each pass halves the side. For size 8, phase 0 writes 4x4 into tx1, then 2x2 into tx2,
        // then 1x1 into tx1, and the loop stops at 1.
        srcSize /= 2;
        for (; srcSize > 1; srcSize /= 2)
        {
            // A texture can't be sampled while it is the target, so each pass reads the one
            // written last and writes the other.
            if (GLPaint.Target.Texture32Rg16i == tx1!)
            {
                GLPaint.SetTarget32Rg16i(tx2!);
                analyzePhase1_X(tx1!, srcSize);
            }
            else
            {
                GLPaint.SetTarget32Rg16i(tx1!);
                analyzePhase1_X(tx2!, srcSize);
            }
        }
        
        (ushort left, ushort right) = GLPaint.Target.Texture32Rg16i!.GetPixel(0, 0);
        // An empty texture leaves left at the full width and right at 0, so left > right means
        // nothing was drawn; otherwise left 2 and right 5 give width 4.
        if (left <= right)
            return ((int)left, right - left + 1);
        else
            return (0, 0);
    }
    private void analyzePhase0_X(IReadOnlyGLTexture8 tx, int srcSize)
    {
        int size = srcSize / 2;
        // The output is size by size. The source rect is the whole analysis square, which reaches
        // past the texture when a side isn't a power of two; the shader skips those samples.
        vao.SetData(GLPaint.Target, new Rectangle(0, 0, size, size), tx.Size, new Rectangle(0, 0, srcSize, srcSize), false, false);
        GL.BindVertexArray(vao.Id);
        
        GL.UseProgram(program0x.Id);
        GL.Disable(EnableCap.Blend);
        
        program0x.SetData(tx);
        
        GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
    }
    private void analyzePhase1_X(IReadOnlyGLTexture32Rg16i tx, int srcSize)
    {
        int size = srcSize / 2;
        // Reads only the srcSize corner of the previous level, since the cached texture may be
        // larger.
        vao.SetData(GLPaint.Target, new Rectangle(0, 0, size, size), tx.Size, new Rectangle(0, 0, srcSize, srcSize), false, false);
        GL.BindVertexArray(vao.Id);
        
        GL.UseProgram(program1x.Id);
        GL.Disable(EnableCap.Blend);
        
        program1x.SetData(tx);
        
        GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
    }
    
    /// <summary>
    /// Runs the same reduction for rows. It overwrites tx1 and tx2, so the result of analyze_X must
    /// already have been read.
    /// </summary>
    private (int, int) analyze_Y(IReadOnlyGLTexture8 tx, int srcSize)
    {
        GLPaint.SetTarget32Rg16i(tx1!);
        analyzePhase0_Y(tx, srcSize);
        
        srcSize /= 2;
        for (; srcSize > 1; srcSize /= 2)
        {
            if (GLPaint.Target.Texture32Rg16i == tx1!)
            {
                GLPaint.SetTarget32Rg16i(tx2!);
                analyzePhase1_Y(tx1!, srcSize);
            }
            else
            {
                GLPaint.SetTarget32Rg16i(tx1!);
                analyzePhase1_Y(tx2!, srcSize);
            }
        }
        
        (ushort top, ushort bottom) = GLPaint.Target.Texture32Rg16i!.GetPixel(0, 0);
        if (top <= bottom)
            return ((int)top, bottom - top + 1);
        else
            return (0, 0);
    }
    private void analyzePhase0_Y(IReadOnlyGLTexture8 tx, int srcSize)
    {
        int size = srcSize / 2;
        vao.SetData(GLPaint.Target, new Rectangle(0, 0, size, size), tx.Size, new Rectangle(0, 0, srcSize, srcSize), false, false);
        GL.BindVertexArray(vao.Id);
        
        GL.UseProgram(program0y.Id);
        GL.Disable(EnableCap.Blend);

        program0y.SetData(tx);
        
        GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
    }
    private void analyzePhase1_Y(IReadOnlyGLTexture32Rg16i tx, int srcSize)
    {
        int size = srcSize / 2;
        vao.SetData(GLPaint.Target, new Rectangle(0, 0, size, size), tx.Size, new Rectangle(0, 0, srcSize, srcSize), false, false);
        GL.BindVertexArray(vao.Id);
        
        GL.UseProgram(program1y.Id);
        GL.Disable(EnableCap.Blend);

        program1y.SetData(tx);
        
        GL.DrawElements(BeginMode.Triangles, vao.EboCount, DrawElementsType.UnsignedInt, 0);
    }
}
