/*
 * Converts a whole 32-bit texture into an 8-bit target by drawing one quad that covers the full
 * target and samples the full source. The program receives the source and the palette for the
 * color mapping. Blending is off, and only 8-bit targets are accepted.
 */
namespace SpriteEditor;

using OpenTK.Graphics.OpenGL;
using System.Drawing;

internal class GLPaintFuncConvert32To8 : GLPaintFunc {
	public GLPaintFuncConvert32To8 () {
		this.vao = new GLVaoTextureTrim ();
		this.program = new GLProgramCopyTexture32To8 ();
	}

	private GLVaoTextureTrim vao;
	private GLProgramCopyTexture32To8 program;

	public void Run (GLPaintTargetInfo target, IReadOnlyGLTexture32 src, IReadOnlyGLTexturePalette palette) {
		if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8) {
			throw new SqException (87422);
		}

		// Both rectangles span their full textures, so a source whose size differs from the target
		// is stretched to fit, with no flipping.
		this.vao.SetData (target, new Rectangle (0, 0, target.Width, target.Height), src.Size,
			new Rectangle (0, 0, src.Width, src.Height), false, false);
		GL.BindVertexArray (this.vao.Id);
		GL.UseProgram (this.program.Id);
		GL.Disable (EnableCap.Blend);
		this.program.SetData (src, palette);
		GL.DrawElements (BeginMode.Triangles, this.vao.EboCount, DrawElementsType.UnsignedInt, 0);
	}
}
