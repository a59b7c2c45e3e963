using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramDrawTextureAdjustColor32To32 : GLProgram
{
    public GLProgramDrawTextureAdjustColor32To32()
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

        // Tints the image: each colour is moved half way towards the given colour, so shapes stay
        // readable while the whole image takes on the tint (blue for the previous onion-skin frame,
        // green for the next). The output is premultiplied like the plain draw.
        string fs = @"
                #version 330 core

                in vec2 frag_txCoords;
                out vec4 out_color;
                uniform sampler2D u_tx;
                uniform float u_alpha;
                uniform vec3 u_color;

                void main() {
                    vec4 c = texture(u_tx, frag_txCoords);
                    vec3 rgb = mix(c.rgb, u_color, 0.5);
                    float a = c.a * u_alpha;
                    out_color = vec4(rgb * a, a);
                }";

        SetCodes(vs, fs);
    }

    public void SetData(IReadOnlyGLTexture32 tx, float alpha, float r, float g, float b)
    {
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, tx.Id);

        Uniform1(GetUniformLocation(programId, "u_tx"), 0);
        Uniform1(GetUniformLocation(programId, "u_alpha"), alpha);
        Uniform3(GetUniformLocation(programId, "u_color"), r, g, b);
    }
}
