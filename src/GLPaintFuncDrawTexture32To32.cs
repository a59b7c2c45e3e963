/*
 * Draws a region of a 32-bit texture over a 32-bit target with blending enabled, passing
 * option.Alpha to the program and the flip options to the vertex data. Non-32-bit targets throw.
 */
namespace SpriteEditor;

using OpenTK.Graphics.OpenGL;
using System.Drawing;

internal class GLPaintFuncDrawTexture32To32 : GLPaintFunc {
	public GLPaintFuncDrawTexture32To32 () {
		this.vao = new GLVaoTextureTrim ();
		this.program = new GLProgramDrawTexture32To32 ();
	}

	private GLVaoTextureTrim vao;
	private GLProgramDrawTexture32To32 program;

	public void Run (GLPaintTargetInfo target, IReadOnlyGLTexture32 src, Rectangle distRect, RectangleF srcRect,
		GLDrawTextureOption option) {
		if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) {
			throw new SqException (81865);
		}

		this.vao.SetData (target, distRect, src.Size, srcRect, option.FlipH, option.FlipV);
		GL.BindVertexArray (this.vao.Id);
		GL.UseProgram (this.program.Id);
		GL.Enable (EnableCap.Blend);
		// One and OneMinusSrcAlpha form the over operator for premultiplied colors. The shader's
		// output is added unscaled, and the destination keeps one minus the output alpha; for
		// example, alpha 0.25 keeps 75% of it.
		GL.BlendFunc(BlendingFactorSrc.One, BlendingFactorDest.OneMinusSrcAlpha);
		this.program.SetData (src, option.Alpha);
		GL.DrawElements (BeginMode.Triangles, this.vao.EboCount, DrawElementsType.UnsignedInt, 0);
	}
}
