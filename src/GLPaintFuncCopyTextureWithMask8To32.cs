/*
 * Copies a region of an 8-bit texture onto a 32-bit target, handing the program an 8-bit mask
 * texture and a palette alongside the source. Blending is disabled, and non-32-bit targets throw.
 */
namespace SpriteEditor;

using OpenTK.Graphics.OpenGL;
using System.Drawing;

internal class GLPaintFuncCopyTextureWithMask8To32 : GLPaintFunc {
	public GLPaintFuncCopyTextureWithMask8To32 () {
		this.vao = new GLVaoTextureTrim ();
		this.program = new GLProgramCopyTextureWithMask8To32 ();
	}

	private GLVaoTextureTrim vao;
	private GLProgramCopyTextureWithMask8To32 program;

	public void Run (GLPaintTargetInfo target, IReadOnlyGLTexture8 src, IReadOnlyGLTexture8 mask, Rectangle distRect,
		Rectangle srcRect, IReadOnlyGLTexturePalette palette) {
		if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) {
			throw new SqException (89953);
		}

		// Source and mask share one set of texture coordinates built from src.Size, so their sizes
		// must be identical or an exception is raised.
		if (src.Size != mask.Size) {
			throw new SqException (89241);
		}

		this.vao.SetData (target, distRect, src.Size, srcRect, false, false);
		GL.BindVertexArray (this.vao.Id);
		GL.UseProgram (this.program.Id);
		GL.Disable (EnableCap.Blend);
		this.program.SetPalette (palette);
		this.program.SetSourceTextures (src, mask);
		GL.DrawElements (BeginMode.Triangles, this.vao.EboCount, DrawElementsType.UnsignedInt, 0);
	}
}
