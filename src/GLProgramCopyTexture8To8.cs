/*
 * Copies an 8-bit palette-index texture into another 8-bit target with the index unchanged and
 * alpha fixed at 1. SetData binds the source to unit 0 and sets the sampler to that unit.
 */
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramCopyTexture8To8 : GLProgram
{
    public GLProgramCopyTexture8To8()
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

        // The palette index lives in the red channel and is written back unchanged, 0 included.
        string fs = @"
                #version 330 core

                in vec2 frag_txCoords;
                out vec4 out_color;
                uniform sampler2D u_tx;

                void main() {
                    out_color = vec4(texture(u_tx, frag_txCoords).r, 0.0, 0.0, 1.0);
                }";

        SetCodes(vs, fs);
    }

    public void SetData(IReadOnlyGLTexture8 tx)
    {
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, tx.Id);

        // Unit 0 matches the ActiveTexture call above; no palette is bound because no colour is
        // looked up.
        Uniform1(GetUniformLocation(programId, "u_tx"), 0);
    }
}
