/*
 * Writes a palette index into an 8-bit target at every pixel where an 8-bit source holds one given
 * index. The source is sampled on unit 0, and the program must be in use when the three setters
 * run.
 */
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramFillMaskWithSpecificColor8To8 : GLProgram
{
    public GLProgramFillMaskWithSpecificColor8To8()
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

        // The index is written (alpha 1) where the mask pixel holds exactly the mask index, and
        // nothing changes elsewhere (alpha 0).
        string fs = @"
                #version 330 core

                in vec2 frag_txCoords;
                out vec4 out_color;
                uniform sampler2D u_mask;
                uniform float u_color;
                uniform int u_maskColor;

                void main() {
                    int index = int(round(texture(u_mask, frag_txCoords).r * 255.0));
                    out_color = vec4(u_color, 0.0, 0.0, index == u_maskColor ? 1.0 : 0.0);
                }";

        SetCodes(vs, fs);
    }

    public void SetColor(byte color)
    {
        Uniform1(GetUniformLocation(programId, "u_color"), color / 255f);
    }

    public void SetMaskTexture(IReadOnlyGLTexture8 mask)
    {
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, mask.Id);

        Uniform1(GetUniformLocation(programId, "u_mask"), 0);
    }

    public void SetMaskColor(byte maskColor)
    {
        // The cast selects the integer glUniform1i, since u_maskColor is an int and a float upload
        // to it would fail with a GL error; the shader rounds the sampled value back, so about
        // 0.0275 times 255 rounds to 7 and matches 7.
        Uniform1(GetUniformLocation(programId, "u_maskColor"), (int)maskColor);
    }
}
