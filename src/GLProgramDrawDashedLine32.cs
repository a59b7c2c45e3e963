/*
 * Draws lines in two alternating colours into a 32-bit target. Each vertex carries a phase, the
 * distance along the line in dash lengths, which is interpolated along the line so the fragment
 * shader can tell which whole dash a pixel falls in.
 */
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramDrawDashedLine32 : GLProgram
{
    public GLProgramDrawDashedLine32()
    {
        // Location 1 is the dash phase, the distance along the line in dash lengths.
        string vs = @"
                #version 330 core

                layout (location = 0) in vec3 at_pos;
                layout (location = 1) in float at_phase;
                out float frag_phase;

                void main() {
                    gl_Position = vec4(at_pos, 1.0);
                    frag_phase = at_phase;
                }";

        // Even dashes take colour A and odd dashes colour B.
        string fs = @"
                #version 330 core

                in float frag_phase;
                out vec4 out_color;
                uniform vec4 u_colorA;
                uniform vec4 u_colorB;

                void main() {
                    out_color = mod(floor(frag_phase), 2.0) < 1.0 ? u_colorA : u_colorB;
                }";

        // For example, phase 2.7 floors to 2, which is even and takes colour A; phase 3.1 floors
        // to 3 and takes colour B.
        SetCodes(vs, fs);
    }

    public void SetColor(BrabeniaColor colorA, BrabeniaColor colorB)
    {
        // Colour channels are bytes from 0 to 255 and are scaled to the 0 to 1 range the shader
        // expects.
        Uniform4(GetUniformLocation(programId, "u_colorA"), colorA.R / 255f, colorA.G / 255f, colorA.B / 255f, colorA.A / 255f);
        Uniform4(GetUniformLocation(programId, "u_colorB"), colorB.R / 255f, colorB.G / 255f, colorB.B / 255f, colorB.A / 255f);
    }
}
