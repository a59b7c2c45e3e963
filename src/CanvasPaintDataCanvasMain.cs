/*
 * Chooses which layer texture the main canvas shows and exposes it with the geometry, flip and
 * background values a renderer reads. Update picks a root layer hash, either from the frame the
 * frame animation is playing on this canvas or from the layer selector's current root, and loads
 * that layer's view texture. The other getters forward to the shared base and background data.
 * Slot refreshes raise EvLocalUpdated, and so do frame-animation updates for this canvas in
 * animatable instances.
 */
using System;
using System.Drawing;

namespace SpriteEditor;

internal class CanvasPaintDataCanvasMain
{
	public bool Enabled => MainTexture != null;
	public IReadOnlyGLTexture32 MainTexture { get; private set; }
	public Rectangle MainDisplayRect => @base.ClippedDisplayRect;
	public RectangleF MainSrcRect => @base.ClippedSrcRect;
	public bool MainFlipH => @base.FlipH;
	public bool MainFlipV => @base.FlipV;
	public IReadOnlyGLTexture32 BgTexture => textures.CanvasBackground;
	public Rectangle BgViewport => bg.Viewport;
	public RectangleF BgDstRect => bg.DstRect;
	public CanvasPaintDataOnionSkin OnionSkin { get; private set; }
	public Rectangle OnionSkinDisplayRect => @base.ClippedDisplayRect;
	public RectangleF OnionSkinSrcRect => @base.ClippedSrcRect;
	public bool AntiAlias { get; private set; }
	public event Action EvLocalUpdated;

	private readonly CanvasPaintDataBase @base;
	private readonly CanvasPaintDataBackground bg;

	private readonly GeneralTextureProvider textures;
	private readonly UiStateManager uiStateManager;

	/// <summary>
	/// When false, the animation event is never subscribed and Update ignores the animated frame,
	/// so the canvas shows the selected root even during playback.
	/// </summary>
	private readonly bool animatable;

	public CanvasPaintDataCanvasMain(CanvasPaintDataBase @base, CanvasPaintDataBackground bg, ModelProvider models, ServiceProvider services, bool animatable)
	{
		{
			this.@base = @base;
			this.bg = bg;

			this.animatable = animatable;

			textures = services.Textures;
			uiStateManager = services.UiStateManager;

			@base.Slot.EvRefreshed += () => EvLocalUpdated?.Invoke();

			if (animatable)
			{
				uiStateManager.Modes.FrameAnimation.EvUpdated += localAnimationUpdate;
			}
		}
	}

	#region

	public void SetOnionSkin(CanvasPaintDataOnionSkin onionSkin)
	{
		OnionSkin = onionSkin;
	}

	#endregion

	#region

	public void Update()
	{
		// -1 means no layer was found; it also makes the code fall back to the selector root when
		// the frame index is out of range or the frame lookup yields -1.
		int hash = -1;

		if (@base.Canvas != null)
		{
			bool isPainting = uiStateManager.Modes.FrameAnimation.IsAnimating && uiStateManager.Modes.FrameAnimation.Canvas == @base.Canvas;

			if (animatable && isPainting)
			{
				int[] hashes = @base.Canvas.Frames.GetFrameHashes();

				if (uiStateManager.Modes.FrameAnimation.FrameIndex < hashes.Length)
				{
					int frameHash = hashes[uiStateManager.Modes.FrameAnimation.FrameIndex];
					hash = @base.Canvas.Frames.GetFrameInfoRootLayerID(frameHash);
				}
			}

			if (hash == -1 && @base.Canvas.LayerSelector.CurrentRoot != null)
			{
				hash = @base.Canvas.LayerSelector.CurrentRoot.Hash;
			}
		}

		if (hash != -1 && @base.Canvas != null)
		{
			MainTexture = @base.Canvas.Layers.GetViewTexture(hash);
			// Smoothing is on only at fractional zoom: scale 2.5 leaves remainder 0.5 and gives
			// true, while scale 3 gives false.
			AntiAlias = ((@base.Scale % 1f) != 0f);
		}
		else
		{
			MainTexture = null;
			AntiAlias = false;
		}
	}

	private void localUpdate()
	{
		this.Update();
		EvLocalUpdated?.Invoke();
	}

	private void localAnimationUpdate()
	{
		if (uiStateManager.Modes.FrameAnimation.IsAnimating && uiStateManager.Modes.FrameAnimation.Canvas == @base.Canvas)
		{
			localUpdate();
		}
	}

	#endregion
}
