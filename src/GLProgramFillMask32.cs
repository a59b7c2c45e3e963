/*
 * Paints one RGBA colour through an 8-bit mask. Location 1 gives each pixel's mask coordinate, and
 * the fragment stage drops pixels whose mask value is zero. Both setters write uniforms of the
 * current program, so it must be in use. The mask stays bound on texture unit 0 only until another
 * bind there replaces it.
 */
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramFillMask32 : GLProgram
{
    public GLProgramFillMask32()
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

        // Where the mask is set (any nonzero value) the colour replaces the target pixel, alpha
        // included; elsewhere nothing is written.
        string fs = @"
                #version 330 core

                in vec2 frag_txCoords;
                out vec4 out_color;
                uniform sampler2D u_mask;
                uniform vec4 u_color;

                void main() {
                    if (texture(u_mask, frag_txCoords).r <= 0.0)
                        discard;
                    out_color = u_color;
                }";

        SetCodes(vs, fs);
    }

    public void SetColor(BrabeniaColor color)
    {
        Uniform4(GetUniformLocation(programId, "u_color"), color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
    }

    public void SetMaskTexture(IReadOnlyGLTexture8 mask)
    {
        // Unit 0 is left active afterwards, and the sampler uniform takes the unit number 0, not
        // the texture id.
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, mask.Id);

        Uniform1(GetUniformLocation(programId, "u_mask"), 0);
    }
}
