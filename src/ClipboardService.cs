/*
 * Groups clipboard accessors for each kind of copied content and relays the update checker's
 * notifications through EvClipboardUpdated. GetContentType probes the kinds in a fixed order,
 * starting with sprites, and returns the first kind found, or Other if none matches.
 */
using System;

namespace SpriteEditor;

partial class ClipboardService
{
	public ClipboardServiceSpriteCopy Sprite = new();
	public ClipboardServicePaletteCopy Palette = new();
	public ClipboardServiceFrameCopy Frames = new();
	public ClipboardServiceLayerCopy Layers = new();
	public ClipboardServiceImageCopy Image = new();

	/// <summary>
	/// The no-op initial handler lets the event be raised without a null check.
	/// </summary>
	public event Action EvClipboardUpdated = () => { };

	private ClipboardServiceUpdateChecker updateChecker = new();


	public ClipboardService()
	{
		this.updateChecker.EvClipboardUpdated += () => { this.EvClipboardUpdated(); };
	}

	public ClipboardContentType GetContentType()
	{
		if (this.Sprite.Contains()) return ClipboardContentType.Sprites;

		if (this.Palette.Contains()) return ClipboardContentType.Palette;

		if (this.Frames.Contains()) return ClipboardContentType.Frames;

		if (this.Layers.Contains()) return ClipboardContentType.Layers;

		if (this.Image.Contains()) return ClipboardContentType.Image;

		return ClipboardContentType.Other;
	}
}
