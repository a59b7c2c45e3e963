/*
 * Fills all pixels covered by the drawn geometry with one RGBA colour; positions arrive already in
 * clip space and pass through unchanged.
 */
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramFillByColor32 : GLProgram
{
    public GLProgramFillByColor32()
    {
        string vs = @"
                #version 330 core

                layout (location = 0) in vec3 at_pos;

                void main() {
                    gl_Position = vec4(at_pos, 1.0);
                }";

        // Every covered pixel gets the one colour, alpha included.
        string fs = @"
                #version 330 core

                out vec4 out_color;
                uniform vec4 u_color;

                void main() {
                    out_color = u_color;
                }";

        SetCodes(vs, fs);
    }

    public void SetColor(BrabeniaColor color)
    {
        // glUniform writes to the program in use, so this one must be current; each 0-255 channel
        // becomes 0..1, e.g. 128 gives about 0.502.
        Uniform4(GetUniformLocation(programId, "u_color"), color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
    }
}
