using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramFillEllipseByColor8 : GLProgram
{
    public GLProgramFillEllipseByColor8()
    {
        // Location 1 is the position inside the rectangle, 0 to 1 on each axis.
        string vs = @"
                #version 330 core

                layout (location = 0) in vec3 at_pos;
                layout (location = 1) in vec2 at_local;
                out vec2 frag_local;

                void main() {
                    gl_Position = vec4(at_pos, 1.0);
                    frag_local = at_local;
                }";

        // A pixel belongs to the ellipse inscribed in the rectangle when its centre lies inside
        // it. Pixels outside get alpha 0, so blending leaves them as they were.
        string fs = @"
                #version 330 core

                in vec2 frag_local;
                out vec4 out_color;
                uniform float u_color;

                void main() {
                    vec2 p = frag_local * 2.0 - 1.0;
                    float inside = dot(p, p) <= 1.0 ? 1.0 : 0.0;
                    out_color = vec4(u_color, 0.0, 0.0, inside);
                }";

        SetCodes(vs, fs);
    }

    public void SetColor(byte color)
    {
        Uniform1(GetUniformLocation(programId, "u_color"), color / 255f);
    }
}
