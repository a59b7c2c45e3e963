using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramFillMaskOutline8 : GLProgram
{
    public GLProgramFillMaskOutline8()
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

        // The inner outline of the mask: a masked pixel with at least one of its four neighbours
        // unmasked gets the index. Neighbours beyond the mask texture count as unmasked, so the
        // outline closes at its edges. Other pixels get alpha 0 and stay unchanged.
        string fs = @"
                #version 330 core

                in vec2 frag_txCoords;
                out vec4 out_color;
                uniform sampler2D u_mask;
                uniform float u_color;

                bool masked(ivec2 p, ivec2 size) {
                    if (p.x < 0 || p.y < 0 || p.x >= size.x || p.y >= size.y)
                        return false;
                    return texelFetch(u_mask, p, 0).r > 0.0;
                }

                void main() {
                    ivec2 size = textureSize(u_mask, 0);
                    ivec2 p = ivec2(floor(frag_txCoords * vec2(size)));
                    bool edge = masked(p, size) && (
                        !masked(p + ivec2(1, 0), size) || !masked(p - ivec2(1, 0), size) ||
                        !masked(p + ivec2(0, 1), size) || !masked(p - ivec2(0, 1), size));
                    out_color = vec4(u_color, 0.0, 0.0, edge ? 1.0 : 0.0);
                }";

        SetCodes(vs, fs);
    }

    public void SetColor(byte color)
    {
        Uniform1(GetUniformLocation(programId, "u_color"), color / 255f);
    }

    public void SetMaskTexture(IReadOnlyGLTexture8 mask)
    {
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, mask.Id);

        Uniform1(GetUniformLocation(programId, "u_mask"), 0);
    }
}
