/*
 * Shader for the first column pass of the drawn-rectangle search. Each output texel covers a 2 by
 * 2 block of the 8-bit source and writes, as integers, the leftmost and rightmost drawn column of
 * that block; the later passes reduce these.
 */
using OpenTK;
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramAnalyzeDrawnRect_X : GLProgram
{
    public GLProgramAnalyzeDrawnRect_X()
    {
        // Pass-through vertex shader; the texture coordinates in the vertex data decide which
        // block each fragment reads.
        string vs = @"
                #version 330 core

                layout (location = 0) in vec3 at_pos;
                layout (location = 1) in vec2 at_txCoords;
                out vec2 frag_txCoords;
                
                void main() {
                    gl_Position = vec4(at_pos, 1.0);
                    frag_txCoords = at_txCoords;
                }";

        // Samples the four source texel centres around this output texel. With nothing drawn it
        // writes left at the full width and right 0, so min and max reduce past them.
        // Centres past the texture, in the padding up to the square, count as not drawn.
        string fs = @"
                #version 330 core
                
                in vec2 frag_txCoords;
                out ivec2 out_color;
                uniform sampler2D u_tx;
                uniform vec2 u_halfCoords;
                uniform ivec2 u_txSize;

                void main() {
                    float x1 = frag_txCoords.x - u_halfCoords.x;
                    float y1 = frag_txCoords.y - u_halfCoords.y;
                    float x2 = frag_txCoords.x + u_halfCoords.x;
                    float y2 = frag_txCoords.y + u_halfCoords.y;
                    bool lt = x1 < 1.0 && y1 < 1.0 && texture(u_tx, vec2(x1, y1)).r > 0;
                    bool rt = x2 < 1.0 && y1 < 1.0 && texture(u_tx, vec2(x2, y1)).r > 0;
                    bool lb = x1 < 1.0 && y2 < 1.0 && texture(u_tx, vec2(x1, y2)).r > 0;
                    bool rb = x2 < 1.0 && y2 < 1.0 && texture(u_tx, vec2(x2, y2)).r > 0;
                    bool l = lt || lb;
                    bool r = rt || rb;
                    int left  = int(floor((l ? x1 : (r ? x2 : 1.0)) * u_txSize.x));
                    int right = int(floor((r ? x2 : (l ? x1 : 0.0)) * u_txSize.x));
                    
                    out_color = ivec2(left, right);
                }";

        SetCodes(vs, fs);
    }
    
    /// <summary>
    /// Call this only while this program is in use, because the Uniform calls set values on the
    /// current program.
    /// </summary>
    public void SetData(IReadOnlyGLTexture8 tx)
    {
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, tx.Id);

        Uniform1(GetUniformLocation(programId, "u_tx"), 0);
        // Half a texel in texture coordinates. Added to or subtracted from the output texel's
        // coordinate, it lands on the centres of the four source texels.
        Uniform2(GetUniformLocation(programId, "u_halfCoords"), new Vector2(0.5f / tx.Width, 0.5f / tx.Height));
        // The width turns a centre back into a column: column 2 of width 8 has its centre at
        // 2.5/8, which floors to 2. An empty block's left becomes floor(1.0 * 8) = 8.
        Uniform2(GetUniformLocation(programId, "u_txSize"), tx.Width, tx.Height);
    }
}
