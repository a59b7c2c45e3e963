using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramShiftColorIndex8To8 : GLProgram
{
    public GLProgramShiftColorIndex8To8()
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

        // Index 0, the transparent colour, stays 0. The other indices move by the shift amount and
        // wrap around within 1 to 255, so no pixel turns transparent and shifting back by the same
        // amount restores them. Example: 250 shifted by 16 gives 11.
        string fs = @"
                #version 330 core

                in vec2 frag_txCoords;
                out vec4 out_color;
                uniform sampler2D u_tx;
                uniform int u_shift;

                void main() {
                    int index = int(round(texture(u_tx, frag_txCoords).r * 255.0));
                    if (index != 0) {
                        index = (index - 1 + u_shift) % 255 + 1;
                    }
                    out_color = vec4(float(index) / 255.0, 0.0, 0.0, 1.0);
                }";

        SetCodes(vs, fs);
    }

    public void SetTexture(IReadOnlyGLTexture8 tx)
    {
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, tx.Id);

        Uniform1(GetUniformLocation(programId, "u_tx"), 0);
    }

    public void SetShiftAmount(int shiftAmount)
    {
        // GLSL leaves % on negative numbers undefined, so the shift is passed as its equivalent
        // in 0 to 254.
        Uniform1(GetUniformLocation(programId, "u_shift"), (shiftAmount % 255 + 255) % 255);
    }
}
