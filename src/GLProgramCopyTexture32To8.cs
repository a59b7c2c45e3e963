/*
 * Converts a 32-bit colour image into 8-bit palette indices by searching the palette for each
 * pixel on the GPU. SetData binds the image to unit 0 and the palette colour texture to unit 1,
 * and passes the palette length, which bounds the search loop; the chosen index comes out in the
 * red channel.
 */
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramCopyTexture32To8 : GLProgram
{
    public GLProgramCopyTexture32To8()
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

        // A fully transparent pixel becomes index 0, the transparent colour. Any other pixel takes
        // the nearest palette entry among 1 to 255 by squared RGBA distance; on a tie the lower
        // index wins.
        string fs = @"
                #version 330 core

                in vec2 frag_txCoords;
                out vec4 out_color;
                uniform sampler2D u_tx;
                uniform sampler2D u_palette;
                uniform int u_length;

                void main() {
                    vec4 c = texture(u_tx, frag_txCoords);
                    int best = 0;
                    if (c.a > 0.0) {
                        float bestDistance = 1e9;
                        for (int i = 1; i < u_length; i++) {
                            vec4 d = texelFetch(u_palette, ivec2(i, 0), 0) - c;
                            float distance = dot(d, d);
                            if (distance < bestDistance) {
                                bestDistance = distance;
                                best = i;
                            }
                        }
                    }
                    out_color = vec4(float(best) / 255.0, 0.0, 0.0, 1.0);
                }";

        // If the length is 1 or less the loop never runs, so every pixel becomes index 0. The
        // index is written as best / 255, so index 7 gives 7/255, which the round(r * 255) lookups
        // of the palette draws read back as 7.
        SetCodes(vs, fs);
    }

    public void SetData(IReadOnlyGLTexture32 tx, IReadOnlyGLTexturePalette palette)
    {
        ActiveTexture(TextureUnit.Texture1);
        BindTexture(TextureTarget.Texture2D, palette.ColorTexture.Id);
        ActiveTexture(TextureUnit.Texture0);
        // Unit 0 is bound last, so it is the active unit when the method returns.
        BindTexture(TextureTarget.Texture2D, tx.Id);

        Uniform1(GetUniformLocation(programId, "u_tx"), 0);
        Uniform1(GetUniformLocation(programId, "u_palette"), 1);
        Uniform1(GetUniformLocation(programId, "u_length"), palette.Length);
    }
}
