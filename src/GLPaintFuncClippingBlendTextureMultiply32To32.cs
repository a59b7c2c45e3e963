/*
 * Draws a region of a 32-bit texture onto a 32-bit offscreen target with the clipping
 * multiply-blend shader. The target's covered pixels are first copied into the shared multi-use
 * texture, and the shader combines them with the source. Blending is disabled, so the shader's
 * output is written directly. Control targets and non-32-bit formats throw, and nothing happens
 * when the clipped area is empty.
 */
namespace SpriteEditor;

using OpenTK.Graphics.OpenGL;
using System.Drawing;

internal class GLPaintFuncClippingBlendTextureMultiply32To32 : GLPaintFunc {
	public GLPaintFuncClippingBlendTextureMultiply32To32 () {
		this.vao = new GLVaoTextureBlend ();
		this.program = new GLProgramClippingBlendTextureMultiply32To32 ();
	}

	private GLVaoTextureBlend vao;
	private GLProgramClippingBlendTextureMultiply32To32 program;

	public void Run (GLPaintTargetInfo target, IReadOnlyGLTexture32 src, Rectangle distRect, Rectangle srcRect,
		GLDrawTextureOption option) {
		if (target.Type == GLPaintTargetType.Control) {
			throw new SqException (84422);
		}

		if ((target.PixelFormat != GLPaintTargetPixelFormat.Bit32)) {
			throw new SqException (83468);
		}

		var area = new DrawingArea (target.Size, src.Size, distRect, srcRect);
		if (area.IsEmpty) {
			return;
		}

		// The background has to be read from a separate texture, because sampling the bound target
		// is undefined in OpenGL. This step swaps targets and restores them, so it precedes the
		// VAO and program setup.
		this.setupTexture (target.Texture32, area);

		var dRect = area.DistRect;
		// Maps the clipped source rectangle into 0..1 coordinates. For example, width 16 of a
		// 64-wide field gives 0.25.
		var sRect = new RectangleF ((float)area.SrcRect.Left / area.SrcFieldSize.Width,
			(float)area.SrcRect.Top / area.SrcFieldSize.Height, (float)area.SrcRect.Width / area.SrcFieldSize.Width,
			(float)area.SrcRect.Height / area.SrcFieldSize.Height);
		// Tells the shader how much of the multi-use texture the background copy covers. For
		// example, 30 of 64 gives 0.46875.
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
	/// Copies the target's DistRect into the multi-use texture starting at (0,0), between a save
	/// and a restore of the render target.
	/// </summary>
	private void setupTexture (GLTexture32 tx, DrawingArea area) {
		GLPaint.SetupMultiUseTexture32 (area.DistSize);
		GLPaint.SaveTarget ("_gl_func");
		GLPaint.SetTarget32 (GLPaint.MultiUseTexture32);
		GLPaint.CopyTexture32To32 (tx, 0, 0, area.DistRect);
		GLPaint.RestoreTarget ("_gl_func");
	}
}
