/*
 * Gives view models read-only access to the current tool options. Each property reads
 * ToolOptionsAppService on every access, and EvChanged relays the service's change event so
 * readers know when to read again.
 */
using SpriteEditor.Application;
using System;

namespace SpriteEditor.ViewModel
{
	// ツールオプション要求してくるビューモデルが大量にいるので、もう直接持たせちゃう。
	internal class ToolOptionsGetter
	{
		public int Pen_LineWidth => toolOptions.PenLineWidth;
		public bool Pen_LineSmoothing => toolOptions.PenLineSmoothing;
		public int Eraser_LineWidth => toolOptions.EraserLineWidth;
		public bool Eraser_LineSmoothing => toolOptions.EraserLineSmoothing;
		public int Line_LineWidth => toolOptions.LineLineWidth;
		public int Shape_LineWidth => toolOptions.ShapeLineWidth;
		public bool Bucket_CurrentOnly => toolOptions.BucketCurrentOnly;
		public bool Bucket_OutlineFill => toolOptions.BucketOutlineFill;
		public bool Eyedropper_CurrentOnly => toolOptions.EyedropperCurrentOnly;
		public bool MagicWand_CurrentOnly => toolOptions.MagicWandCurrentOnly;
		public bool MagicWand_SelectAll => toolOptions.MagicWandSelectAll;
		public int MarqueePen_LineWidth => toolOptions.MarqueePenLineWidth;
		public bool Marquee_TransparentMode => toolOptions.MarqueeTransparentMode;

		public event Action? EvChanged;

		public ToolOptionsGetter(ToolOptionsAppService toolOptions)
		{
			this.toolOptions = toolOptions;
			// The service keeps a delegate that refers to this getter and is never unsubscribed,
			// so the getter stays reachable as long as the service does.
			toolOptions.EvChanged += () => EvChanged?.Invoke();
		}

		private ToolOptionsAppService toolOptions;
	}
}
