/*
 * Remaps every pixel of an 8-bit indexed image through a lookup table. The source is read on
 * texture unit 0 and the table on unit 1. The looked-up index is written with alpha 1, so every
 * covered pixel is replaced. For example, source index 5 takes the red value of table texel (5,
 * 0).
 */
using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

internal class GLProgramRemapTexture8To8 : GLProgram
{
    public GLProgramRemapTexture8To8()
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

        // Each source index i is replaced by entry i of the 256 x 1 remapping table.
        string fs = @"
                #version 330 core

                in vec2 frag_txCoords;
                out vec4 out_color;
                uniform sampler2D u_tx;
                uniform sampler2D u_map;

                void main() {
                    int index = int(round(texture(u_tx, frag_txCoords).r * 255.0));
                    out_color = vec4(texelFetch(u_map, ivec2(index, 0), 0).r, 0.0, 0.0, 1.0);
                }";

        SetCodes(vs, fs);
    }

    public void SetSourceTexture(IReadOnlyGLTexture8 tx)
    {
        ActiveTexture(TextureUnit.Texture0);
        BindTexture(TextureTarget.Texture2D, tx.Id);

        Uniform1(GetUniformLocation(programId, "u_tx"), 0);
    }

    public void SetRemappingObject(RearrangementObject remapObj)
    {
        ActiveTexture(TextureUnit.Texture1);
        BindTexture(TextureTarget.Texture2D, remapObj.Texture.Id);
        // Unit 0 is made active again, so a later bind through unit 0, as in SetSourceTexture,
        // cannot replace the table bound on unit 1.
        ActiveTexture(TextureUnit.Texture0);

        Uniform1(GetUniformLocation(programId, "u_map"), 1);
    }
}
