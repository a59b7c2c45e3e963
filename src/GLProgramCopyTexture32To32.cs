/*
 * Copies a 32-bit texture into the current target pixel for pixel, with no blending or conversion
 * done in the shaders. The constructor builds the pass-through shader pair, and SetData binds the
 * source texture to unit 0 and points the sampler there before drawing.
 */
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramCopyTexture32To32 : GLProgram
{
    public GLProgramCopyTexture32To32()
    {
        // Passes the quad position and texture coordinates through unchanged.
        string vs = @"
                #version 330 core

                layout (location = 0) in vec3 at_pos;
                layout (location = 1) in vec2 at_txCoords;
                out vec2 frag_txCoords;

                void main() {
                    gl_Position = vec4(at_pos, 1.0);
                    frag_txCoords = at_txCoords;
                }";

        // Writes the source colour as it is, alpha included.
        string fs = @"
                #version 330 core

                in vec2 frag_txCoords;
                out vec4 out_color;
                uniform sampler2D u_tx;

                void main() {
                    out_color = texture(u_tx, frag_txCoords);
                }";

        SetCodes(vs, fs);
    }

    public void SetData(IReadOnlyGLTexture32 tx)
    {
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, tx.Id);

        // The sampler uniform takes the texture unit number, not the texture id, so it must match
        // the unit made active above.
        Uniform1(GetUniformLocation(programId, "u_tx"), 0);
    }
}
