using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramFillByColor8 : GLProgram
{
    public GLProgramFillByColor8()
    {
        string vs = @"
                #version 330 core

                layout (location = 0) in vec3 at_pos;

                void main() {
                    gl_Position = vec4(at_pos, 1.0);
                }";

        // The palette index goes to the red channel as index / 255, which an R8 target stores back
        // as the exact index. Alpha 1 makes blending, where it is on, replace the pixel.
        string fs = @"
                #version 330 core

                out vec4 out_color;
                uniform float u_color;

                void main() {
                    out_color = vec4(u_color, 0.0, 0.0, 1.0);
                }";

        SetCodes(vs, fs);
    }

    public void SetColor(byte color)
    {
        Uniform1(GetUniformLocation(programId, "u_color"), color / 255f);
    }
}
