/*
 * Draws a 32-bit texture into distRect of a 32-bit target using GLVaoTextureTile vertex data. That
 * data is built from the viewport and distRect, and the plain 32-to-32 copy program draws it with
 * blending off.
 */
namespace SpriteEditor;

using OpenTK.Graphics.OpenGL;
using System.Drawing;

internal class GLPaintFuncCopyTextureTiling32To32 : GLPaintFunc {
	public GLPaintFuncCopyTextureTiling32To32 () {
		this.vao = new GLVaoTextureTile ();
		this.program = new GLProgramCopyTexture32To32 ();
	}

	private GLVaoTextureTile vao;
	private GLProgramCopyTexture32To32 program;

	public void Run (GLPaintTargetInfo target, IReadOnlyGLTexture32 src, Rectangle viewport, RectangleF distRect) {
		if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) {
			throw new SqException (81954);
		}

		// No source rectangle is given: the VAO receives only the viewport and destination, and
		// flipping is always off.
		this.vao.SetData (target, viewport, distRect, false, false);
		GL.BindVertexArray (this.vao.Id);
		GL.UseProgram (this.program.Id);
		GL.Disable (EnableCap.Blend);
		this.program.SetData (src);
		GL.DrawElements (BeginMode.Triangles, this.vao.EboCount, DrawElementsType.UnsignedInt, 0);
	}
}
