/*
 * Selects the pixels of a 32-bit image that match one RGBA colour and writes a palette index at
 * those places in an 8-bit target. SetMaskTexture binds the image on unit 0, and SetColor and
 * SetMaskColor set the index and the colour to match. All three must run while the program is in
 * use. Only the alpha of 1 or 0 from the fragment stage decides which pixels change.
 */
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramFillMaskWithSpecificColor32To8 : GLProgram
{
    public GLProgramFillMaskWithSpecificColor32To8()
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

        // The index is written (alpha 1) where the 32-bit mask pixel has exactly the mask colour in
        // all four channels, and nothing changes elsewhere (alpha 0). Channels are compared as
        // 0-255 integers.
        string fs = @"
                #version 330 core

                in vec2 frag_txCoords;
                out vec4 out_color;
                uniform sampler2D u_mask;
                uniform float u_color;
                uniform ivec4 u_maskColor;

                void main() {
                    ivec4 c = ivec4(round(texture(u_mask, frag_txCoords) * 255.0));
                    out_color = vec4(u_color, 0.0, 0.0, c == u_maskColor ? 1.0 : 0.0);
                }";

        SetCodes(vs, fs);
    }

    public void SetColor(byte color)
    {
        Uniform1(GetUniformLocation(programId, "u_color"), color / 255f);
    }

    public void SetMaskTexture(IReadOnlyGLTexture32 mask)
    {
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, mask.Id);

        Uniform1(GetUniformLocation(programId, "u_mask"), 0);
    }

    public void SetMaskColor(NztkColor maskColor)
    {
        // u_maskColor is an ivec4, so the integer overload is needed; a channel read as about
        // 0.502 rounds to 128 in the shader and matches 128 here.
        Uniform4(GetUniformLocation(programId, "u_maskColor"), (int)maskColor.R, (int)maskColor.G, (int)maskColor.B, (int)maskColor.A);
    }
}
