using OpenTK.Graphics.OpenGL;
using static OpenTK.Graphics.OpenGL.GL;

namespace SpriteEditor;

/// <summary>
/// A linked shader program. Subclasses pass their GLSL sources to SetCodes in the constructor and
/// set their uniforms on programId after the program is in use.
/// </summary>
internal abstract class GLProgram
{
    protected int programId;

    public int Id => programId;

    /// <summary>
    /// Compiles both shaders and links them into programId. The shader objects are deleted once
    /// linked; the program keeps what it needs.
    /// </summary>
    protected void SetCodes(string vs, string fs)
    {
        int vertexShader = compile(ShaderType.VertexShader, vs);
        int fragmentShader = compile(ShaderType.FragmentShader, fs);

        programId = CreateProgram();
        AttachShader(programId, vertexShader);
        AttachShader(programId, fragmentShader);
        LinkProgram(programId);
        GetProgram(programId, GetProgramParameterName.LinkStatus, out int linked);

        DetachShader(programId, vertexShader);
        DetachShader(programId, fragmentShader);
        DeleteShader(vertexShader);
        DeleteShader(fragmentShader);

        if (linked == 0)
            throw new InvalidOperationException($"{GetType().Name}: link failed: {GetProgramInfoLog(programId)}");
    }

    private int compile(ShaderType type, string code)
    {
        int shader = CreateShader(type);
        ShaderSource(shader, code);
        CompileShader(shader);
        GetShader(shader, ShaderParameter.CompileStatus, out int compiled);
        if (compiled == 0)
            throw new InvalidOperationException($"{GetType().Name}: {type} compile failed: {GetShaderInfoLog(shader)}");
        return shader;
    }
}
