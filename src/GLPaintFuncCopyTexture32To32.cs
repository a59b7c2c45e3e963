/*
 * Copies a region of a 32-bit texture onto a 32-bit target, taking srcRect as a float rectangle
 * and passing the flip options to the vertex data. Non-32-bit targets throw.
 */
namespace SpriteEditor;

using OpenTK.Graphics.OpenGL;
using System.Drawing;

internal class GLPaintFuncCopyTexture32To32 : GLPaintFunc {
	public GLPaintFuncCopyTexture32To32 () {
		this.vao = new GLVaoTextureTrim ();
		this.program32to32 = new GLProgramCopyTexture32To32 ();
	}

	private GLVaoTextureTrim vao;
	private GLProgramCopyTexture32To32 program32to32;

	public void Run (GLPaintTargetInfo target, IReadOnlyGLTexture32 src, Rectangle distRect, RectangleF srcRect,
		GLDrawTextureOption option) {
		if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) {
			throw new SqException (82441);
		}

		this.vao.SetData (target, distRect, src.Size, srcRect, option.FlipH, option.FlipV);
		GL.BindVertexArray (this.vao.Id);
		GL.UseProgram (this.program32to32.Id);
		// With blending disabled, source pixels, alpha included, overwrite the destination instead
		// of mixing with it.
		GL.Disable (EnableCap.Blend);
		this.program32to32.SetData (src);
		GL.DrawElements (BeginMode.Triangles, this.vao.EboCount, DrawElementsType.UnsignedInt, 0);
	}
}
