/*
 * Draws a region of a 32-bit source texture onto a 32-bit offscreen target through an alpha-blend
 * shader. First it copies the covered part of the target into the shared multi-use texture. Then
 * it draws one quad whose shader combines the source with that copy, with fixed-function blending
 * turned off. Control targets and non-32-bit targets throw, and a clipped area that comes out
 * empty draws nothing.
 */
namespace SpriteEditor;

using OpenTK.Graphics.OpenGL;
using System.Drawing;

internal class GLPaintFuncBlendTextureAlpha32To32 : GLPaintFunc {
	public GLPaintFuncBlendTextureAlpha32To32 () {
		this.vao = new GLVaoTextureBlend ();
		this.program = new GLProgramBlendTextureAlpha32To32 ();
	}

	private GLVaoTextureBlend vao;
	private GLProgramBlendTextureAlpha32To32 program;

	public void Run (GLPaintTargetInfo target, IReadOnlyGLTexture32 src, Rectangle distRect, Rectangle srcRect,
		GLDrawTextureOption option) {
		if (target.Type == GLPaintTargetType.Control) {
			throw new SqException (88341);
		}

		if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) {
			throw new SqException (80346);
		}

		var area = new DrawingArea (target.Size, src.Size, distRect, srcRect);
		if (area.IsEmpty) {
			return;
		}

		// OpenGL leaves it undefined to sample a texture while rendering into it, so the covered
		// target pixels are copied aside first. This must run before the VAO and program are
		// bound, because setupTexture switches render targets.
		this.setupTexture (target.Texture32, area);

		var dRect = area.DistRect;
		// Converts the clipped source rectangle to 0..1 texture coordinates. For example, Left 16
		// in a field 64 wide gives 0.25.
		var sRect = new RectangleF ((float)area.SrcRect.Left / area.SrcFieldSize.Width,
			(float)area.SrcRect.Top / area.SrcFieldSize.Height, (float)area.SrcRect.Width / area.SrcFieldSize.Width,
			(float)area.SrcRect.Height / area.SrcFieldSize.Height);
		// The copy fills only the top-left DistSize part of the multi-use texture, so this is the
		// fraction it covers. For example, 50 wide in a 128-wide texture gives 0.390625.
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
	/// Renders the target's DistRect into the multi-use texture at the origin. The caller's render
	/// target is saved and restored under the same key, so it is active again afterwards.
	/// </summary>
	private void setupTexture (GLTexture32 tx, DrawingArea area) {
		GLPaint.SetupMultiUseTexture32 (area.DistSize);
		GLPaint.SaveTarget ("_gl_func");
		GLPaint.SetTarget32 (GLPaint.MultiUseTexture32);
		GLPaint.CopyTexture32To32 (tx, 0, 0, area.DistRect);
		GLPaint.RestoreTarget ("_gl_func");
	}
}
