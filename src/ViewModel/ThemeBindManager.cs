/*
 * Gives views one place to subscribe to theme styles. The constructor wraps each of the eleven
 * style packs from EditorStylePackFactory in its own ThemeAdapter, each per-area method binds a
 * sender's callback to one adapter, and Release removes that sender from all of them. A bound
 * sender receives the current pack at once and again whenever that pack raises EvChanged, until
 * Release is called for it.
 */
using SpriteEditor.DataTransferObject;
using System;

namespace SpriteEditor.ViewModel
{
	internal class ThemeBindManager
	{
		/// <summary>
		/// Each adapter subscribes to its pack's EvChanged at construction, so every factory
		/// property must return a non-null pack.
		/// </summary>
		public ThemeBindManager(EditorStylePackFactory factory)
		{
			commonAdapter = new(factory.Common);
			mainBodyAdapter = new(factory.MainBody);
			mainFooterAdapter = new(factory.MainFooter);
			canvasEditAdapter = new(factory.CanvasEdit);
			colorPickerAdapter = new(factory.ColorPicker);
			paletteAdapter = new(factory.Palette);
			layerListAdapter = new(factory.LayerList);
			frameAnimationAdapter = new(factory.FrameAnimation);
			spriteAnimationAdapter = new(factory.SpriteAnimation);
			spritePlayerAdapter = new(factory.SpritePlayer);
			previewAdapter = new(factory.Preview);
		}

		/// <summary>
		/// Unbinding from an adapter the sender never bound to does nothing, so one call clears a
		/// sender from whichever areas it used. Without this call, the callbacks stay in the
		/// adapters and keep being invoked on theme changes.
		/// </summary>
		public void Release(object sender)
		{
			commonAdapter.Unbind(sender);
			mainBodyAdapter.Unbind(sender);
			mainFooterAdapter.Unbind(sender);
			canvasEditAdapter.Unbind(sender);
			colorPickerAdapter.Unbind(sender);
			paletteAdapter.Unbind(sender);
			layerListAdapter.Unbind(sender);
			frameAnimationAdapter.Unbind(sender);
			spriteAnimationAdapter.Unbind(sender);
			spritePlayerAdapter.Unbind(sender);
			previewAdapter.Unbind(sender);
		}

		/// <summary>
		/// Binding the same sender twice to one area keeps only the first callback; to replace it,
		/// call Release and then bind again.
		/// </summary>
		public void Common(object sender, Action<SqStylePackCommon> callback)
		{
			commonAdapter.Bind(sender, callback);
		}

		public void MainBody(object sender, Action<SqStylePackMainBody> callback)
		{
			mainBodyAdapter.Bind(sender, callback);
		}

		public void MainFooter(object sender, Action<SqStylePackFooter> callback)
		{
			mainFooterAdapter.Bind(sender, callback);
		}

		public void CanvasEdit(object sender, Action<SqStylePackCanvasEdit> callback)
		{
			canvasEditAdapter.Bind(sender, callback);
		}

		public void ColorPicker(object sender, Action<SqStylePackColorPicker> callback)
		{
			colorPickerAdapter.Bind(sender, callback);
		}

		public void Palette(object sender, Action<SqStylePackPalette> callback)
		{
			paletteAdapter.Bind(sender, callback);
		}

		public void LayerList(object sender, Action<SqStylePackLayerList> callback)
		{
			layerListAdapter.Bind(sender, callback);
		}

		public void FrameAnimation(object sender, Action<SqStylePackFrameAnimation> callback)
		{
			frameAnimationAdapter.Bind(sender, callback);
		}

		public void SpriteAnimation(object sender, Action<SqStylePackSpriteAnimation> callback)
		{
			spriteAnimationAdapter.Bind(sender, callback);
		}

		public void SpritePlayer(object sender, Action<SqStylePackSpritePlayer> callback)
		{
			spritePlayerAdapter.Bind(sender, callback);
		}

		public void Preview(object sender, Action<SqStylePackPreview> callback)
		{
			previewAdapter.Bind(sender, callback);
		}

		private ThemeAdapter<SqStylePackCommon> commonAdapter;
		private ThemeAdapter<SqStylePackMainBody> mainBodyAdapter;
		/// <summary>
		/// The pack type here is SqStylePackFooter; the matching method is MainFooter.
		/// </summary>
		private ThemeAdapter<SqStylePackFooter> mainFooterAdapter;
		private ThemeAdapter<SqStylePackCanvasEdit> canvasEditAdapter;
		private ThemeAdapter<SqStylePackColorPicker> colorPickerAdapter;
		private ThemeAdapter<SqStylePackPalette> paletteAdapter;
		private ThemeAdapter<SqStylePackLayerList> layerListAdapter;
		private ThemeAdapter<SqStylePackFrameAnimation> frameAnimationAdapter;
		private ThemeAdapter<SqStylePackSpriteAnimation> spriteAnimationAdapter;
		private ThemeAdapter<SqStylePackSpritePlayer> spritePlayerAdapter;
		private ThemeAdapter<SqStylePackPreview> previewAdapter;
	}
}
