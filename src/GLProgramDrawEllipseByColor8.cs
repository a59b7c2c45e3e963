using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramDrawEllipseByColor8 : GLProgram
{
    public GLProgramDrawEllipseByColor8()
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

        // The one-pixel outline of the ellipse inscribed in the rectangle: a pixel whose centre
        // is inside the ellipse while one of its four neighbours is not. The neighbours are one
        // pixel away, found from the rectangle size. Other pixels get alpha 0 and stay unchanged.
        string fs = @"
                #version 330 core

                in vec2 frag_local;
                out vec4 out_color;
                uniform float u_color;
                uniform vec2 u_size;

                bool inside(vec2 local) {
                    vec2 p = local * 2.0 - 1.0;
                    return dot(p, p) <= 1.0;
                }

                void main() {
                    vec2 px = 1.0 / u_size;
                    bool edge = inside(frag_local) && (
                        !inside(frag_local + vec2(px.x, 0.0)) || !inside(frag_local - vec2(px.x, 0.0)) ||
                        !inside(frag_local + vec2(0.0, px.y)) || !inside(frag_local - vec2(0.0, px.y)));
                    out_color = vec4(u_color, 0.0, 0.0, edge ? 1.0 : 0.0);
                }";

        SetCodes(vs, fs);
    }

    public void SetData(byte color, Size size)
    {
        Uniform1(GetUniformLocation(programId, "u_color"), color / 255f);
        Uniform2(GetUniformLocation(programId, "u_size"), (float)size.Width, (float)size.Height);
    }
}
