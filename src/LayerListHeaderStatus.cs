/*
 * Mirrors four properties of the current layer in the current root into bindable values for the
 * layer list header: alpha, blend mode, transparency lock and clipping. Whenever the canvas, root
 * or current layer changes, onCurrentLayerChanged re-reads all four for the new current layer.
 * Single-property events from the slot go to the matching update method, which writes only when
 * the event concerns the current layer. When there is no root, or the current layer is -1, the
 * bound values are left as they were.
 */
#nullable enable

namespace SpriteEditor
{
	internal class LayerListHeaderStatus
	{
		private ReadOnlyCanvasSlot current;

		private ICanvas? c { get => current.Canvas; }

		public readonly BindingObject<float> Alpha = new BindingObject<float>();
		public readonly BindingObject<BlendMode> BlendMode = new BindingObject<BlendMode>();
		public readonly BindingObject<bool> IsTransparentLocked = new BindingObject<bool>();
		public readonly BindingObject<bool> IsClipping = new BindingObject<bool>();

		public LayerListHeaderStatus(ReadOnlyCanvasSlot current)
		{
			this.current = current;

			current.EvChanged += onCurrentLayerChanged;
			current.EvCurrentRootChanged += onCurrentLayerChanged;
			current.EvCurrentLayerInCurrentRootChanged += onCurrentLayerChanged;
			current.EvLayerAlphaChanged += updateAlpha;
			current.EvLayerBlendModeChanged += updateBlendMode;
			current.EvPaperIsTransparentLockedChanged += updatePaperIsTransparentLocked;
			current.EvLayerIsClippingChanged += updateIsClipping;
		}

		/// <summary>
		/// Reads each property straight from the layer data and routes it through the same update
		/// methods the property events use, so the current-layer checks live in one place.
		/// </summary>
		private void onCurrentLayerChanged()
		{
			if (c!.LayerSelector.CurrentRoot == null)
			{
				return;
			}
			if (c.LayerSelector.CurrentRoot.CurrentLayer == -1)
			{
				return;
			}
			var hash = c.LayerSelector.CurrentRoot.CurrentLayer;

			updateBlendMode(hash, c.Layers.GetLayerInfoBlendMode(hash));
			updateAlpha(hash, c.Layers.GetLayerInfoAlpha(hash));
			updatePaperIsTransparentLocked(hash, c.Layers.GetLayerInfoPaperIsTransparentLocked(hash));
			updateIsClipping(hash, c.Layers.GetLayerInfoIsClipping(hash));
		}

		private void updateAlpha(int layerHash, float alpha)
		{
			if (c!.LayerSelector.CurrentRoot == null)
			{
				return;
			}
			if (c.LayerSelector.CurrentRoot.CurrentLayer == -1)
			{
				return;
			}
			// An event for any other layer is dropped, so for example an alpha change on an
			// unselected layer never reaches the header.
			if (layerHash == c.LayerSelector.CurrentRoot.CurrentLayer)
			{
				Alpha.SetValue(alpha);
			}
		}

		private void updateBlendMode(int layerHash, BlendMode blendMode)
		{
			if (c!.LayerSelector.CurrentRoot == null)
			{
				return;
			}
			if (c.LayerSelector.CurrentRoot.CurrentLayer == -1)
			{
				return;
			}
			if (layerHash == c.LayerSelector.CurrentRoot.CurrentLayer)
			{
				BlendMode.SetValue(blendMode);
			}
		}

		private void updatePaperIsTransparentLocked(int layerHash, bool isTransparentLocked)
		{
			if (c!.LayerSelector.CurrentRoot == null)
			{
				return;
			}
			if (c.LayerSelector.CurrentRoot.CurrentLayer == -1)
			{
				return;
			}
			if (layerHash == c.LayerSelector.CurrentRoot.CurrentLayer)
			{
				IsTransparentLocked.SetValue(isTransparentLocked);
			}
		}

		private void updateIsClipping(int layerHash, bool isClipping)
		{
			if (c!.LayerSelector.CurrentRoot == null)
			{
				return;
			}
			if (c.LayerSelector.CurrentRoot.CurrentLayer == -1)
			{
				return;
			}
			if (layerHash == c.LayerSelector.CurrentRoot.CurrentLayer)
			{
				IsClipping.SetValue(isClipping);
			}
		}
	}
}
