using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramFillMaskOppositeColor32 : GLProgram
{
    public GLProgramFillMaskOppositeColor32()
    {
        // Location 1 addresses the source image, location 2 the mask.
        string vs = @"
                #version 330 core

                layout (location = 0) in vec3 at_pos;
                layout (location = 1) in vec2 at_srcCoords;
                layout (location = 2) in vec2 at_maskCoords;
                out vec2 frag_srcCoords;
                out vec2 frag_maskCoords;

                void main() {
                    gl_Position = vec4(at_pos, 1.0);
                    frag_srcCoords = at_srcCoords;
                    frag_maskCoords = at_maskCoords;
                }";

        // Where the mask is set (any nonzero value) the pixel is painted in the opposite (inverted)
        // colour of the source image, so it stands out against it; the opacity is the given alpha.
        // Unmasked pixels get alpha 0 and stay unchanged under blending.
        string fs = @"
                #version 330 core

                in vec2 frag_srcCoords;
                in vec2 frag_maskCoords;
                out vec4 out_color;
                uniform sampler2D u_src;
                uniform sampler2D u_mask;
                uniform float u_alpha;

                void main() {
                    vec4 c = texture(u_src, frag_srcCoords);
                    float masked = texture(u_mask, frag_maskCoords).r > 0.0 ? 1.0 : 0.0;
                    out_color = vec4(vec3(1.0) - c.rgb, masked * u_alpha);
                }";

        SetCodes(vs, fs);
    }

    public void SetData(IReadOnlyGLTexture32 src, IReadOnlyGLTexture8 mask, float alpha)
    {
        ActiveTexture(TextureUnit.Texture1);
        BindTexture(TextureTarget.Texture2D, mask.Id);
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, src.Id);

        Uniform1(GetUniformLocation(programId, "u_src"), 0);
        Uniform1(GetUniformLocation(programId, "u_mask"), 1);
        Uniform1(GetUniformLocation(programId, "u_alpha"), alpha);
    }
}
