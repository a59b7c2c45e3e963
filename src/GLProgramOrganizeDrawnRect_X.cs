/*
 * Shader for the later column passes. Each output texel takes the four (left, right) pairs beneath
 * it in the previous level and keeps the smallest left and the largest right.
 */
using OpenTK;
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramOrganizeDrawnRect_X : GLProgram
{
    public GLProgramOrganizeDrawnRect_X()
    {
        string vs = @"
                #version 330 core
                
                layout (location = 0) in vec3 at_pos;
                layout (location = 1) in vec2 at_txCoords;
                out vec2 frag_txCoords;
                
                void main() {
                    gl_Position = vec4(at_pos, 1.0);
                    frag_txCoords = at_txCoords;
                }";
        
        // Empty blocks hold left at the width and right at 0, so min and max pass over them: the
        // pairs (5,7), (8,0), (2,3) and (8,0) for width 8 give (2,7).
        string fs = @"
                #version 330 core
                
                in vec2 frag_txCoords;
                out ivec2 out_color;
                uniform isampler2D u_tx;
                uniform float u_halfCoords;
                
                void main() {
                    float x1 = frag_txCoords.x - u_halfCoords;
                    float y1 = frag_txCoords.y - u_halfCoords;
                    float x2 = frag_txCoords.x + u_halfCoords;
                    float y2 = frag_txCoords.y + u_halfCoords;
                    ivec2 lt = texture(u_tx, vec2(x1, y1)).rg;
                    ivec2 rt = texture(u_tx, vec2(x2, y1)).rg;
                    ivec2 lb = texture(u_tx, vec2(x1, y2)).rg;
                    ivec2 rb = texture(u_tx, vec2(x2, y2)).rg;
                    int left  = min(min(lt.r, rt.r), min(lb.r, rb.r));
                    int right = max(max(lt.g, rt.g), max(lb.g, rb.g));
                    
                    out_color = ivec2(left, right);
                }";

        SetCodes(vs, fs);
    }
    
    /// <summary>
    /// Call this after binding this program. One half-texel value serves both axes because the
    /// reduction textures are square.
    /// </summary>
    public void SetData(IReadOnlyGLTexture32Rg16i tx)
    {
        ActiveTexture(TextureUnit.Texture0);
        // The integer pairs are read through an isampler2D, so they arrive as integers rather than
        // normalized floats.
        BindTexture(TextureTarget.Texture2D, tx.Id);

        Uniform1(GetUniformLocation(programId, "u_tx"), 0);
        Uniform1(GetUniformLocation(programId, "u_halfCoords"), 0.5f / tx.Width);
    }
}
