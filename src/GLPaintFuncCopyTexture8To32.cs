/*
 * Copies a region of an 8-bit texture onto a 32-bit target, with the program given the palette to
 * look colors up. Blending is off, so destination pixels are replaced.
 */
namespace SpriteEditor;

using OpenTK.Graphics.OpenGL;
using System.Drawing;

internal class GLPaintFuncCopyTexture8To32 : GLPaintFunc {
	public GLPaintFuncCopyTexture8To32 () {
		this.vao = new GLVaoTextureTrim ();
		this.program = new GLProgramDrawTexture8To32 ();
	}

	private GLVaoTextureTrim vao;
	private GLProgramDrawTexture8To32 program;

	public void Run (GLPaintTargetInfo target, IReadOnlyGLTexture8 src, Rectangle distRect, Rectangle srcRect,
		IReadOnlyGLTexturePalette palette) {
		// Unlike most functions here, a non-32-bit target returns silently instead of throwing.
		if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) {
			return;
		}

		this.vao.SetData (target, distRect, src.Size, srcRect, false, false);
		GL.BindVertexArray (this.vao.Id);
		GL.UseProgram (this.program.Id);
		GL.Disable (EnableCap.Blend);
		this.program.SetPalette (palette);
		this.program.SetSourceTexture (src);
		GL.DrawElements (BeginMode.Triangles, this.vao.EboCount, DrawElementsType.UnsignedInt, 0);
	}
}
