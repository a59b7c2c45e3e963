using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramReverseFillMask8 : GLProgram
{
    public GLProgramReverseFillMask8()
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

        // Fills what the mask does not cover: the area outside the mask's rectangle (coordinates
        // past 0..1) and the unmasked pixels inside it get the index with alpha 1; masked pixels
        // get alpha 0 and stay unchanged.
        string fs = @"
                #version 330 core

                in vec2 frag_txCoords;
                out vec4 out_color;
                uniform sampler2D u_mask;
                uniform float u_color;

                void main() {
                    bool outside = any(lessThan(frag_txCoords, vec2(0.0))) || any(greaterThanEqual(frag_txCoords, vec2(1.0)));
                    bool masked = !outside && texture(u_mask, frag_txCoords).r > 0.0;
                    out_color = vec4(u_color, 0.0, 0.0, masked ? 0.0 : 1.0);
                }";

        SetCodes(vs, fs);
    }

    public void SetData(byte color, IReadOnlyGLTexture8 mask)
    {
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, mask.Id);

        Uniform1(GetUniformLocation(programId, "u_mask"), 0);
        Uniform1(GetUniformLocation(programId, "u_color"), color / 255f);
    }
}
