/*
 * Draws into an 8-bit target using a 32-bit texture as a mask. The program receives a single byte
 * value and a mask color, and source-alpha blending lets its output alpha decide how much of each
 * target pixel is replaced. Non-8-bit targets throw.
 */
namespace SpriteEditor;

using OpenTK.Graphics.OpenGL;
using System.Drawing;

internal class GLPaintFuncFillMaskWithSpecificColor32To8 : GLPaintFunc {
	public GLPaintFuncFillMaskWithSpecificColor32To8 () {
		this.vao = new GLVaoTextureTrim ();
		this.program = new GLProgramFillMaskWithSpecificColor32To8 ();
	}

	private GLVaoTextureTrim vao;
	private GLProgramFillMaskWithSpecificColor32To8 program;

	public void Run (GLPaintTargetInfo target, IReadOnlyGLTexture32 mask, Rectangle dstRect, Rectangle srcRect,
		byte color, NztkColor maskColor) {
		if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8) {
			throw new SqException (87062);
		}

		// Texture coordinates are built from the mask's size, because the mask is the only texture
		// sampled here.
		this.vao.SetData (target, dstRect, mask.Size, srcRect, false, false);
		GL.BindVertexArray (this.vao.Id);
		GL.UseProgram (this.program.Id);
		GL.Enable (EnableCap.Blend);
		GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
		this.program.SetColor (color);
		this.program.SetMaskTexture (mask);
		this.program.SetMaskColor (maskColor);
		GL.DrawElements (BeginMode.Triangles, this.vao.EboCount, DrawElementsType.UnsignedInt, 0);
	}
}
