/*
 * Caches editor settings, localized default names and a DPI-scaled thumbnail size as plain
 * properties. The constructor subscribes setSettings to language, undo-limit, thumbnail-size and
 * marquee-transparent-mode changes, then calls it once so every property holds a current value
 * right after construction. Each recompute ends by raising EvChanged so consumers can re-read.
 */
namespace SpriteEditor;

using System;
using System.Drawing;

/// <summary>
/// Dpiスケールの適用と設定値を取得しやすくしたSettingsを提供するクラスです。
/// </summary>
class CanvasBaseSettingsProvider
{
	/// <summary>
	/// This is read from the session on each access rather than cached, so it can change without
	/// EvChanged firing.
	/// </summary>
	public Size SessionGridSize => session.Windows.SubNewCanvas.GridSize;

	public int UndoLimit { get; private set; }

	public string CanvasDefaultName { get; private set; } = "Canvas";

	public string LayerDefaultName { get; private set; } = "Layer";

	public string FolderDefaultName { get; private set; } = "Folder";

	public string FrameDefaultName { get; private set; } = "Frame";

	public string CopyText { get; private set; } = "Copy";

	public float AnimationSpeed { get; private set; }

	public Size SpriteThumbnailSize { get; private set; }

	/// <summary>
	/// <seealso cref="SessionToolOptions.MarqueeTransparentMode"/>
	/// </summary>
	public bool MarqueeTransparentMode { get; private set; }

	public event Action? EvChanged;
	private EditorDpi dpi;
	private EditorSettings settings;
	private EditorSession session;
	private EditorLanguage language;

	public CanvasBaseSettingsProvider(ModelProvider models)
	{
		this.dpi = models.Dpi;
		this.settings = models.Settings;
		this.session = models.Session;
		this.language = models.Language;
		this.language.EvChanged += this.setSettings;
		this.settings.CanvasEdit.EvUndoLimitChanged += this.setSettings;
		this.settings.SpriteAnimation.EvThumbnailSizeChanged += this.setSettings;
		this.session.ToolOptions.Common.EvMarqueeTransparentModeChanged += this.setSettings;
		this.setSettings();
	}

	/// <summary>
	/// Reloads every cached value, whichever of the four events fired, and then notifies
	/// subscribers.
	/// </summary>
	private void setSettings()
	{
		var th = this.settings.SpriteAnimation.ThumbnailSize;

		this.CanvasDefaultName = this.language.Root.Canvas.DefaultNames.Get("canvas");
		this.LayerDefaultName = this.language.Root.Canvas.DefaultNames.Get("layer");
		this.FolderDefaultName = this.language.Root.Canvas.DefaultNames.Get("folder");
		this.FrameDefaultName = this.language.Root.Canvas.DefaultNames.Get("frame");
		this.CopyText = this.language.Root.Canvas.DefaultNames.Get("copy");

		this.UndoLimit = this.settings.CanvasEdit.UndoLimit;
		// The thumbnail size is scaled per axis by the DPI factor through Nztk.RoundI. For
		// example, 64×48 at scale 1.5 gives 96×72.
		this.SpriteThumbnailSize = new Size(Nztk.RoundI(th.Width * this.dpi.Scale), Nztk.RoundI(th.Height * this.dpi.Scale));
		this.MarqueeTransparentMode = this.session.ToolOptions.Common.MarqueeTransparentMode;
		this.EvChanged?.Invoke();
	}
}
