/*
 * Draws a region of a 32-bit texture onto a 32-bit offscreen target with the clipping alpha-blend
 * shader. The destination's covered pixels are first copied into the shared multi-use texture so
 * the shader can read them. The quad is then drawn with fixed-function blending disabled, and the
 * shader alone decides the result. Control targets and non-32-bit formats raise exceptions, and an
 * empty clipped area draws nothing.
 */
namespace SpriteEditor;

using OpenTK.Graphics.OpenGL;
using System.Drawing;

internal class GLPaintFuncClippingBlendTextureAlpha32To32 : GLPaintFunc {
	public GLPaintFuncClippingBlendTextureAlpha32To32 () {
		this.vao = new GLVaoTextureBlend ();
		this.program = new GLProgramClippingBlendTextureAlpha32To32 ();
	}

	private GLVaoTextureBlend vao;
	private GLProgramClippingBlendTextureAlpha32To32 program;

	public void Run (GLPaintTargetInfo target, IReadOnlyGLTexture32 src, Rectangle distRect, Rectangle srcRect,
		GLDrawTextureOption option) {
		if (target.Type == GLPaintTargetType.Control) {
			throw new SqException (84235);
		}

		if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) {
			throw new SqException (86342);
		}

		var area = new DrawingArea (target.Size, src.Size, distRect, srcRect);
		if (area.IsEmpty) {
			return;
		}

		// The destination cannot safely be sampled while it is bound for drawing, so a copy is
		// made first. The copy switches targets internally and restores them, so it has to come
		// before the VAO and program are bound.
		this.setupTexture (target.Texture32, area);

		var dRect = area.DistRect;
		// Turns pixel source bounds into normalized texture coordinates. For example, Top 8 in a
		// field 32 high gives 0.25.
		var sRect = new RectangleF ((float)area.SrcRect.Left / area.SrcFieldSize.Width,
			(float)area.SrcRect.Top / area.SrcFieldSize.Height, (float)area.SrcRect.Width / area.SrcFieldSize.Width,
			(float)area.SrcRect.Height / area.SrcFieldSize.Height);
		// Scales the background copy's size to the multi-use texture. For example, 100 of 256
		// pixels gives about 0.39.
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
	/// Fills the multi-use texture from the target's DistRect, placed at its origin, and puts the
	/// previous render target back afterwards.
	/// </summary>
	private void setupTexture (GLTexture32 tx, DrawingArea area) {
		GLPaint.SetupMultiUseTexture32 (area.DistSize);
		GLPaint.SaveTarget ("_gl_func");
		GLPaint.SetTarget32 (GLPaint.MultiUseTexture32);
		GLPaint.CopyTexture32To32 (tx, 0, 0, area.DistRect);
		GLPaint.RestoreTarget ("_gl_func");
	}
}
