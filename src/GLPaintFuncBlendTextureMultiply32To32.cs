/*
 * Draws a region of a 32-bit source texture onto a 32-bit offscreen target through a
 * multiply-blend shader. The target's covered pixels are first copied into the shared multi-use
 * texture, and the shader reads them alongside the source. Fixed-function blending stays off, so
 * the shader's output replaces the target pixels. Control targets and non-32-bit targets throw,
 * and an empty clipped area returns without drawing.
 */
namespace SpriteEditor;

using OpenTK.Graphics.OpenGL;
using System.Drawing;

internal class GLPaintFuncBlendTextureMultiply32To32 : GLPaintFunc {
	public GLPaintFuncBlendTextureMultiply32To32 () {
		this.vao = new GLVaoTextureBlend ();
		this.program = new GLProgramBlendTextureMultiply32To32 ();
	}

	private GLVaoTextureBlend vao;
	private GLProgramBlendTextureMultiply32To32 program;

	public void Run (GLPaintTargetInfo target, IReadOnlyGLTexture32 src, Rectangle distRect, Rectangle srcRect,
		GLDrawTextureOption option) {
		if (target.Type == GLPaintTargetType.Control) {
			throw new SqException (85821);
		}

		if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) {
			throw new SqException (81235);
		}

		var area = new DrawingArea (target.Size, src.Size, distRect, srcRect);
		if (area.IsEmpty) {
			return;
		}

		// The background must be copied before the quad is drawn, since OpenGL does not define
		// reading a texture that is also the current render target. setupTexture also changes
		// targets, so it runs before any binding here.
		this.setupTexture (target.Texture32, area);

		var dRect = area.DistRect;
		// Normalizes the clipped source rectangle by the source field size. For example, a width
		// of 32 in a 128-wide field gives 0.25.
		var sRect = new RectangleF ((float)area.SrcRect.Left / area.SrcFieldSize.Width,
			(float)area.SrcRect.Top / area.SrcFieldSize.Height, (float)area.SrcRect.Width / area.SrcFieldSize.Width,
			(float)area.SrcRect.Height / area.SrcFieldSize.Height);
		// Gives the shader the share of the multi-use texture holding the background copy. For
		// example, height 40 in a 64-high texture gives 0.625.
		var dSize = new RectangleF (0, 0, (float)area.DistSize.Width / GLPaint.MultiUseTexture32.Width,
			(float)area.DistSize.Height / GLPaint.MultiUseTexture32.Height);
		this.vao.SetData (target, dRect, sRect, dSize, option.FlipH, option.FlipV);

		GL.BindVertexArray (this.vao.Id);
		GL.UseProgram (this.program.Id);
		GL.Disable (EnableCap.Blend);
		this.program.SetSourceTexture (src, GLPaint.MultiUseTexture32);
		this.program.SetAlpha (option.Alpha);
		GL.DrawElements (BeginMode.Triangles, this.vao.EboCount, DrawElementsType.UnsignedInt, 0);
	}

	/// <summary>
	/// Copies DistRect of the target to (0,0) of the multi-use texture, with the current target
	/// saved and restored around the copy.
	/// </summary>
	private void setupTexture (GLTexture32 tx, DrawingArea area) {
		GLPaint.SetupMultiUseTexture32 (area.DistSize);
		GLPaint.SaveTarget ("_gl_func");
		GLPaint.SetTarget32 (GLPaint.MultiUseTexture32);
		GLPaint.CopyTexture32To32 (tx, 0, 0, area.DistRect);
		GLPaint.RestoreTarget ("_gl_func");
	}
}
