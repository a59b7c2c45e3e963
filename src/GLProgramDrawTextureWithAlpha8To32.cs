/*
 * Draws an 8-bit palette-index texture onto a 32-bit target through the palette, scaled by an
 * opacity. Source, palette and opacity are set by three separate calls: SetSourceTexture uses unit
 * 0, SetPalette uses unit 1 and SetAlpha sets the u_alpha uniform, so any one can change without
 * the others.
 */
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramDrawTextureWithAlpha8To32 : GLProgram
{
    public GLProgramDrawTextureWithAlpha8To32()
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

        // As the plain palette draw, with the palette colour's alpha scaled by the whole-image
        // opacity.
        string fs = @"
                #version 330 core

                in vec2 frag_txCoords;
                out vec4 out_color;
                uniform sampler2D u_tx;
                uniform sampler2D u_palette;
                uniform float u_alpha;

                void main() {
                    int index = int(round(texture(u_tx, frag_txCoords).r * 255.0));
                    vec4 c = texelFetch(u_palette, ivec2(index, 0), 0);
                    out_color = vec4(c.rgb, c.a * u_alpha);
                }";

        SetCodes(vs, fs);
    }

    public void SetSourceTexture(IReadOnlyGLTexture8 tx)
    {
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, tx.Id);

        Uniform1(GetUniformLocation(programId, "u_tx"), 0);
    }

    public void SetPalette(IReadOnlyGLTexturePalette palette)
    {
        ActiveTexture(TextureUnit.Texture1);
        BindTexture(TextureTarget.Texture2D, palette.ColorTexture.Id);
        ActiveTexture(TextureUnit.Texture0);

        Uniform1(GetUniformLocation(programId, "u_palette"), 1);
    }

    /// <summary>
    /// Only the alpha is scaled, and the colour is not premultiplied: a palette entry (1, 1, 1, 1)
    /// at alpha 0.4 comes out as (1, 1, 1, 0.4), and an entry with alpha 0 stays at 0.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        Uniform1(GetUniformLocation(programId, "u_alpha"), alpha);
    }
}
