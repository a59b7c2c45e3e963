using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramClippingBlendTextureMultiply32To32 : GLProgram
{
    public GLProgramClippingBlendTextureMultiply32To32()
    {
        // Location 1 addresses the source, location 2 the copy of the destination held in the
        // multi-use texture.
        string vs = @"
                #version 330 core

                layout (location = 0) in vec3 at_pos;
                layout (location = 1) in vec2 at_srcCoords;
                layout (location = 2) in vec2 at_dstCoords;
                out vec2 frag_srcCoords;
                out vec2 frag_dstCoords;

                void main() {
                    gl_Position = vec4(at_pos, 1.0);
                    frag_srcCoords = at_srcCoords;
                    frag_dstCoords = at_dstCoords;
                }";

        // Clipping with multiply: the destination colour is multiplied by the source by the source
        // alpha, and the destination alpha is kept, so nothing shows outside the drawn area.
        string fs = @"
                #version 330 core

                in vec2 frag_srcCoords;
                in vec2 frag_dstCoords;
                out vec4 out_color;
                uniform sampler2D u_src;
                uniform sampler2D u_dst;
                uniform float u_alpha;

                void main() {
                    vec4 s = texture(u_src, frag_srcCoords);
                    vec4 d = texture(u_dst, frag_dstCoords);
                    float sa = s.a * u_alpha;
                    out_color = vec4(mix(d.rgb, d.rgb * s.rgb, sa), d.a);
                }";

        SetCodes(vs, fs);
    }

    public void SetSourceTexture(IReadOnlyGLTexture32 src, IReadOnlyGLTexture32 dst)
    {
        ActiveTexture(TextureUnit.Texture1);
        BindTexture(TextureTarget.Texture2D, dst.Id);
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, src.Id);

        Uniform1(GetUniformLocation(programId, "u_src"), 0);
        Uniform1(GetUniformLocation(programId, "u_dst"), 1);
    }

    /// <summary>
    /// Layer opacity, 0 to 1; it scales the source alpha.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        Uniform1(GetUniformLocation(programId, "u_alpha"), alpha);
    }
}
