/*
 * Paints one RGBA colour over everything the mask leaves free. Location 1 carries mask coordinates
 * that can run past 0..1 when the drawn quad is larger than the mask. Pixels there are painted
 * without sampling the mask at all.
 */
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramReverseFillMask32 : GLProgram
{
    public GLProgramReverseFillMask32()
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
        // past 0..1) and the unmasked pixels inside it get the colour; masked pixels are not
        // written.
        string fs = @"
                #version 330 core

                in vec2 frag_txCoords;
                out vec4 out_color;
                uniform sampler2D u_mask;
                uniform vec4 u_color;

                void main() {
                    bool outside = any(lessThan(frag_txCoords, vec2(0.0))) || any(greaterThanEqual(frag_txCoords, vec2(1.0)));
                    if (!outside && texture(u_mask, frag_txCoords).r > 0.0)
                        discard;
                    out_color = u_color;
                }";

        SetCodes(vs, fs);
    }

    public void SetData(BrabeniaColor color, IReadOnlyGLTexture8 mask)
    {
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, mask.Id);

        Uniform1(GetUniformLocation(programId, "u_mask"), 0);
        // Both uniforms go to the program in use, so it must be current. The mask sampler gets
        // unit 0, where the mask was just bound, and each colour channel is scaled from 0-255 to
        // 0..1.
        Uniform4(GetUniformLocation(programId, "u_color"), color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
    }
}
