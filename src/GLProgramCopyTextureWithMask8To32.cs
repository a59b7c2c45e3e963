/*
 * Draws the palette colours of an 8-bit index image into a 32-bit target, only where an 8-bit mask
 * is set. The textures sit on three fixed units: source on 0, palette on 1 and mask on 2.
 * SetSourceTextures and SetPalette each touch only their own units, so they can be called in
 * either order before drawing.
 */
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramCopyTextureWithMask8To32 : GLProgram
{
    public GLProgramCopyTextureWithMask8To32()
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

        // Source and mask share the coordinates. Where the mask is set (any nonzero value) the
        // palette colour of the source index replaces the target pixel; elsewhere nothing is
        // written.
        string fs = @"
                #version 330 core

                in vec2 frag_txCoords;
                out vec4 out_color;
                uniform sampler2D u_tx;
                uniform sampler2D u_mask;
                uniform sampler2D u_palette;

                void main() {
                    if (texture(u_mask, frag_txCoords).r <= 0.0)
                        discard;
                    int index = int(round(texture(u_tx, frag_txCoords).r * 255.0));
                    out_color = texelFetch(u_palette, ivec2(index, 0), 0);
                }";

        SetCodes(vs, fs);
    }

    public void SetSourceTextures(IReadOnlyGLTexture8 tx, IReadOnlyGLTexture8 mask)
    {
        // The mask goes on unit 2 so that it cannot displace the palette that SetPalette keeps on
        // unit 1.
        ActiveTexture(TextureUnit.Texture2);
        BindTexture(TextureTarget.Texture2D, mask.Id);
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, tx.Id);

        Uniform1(GetUniformLocation(programId, "u_tx"), 0);
        Uniform1(GetUniformLocation(programId, "u_mask"), 2);
    }

    public void SetPalette(IReadOnlyGLTexturePalette palette)
    {
        // An index read from the source, for example red 12/255, rounds to 12 and selects column
        // 12 of this one-row texture.
        ActiveTexture(TextureUnit.Texture1);
        BindTexture(TextureTarget.Texture2D, palette.ColorTexture.Id);
        // Unit 0 is made active again so that a later texture bind goes to the source unit rather
        // than replacing the palette.
        ActiveTexture(TextureUnit.Texture0);

        Uniform1(GetUniformLocation(programId, "u_palette"), 1);
    }
}
