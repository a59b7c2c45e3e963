/*
 * Draws a region of an 8-bit texture over a 32-bit target using a palette. It picks one of two
 * programs: one without a global alpha and one that also takes it. Standard alpha blending is on
 * for both.
 */
namespace SpriteEditor;

using OpenTK.Graphics.OpenGL;
using System.Drawing;

internal class GLPaintFuncDrawTexture8To32 : GLPaintFunc {
	public GLPaintFuncDrawTexture8To32 () {
		this.vao = new GLVaoTextureTrim ();
		this.program = new GLProgramDrawTexture8To32 ();
		this.programAlpha = new GLProgramDrawTextureWithAlpha8To32 ();
	}

	private GLVaoTextureTrim vao;
	private GLProgramDrawTexture8To32 program;
	private GLProgramDrawTextureWithAlpha8To32 programAlpha;

	public void Run (GLPaintTargetInfo target, IReadOnlyGLTexture8 src, Rectangle distRect, RectangleF srcRect,
		IReadOnlyGLTexturePalette palette, float alpha) {
		if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) {
			return;
		}

		// A fully transparent draw skips all GL work. A non-32-bit target, just above, also
		// returns quietly.
		if (alpha == 0f) {
			return;
		}

		this.vao.SetData (target, distRect, src.Size, srcRect, false, false);
		GL.BindVertexArray (this.vao.Id);
		// Only an alpha of exactly 1 uses the plain program. Every other value, including values
		// above 1, goes to the alpha program.
		if (alpha == 1f) {
			GL.UseProgram (this.program.Id);
		} else {
			GL.UseProgram (this.programAlpha.Id);
		}

		GL.Enable (EnableCap.Blend);
		// Here the source color is scaled by its own alpha, unlike the 32-bit draws that add the
		// shader output with factor One.
		GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
		if (alpha == 1f) {
			this.program.SetPalette (palette);
			this.program.SetSourceTexture (src);
		} else {
			this.programAlpha.SetPalette (palette);
			this.programAlpha.SetSourceTexture (src);
			this.programAlpha.SetAlpha (alpha);
		}

		GL.DrawElements (BeginMode.Triangles, this.vao.EboCount, DrawElementsType.UnsignedInt, 0);
	}
}
