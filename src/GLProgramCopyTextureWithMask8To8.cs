using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramCopyTextureWithMask8To8 : GLProgram
{
    public GLProgramCopyTextureWithMask8To8()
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

        // The source index is written with alpha 1 where the mask is set (any nonzero value) and
        // alpha 0 elsewhere, so blending leaves unmasked target pixels as they were. Inside the
        // mask index 0 is copied too.
        string fs = @"
                #version 330 core

                in vec2 frag_txCoords;
                out vec4 out_color;
                uniform sampler2D u_tx;
                uniform sampler2D u_mask;

                void main() {
                    float masked = texture(u_mask, frag_txCoords).r > 0.0 ? 1.0 : 0.0;
                    out_color = vec4(texture(u_tx, frag_txCoords).r, 0.0, 0.0, masked);
                }";

        SetCodes(vs, fs);
    }

    public void SetSourceTextures(IReadOnlyGLTexture8 tx, IReadOnlyGLTexture8 mask)
    {
        ActiveTexture(TextureUnit.Texture2);
        BindTexture(TextureTarget.Texture2D, mask.Id);
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, tx.Id);

        Uniform1(GetUniformLocation(programId, "u_tx"), 0);
        Uniform1(GetUniformLocation(programId, "u_mask"), 2);
    }
}
