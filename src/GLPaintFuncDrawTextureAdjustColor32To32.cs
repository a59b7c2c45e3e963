/*
 * Draws a region of a 32-bit texture over a 32-bit target like the plain 32-bit draw. The program
 * additionally receives r, g and b values along with option.Alpha to adjust colors. Non-32-bit
 * targets throw.
 */
namespace SpriteEditor;

using OpenTK.Graphics.OpenGL;
using System.Drawing;

internal class GLPaintFuncDrawTextureAdjustColor32To32 : GLPaintFunc {
	public GLPaintFuncDrawTextureAdjustColor32To32 () {
		this.vao = new GLVaoTextureTrim ();
		this.program = new GLProgramDrawTextureAdjustColor32To32 ();
	}

	private GLVaoTextureTrim vao;
	private GLProgramDrawTextureAdjustColor32To32 program;

	public void Run (GLPaintTargetInfo target, IReadOnlyGLTexture32 src, Rectangle distRect, RectangleF srcRect,
		float r, float g, float b, GLDrawTextureOption option) {
		if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) {
			throw new SqException (87535);
		}

		this.vao.SetData (target, distRect, src.Size, srcRect, option.FlipH, option.FlipV);
		GL.BindVertexArray (this.vao.Id);
		GL.UseProgram (this.program.Id);
		GL.Enable (EnableCap.Blend);
		// Uses the same One, OneMinusSrcAlpha operator as the plain 32-bit draw, so the program's
		// output alpha alone sets how much of the destination remains.
		GL.BlendFunc(BlendingFactorSrc.One, BlendingFactorDest.OneMinusSrcAlpha);
		this.program.SetData (src, option.Alpha, r, g, b);
		GL.DrawElements (BeginMode.Triangles, this.vao.EboCount, DrawElementsType.UnsignedInt, 0);
	}
}
