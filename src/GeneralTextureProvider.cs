/*
 * Owns a 2×2 checkerboard texture for the canvas background and rebuilds it whenever GL becomes
 * ready or the background settings change, raising EvUpdated after each rebuild.
 */
using System;
using System.Drawing;

namespace SpriteEditor
{
	class GeneralTextureProvider
	{
		GLTexture32? canvasBackground;

		public IReadOnlyGLTexture32? CanvasBackground { get { return this.canvasBackground; } }

		EditorSettingsCanvasEdit settings;

		public event Action EvUpdated = ()=> {};

		public GeneralTextureProvider(EditorSettings _settings)
		{
			settings = _settings.CanvasEdit;
			GLPaint.EvInitialized += this.update;
			settings.EvBackgroundPatternChanged += this.update;
			settings.EvDisplayedBackgroundChanged += this.update;
			this.update();
		}
		public void Dispose()
		{
			this.canvasBackground?.Dispose();
		}

		private void update()
		{
			// Nothing is built before GL is initialized; the EvInitialized subscription triggers
			// the first build later.
			if (!GLPaint.IsInitialized) { return; }

			GLTextureOption defaultTextureOptions = new GLTextureOption(
				OpenTK.Graphics.OpenGL.TextureWrapMode.Repeat,//常に指定した範囲をリピートするもの
				OpenTK.Graphics.OpenGL.TextureWrapMode.Repeat
			);
			{
				this.canvasBackground?.Dispose();
				this.canvasBackground = new GLTexture32(new Size(2, 2), defaultTextureOptions);
				GLPaint.SetTarget32(canvasBackground);
				// The whole tile is filled with colour A, then cells (1,0) and (0,1) with colour
				// B, which leaves A on the diagonal; repeat wrapping tiles this 2×2 pattern across
				// any area.
				GLPaint.FillRect32(0, 0, canvasBackground.Width, canvasBackground.Height
					, this.settings.BackgroundPattern.A, false);
				GLPaint.FillRect32(1, 0, 1, 1, this.settings.BackgroundPattern.B, false);
				GLPaint.FillRect32(0, 1, 1, 1, this.settings.BackgroundPattern.B, false);
			}
			this.EvUpdated();
		}
	}
}
