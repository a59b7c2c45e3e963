/*
 * Shader for the first row pass of the drawn-rectangle search. Each output texel covers a 2 by 2
 * block of the 8-bit source and writes, as integers, the top and bottom drawn rows of that block;
 * the row reduction then narrows these.
 */
using OpenTK;
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramAnalyzeDrawnRect_Y : GLProgram
{
    public GLProgramAnalyzeDrawnRect_Y()
    {
        // Pass-through vertex shader; the texture coordinates it forwards decide which block each
        // fragment reads.
        string vs = @"
                #version 330 core

                layout (location = 0) in vec3 at_pos;
                layout (location = 1) in vec2 at_txCoords;
                out vec2 frag_txCoords;
                
                void main() {
                    gl_Position = vec4(at_pos, 1.0);
                    frag_txCoords = at_txCoords;
                }";

        // Row twin of the X shader: a drawn texel in the top pair sets top, in the bottom pair
        // bottom. Empty blocks write top at full height and bottom 0.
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
                    bool t = lt || rt;
                    bool b = lb || rb;
                    int top    = int(floor((t ? y1 : (b ? y2 : 1.0)) * u_txSize.y));
                    int bottom = int(floor((b ? y2 : (t ? y1 : 0.0)) * u_txSize.y));
                    
                    out_color = ivec2(top, bottom);
                }";

        SetCodes(vs, fs);
    }
    
    /// <summary>
    /// Call this with this program in use, since the Uniform calls target the current program.
    /// </summary>
    public void SetData(IReadOnlyGLTexture8 tx)
    {
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, tx.Id);

        Uniform1(GetUniformLocation(programId, "u_tx"), 0);
        // Half a texel per axis, so the fragment coordinate plus or minus it hits the centres of
        // the block's four texels. It uses the texture's own size, not the padded square.
        Uniform2(GetUniformLocation(programId, "u_halfCoords"), new Vector2(0.5f / tx.Width, 0.5f / tx.Height));
        // The height turns a centre back into a row: row 4 of height 10 has its centre at 0.45,
        // and times 10 this floors to 4. An empty block's top becomes 10.
        Uniform2(GetUniformLocation(programId, "u_txSize"), tx.Width, tx.Height);
    }
}
