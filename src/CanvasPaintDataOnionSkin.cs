/*
 * Supplies the textures and tints for drawing the frames before and after the selected one over
 * the canvas. Update looks up the root layer view textures of the neighbouring frames. Adding,
 * moving or removing a frame, changing the opacity setting or toggling visibility reruns Update
 * and raises EvLocalUpdated. The main and temporary-image paint data receive an instance through
 * SetOnionSkin.
 */
using System;
using System.Drawing;

namespace SpriteEditor;

internal class CanvasPaintDataOnionSkin
{
	public bool Enabled { get; private set; }
	public IReadOnlyGLTexture32 PrevTexture { get; private set; }
	/// <summary>
	/// The previous frame draws at 85% of the configured opacity with the PrevBlue tint; the next
	/// frame draws at full configured opacity with NextGreen.
	/// </summary>
	public float PrevAlpha => settings.FrameAnimation.OnionSkinOpacity * 0.85f;
	public float PrevBlue => 1f;
	public IReadOnlyGLTexture32 NextTexture { get; private set; }
	public float NextAlpha => settings.FrameAnimation.OnionSkinOpacity;
	public float NextGreen => 0.75f;
	public Rectangle DisplayRect => @base.ClippedDisplayRect;
	public RectangleF SrcRect => @base.ClippedSrcRect;
	public bool FlipH => @base.FlipH;
	public bool FlipV => @base.FlipV;
	public event Action EvLocalUpdated;

	private readonly CanvasPaintDataBase @base;

	private readonly EditorSettings settings;
	private readonly EditorSession session;
	private readonly UiStateManager uiStateManager;

	public CanvasPaintDataOnionSkin(CanvasPaintDataBase @base, ModelProvider models, ServiceProvider services) 
	{
		this.@base = @base;

		settings = models.Settings;
		session = models.Session;
		uiStateManager = services.UiStateManager;

		@base.Slot.EvFrameAdded += (_) => localUpdate();
		@base.Slot.EvFrameMoved += (_) => localUpdate();
		@base.Slot.EvFrameRemoved += (_) => localUpdate();
		settings.FrameAnimation.EvOnionSkinOpacityChanged += localUpdate;
		session.FrameAnimation.EvOnionSkinVisibleChanged += localUpdate;
	}

	public void Update()
	{
		ICanvas canvas = @base.Slot.Canvas;
		bool onionSkinVisible = session.FrameAnimation.OnionSkinVisible;
		bool isAnimating = uiStateManager.Modes.FrameAnimation.IsAnimating;

		// Onion skins are off during playback, so neighbours appear only while the animation is
		// stopped.
		if (canvas != null & onionSkinVisible && !isAnimating)
		{
			int currentIndex = canvas.FrameSelector.CurrentIndex;
			int[] hashes = canvas.Frames.GetFrameHashes();

			if (currentIndex > 0)
			{
				int hash = canvas.Frames.GetFrameInfoRootLayerID(hashes[currentIndex - 1]);
				PrevTexture = canvas.Layers.GetViewTexture(hash);
			}
			else
			{
				PrevTexture = null;
			}

			// The first frame has no previous and the last has no next: with three frames at index
			// 0, only frame 1 is loaded, and a single frame leaves both null so Enabled is false.
			if (currentIndex < hashes.Length - 1)
			{
				int hash = canvas.Frames.GetFrameInfoRootLayerID(hashes[currentIndex + 1]);
				NextTexture = canvas.Layers.GetViewTexture(hash);
			}
			else
			{
				NextTexture = null;
			}

			Enabled = (PrevTexture != null || NextTexture != null);
		}
		else
		{
			Enabled = false;
			PrevTexture = null;
			NextTexture = null;			
		}
	}

	private void localUpdate()
	{
		this.Update();
		EvLocalUpdated?.Invoke();
	}
}
