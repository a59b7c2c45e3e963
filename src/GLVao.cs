using OpenTK.Graphics.OpenGL;

namespace SpriteEditor;

/// <summary>
/// Vertex array with one vertex buffer and one index buffer. Every vertex starts with its position
/// (location 0, vec3); subclasses add further float attributes at locations 1, 2, ...
/// Positions are given in target pixels and turned into clip space over the whole target, whose
/// size is also set as the viewport. VAOs belong to the context that made them.
/// </summary>
internal abstract class GLVao
{
    private readonly int vao, vbo, ebo;
    private int eboCount;

    private float targetWidth, targetHeight;
    private bool bottomUp;

    public int Id => vao;

    /// <summary>
    /// Number of indices uploaded by the last SetData.
    /// </summary>
    public int EboCount => eboCount;

    /// <summary>
    /// attributeSizes lists the component counts of the attributes after the position.
    /// </summary>
    protected GLVao(params int[] attributeSizes)
    {
        vao = GL.GenVertexArray();
        vbo = GL.GenBuffer();
        ebo = GL.GenBuffer();

        GL.BindVertexArray(vao);
        GL.BindBuffer(BufferTarget.ArrayBuffer, vbo);
        GL.BindBuffer(BufferTarget.ElementArrayBuffer, ebo);

        int floats = 3;
        foreach (var size in attributeSizes)
            floats += size;
        int stride = floats * sizeof(float);

        GL.VertexAttribPointer(0, 3, VertexAttribPointerType.Float, false, stride, 0);
        GL.EnableVertexAttribArray(0);
        int offset = 3;
        for (int i = 0; i < attributeSizes.Length; i++)
        {
            GL.VertexAttribPointer(i + 1, attributeSizes[i], VertexAttribPointerType.Float, false, stride, offset * sizeof(float));
            GL.EnableVertexAttribArray(i + 1);
            offset += attributeSizes[i];
        }

        GL.BindVertexArray(0);
    }

    /// <summary>
    /// Sets the viewport to the whole target and records its size for X and Y.
    /// </summary>
    protected void SetTarget(GLPaintTargetInfo target)
    {
        var size = target.Size;
        targetWidth = size.Width;
        targetHeight = size.Height;
        // A control's window has its origin at the bottom, while pixel coordinates start at the
        // top. Texture rows start at the top like the texture data, so they are not flipped.
        bottomUp = target.Type == GLPaintTargetType.Control;
        GL.Viewport(0, 0, size.Width, size.Height);
    }

    /// <summary>
    /// Target pixel x to clip space: 0 is the left edge, Width the right edge.
    /// </summary>
    protected float X(float x) => x / targetWidth * 2f - 1f;

    /// <summary>
    /// Target pixel y to clip space: 0 is the top row of the target.
    /// </summary>
    protected float Y(float y) => bottomUp ? 1f - y / targetHeight * 2f : y / targetHeight * 2f - 1f;

    protected void SetBuffers(float[] vertices, uint[] indices)
    {
        GL.BindVertexArray(vao);
        GL.BindBuffer(BufferTarget.ArrayBuffer, vbo);
        GL.BufferData(BufferTarget.ArrayBuffer, vertices.Length * sizeof(float), vertices, BufferUsageHint.DynamicDraw);
        GL.BindBuffer(BufferTarget.ElementArrayBuffer, ebo);
        GL.BufferData(BufferTarget.ElementArrayBuffer, indices.Length * sizeof(uint), indices, BufferUsageHint.DynamicDraw);
        eboCount = indices.Length;
    }

    /// <summary>
    /// Two triangles over four vertices given in the order top-left, top-right, bottom-right,
    /// bottom-left.
    /// </summary>
    protected static readonly uint[] QuadIndices = { 0, 1, 2, 2, 3, 0 };

    /// <summary>
    /// Indices 0..count-1, for lines and strips that use the vertices in order.
    /// </summary>
    protected static uint[] SequentialIndices(int count)
    {
        var indices = new uint[count];
        for (int i = 0; i < count; i++)
            indices[i] = (uint)i;
        return indices;
    }
}
