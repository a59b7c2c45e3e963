/*
 * Draws a 32-bit straight-alpha texture onto a 32-bit target with an overall opacity. SetData
 * binds the texture to unit 0 and sets the opacity, which multiplies the texel alpha before the
 * colour is premultiplied.
 */
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramDrawTexture32To32 : GLProgram
{
    public GLProgramDrawTexture32To32()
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

        // Textures hold straight alpha; the output is premultiplied for the One, OneMinusSrcAlpha
        // blend, with the whole-image opacity applied to all four channels.
        string fs = @"
                #version 330 core

                in vec2 frag_txCoords;
                out vec4 out_color;
                uniform sampler2D u_tx;
                uniform float u_alpha;

                void main() {
                    vec4 c = texture(u_tx, frag_txCoords);
                    float a = c.a * u_alpha;
                    out_color = vec4(c.rgb * a, a);
                }";

        SetCodes(vs, fs);
    }

    public void SetData(IReadOnlyGLTexture32 tx, float alpha)
    {
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, tx.Id);

        Uniform1(GetUniformLocation(programId, "u_tx"), 0);
        // For a texel (1, 0, 0, 0.5) and alpha 0.5 the shader computes a = 0.25 and writes (0.25,
        // 0, 0, 0.25); alpha 0 writes all zeros.
        Uniform1(GetUniformLocation(programId, "u_alpha"), alpha);
    }
}
