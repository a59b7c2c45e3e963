namespace SpriteEditor
{
	/// <summary>
	/// Renders toast messages (a text on a bordered box in the toast style) into textures and keeps
	/// one texture per text, so a toast shown on every frame of its slide-in is drawn only once.
	/// Changing the style drops the kept textures.
	/// </summary>
	class ToastTextureManager
	{
		private readonly float dpiScale;
		private readonly Font font;
		private readonly Dictionary<string, GLTexture32> textures = new();

		private SqStyleBox style = new();

		private Bitmap? dummyBmp;
		private Graphics? graphics;

		public SqStyleBox Style
		{
			get => style;
			set
			{
				style = value;
				Clear();
			}
		}

		public ToastTextureManager(float dpiScale, Font font)
		{
			this.dpiScale = dpiScale;
			this.font = font;
		}

		/// <summary>
		/// The texture of the text in the current style. It stays owned by this manager; callers
		/// only draw it.
		/// </summary>
		public GLTexture32 GetTexture(string text)
		{
			if (!textures.TryGetValue(text, out var texture))
			{
				texture = render(text);
				textures.Add(text, texture);
			}
			return texture;
		}

		public void Clear()
		{
			foreach (var texture in textures.Values)
				texture.Dispose();
			textures.Clear();
		}

		/// <summary>
		/// The box is the measured text plus a padding of 12 by 6 pixels at 100% scale on each side,
		/// with a one-pixel border.
		/// </summary>
		private GLTexture32 render(string text)
		{
			// The 1x1 bitmap only supplies a Graphics for MeasureString.
			if (graphics is null)
			{
				dummyBmp = new Bitmap(1, 1);
				graphics = Graphics.FromImage(dummyBmp);
			}

			var textSize = graphics.MeasureString(text, font);
			int padX = Brabenia.RoundI(12 * dpiScale);
			int padY = Brabenia.RoundI(6 * dpiScale);
			int width = Brabenia.Ceiling(textSize.Width) + padX * 2;
			int height = Brabenia.Ceiling(textSize.Height) + padY * 2;

			using var bmp = new Bitmap(width, height);
			using (var g = Graphics.FromImage(bmp))
			{
				g.Clear(style.Back.ToColor());
				using var pen = new Pen(style.Border.ToColor());
				g.DrawRectangle(pen, 0, 0, width - 1, height - 1);
				using var brush = new SolidBrush(style.Text.ToColor());
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
				g.DrawString(text, font, brush, padX, padY);
			}
			return new GLTexture32(bmp);
		}
	}
}
