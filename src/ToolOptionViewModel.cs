/*
 * Backs the tool options panel. It tracks the current tool, is enabled only in normal editor mode,
 * and writes each option change straight to the shared tool options settings. Each setter assigns
 * one property and does no checking of its own.
 */
using SpriteEditor.Application;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class ToolOptionViewModel
	{
		public readonly BindManager Bind;
		private CurrentToolAppService currentTool;
		private ToolOptionsAppService toolOptions;

		private EditorStatusNotifierAppService editorStatus;

		public readonly BindingObject<bool> Enabled = new();
		public readonly BindingObject<Tools> CurrentTool = new();

		public ToolOptionViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;

			currentTool = args.App.CurrentTool;
			currentTool.EvChanged += setCurrentTool;

			// Not subscribed to; this class only writes options and never reads them back.
			toolOptions = args.App.Settings.ToolOptions;

			editorStatus = args.App.Editor.StatusNotifier;
			editorStatus.EvModeChanged += setEnabled;
			setEnabled();

			// Both bindings are seeded after their events are hooked, so they start with current
			// values.
			setCurrentTool();
		}

		private void setEnabled()
		{
			Enabled.SetValue(editorStatus.IsModeNormal);
		}

		private void setCurrentTool()
		{
			CurrentTool.SetValue(currentTool.Current);
		}

		// 操作メソッド

		public void Pen_SetLineWidth(int value)
		{
			// The width is passed as given; zero or negative values are not rejected here.
			toolOptions.PenLineWidth = value;
		}

		public void Pen_SetLineSmoothing(bool value)
		{
			toolOptions.PenLineSmoothing = value;
		}



		public void Eraser_SetLineWidth(int value)
		{
			toolOptions.EraserLineWidth = value;
		}

		public void Eraser_SetLineSmoothing(bool value)
		{
			toolOptions.EraserLineSmoothing = value;
		}



		public void Line_SetLineWidth(int value)
		{
			toolOptions.LineLineWidth = value;
		}



		public void Shape_SetLineWidth(int value)
		{
			toolOptions.ShapeLineWidth = value;
		}



		public void Bucket_SetReferCurrentLayerOnly(bool value)
		{
			// The setter name differs from the property it writes, BucketCurrentOnly; the
			// Eyedropper and MagicWand setters follow the same pattern.
			toolOptions.BucketCurrentOnly = value;
		}

		public void Bucket_SetOutlineFill(bool value)
		{
			toolOptions.BucketOutlineFill = value;
		}



		public void Eyedropper_SetReferCurrentLayerOnly(bool value)
		{
			toolOptions.EyedropperCurrentOnly = value;
		}



		public void MagicWand_SetReferCurrentLayerOnly(bool value)
		{
			toolOptions.MagicWandCurrentOnly = value;
		}

		public void MagicWand_SetSelectAll(bool value)
		{
			toolOptions.MagicWandSelectAll = value;
		}



		public void Marquee_SetTransparentMode(bool value)
		{
			toolOptions.MarqueeTransparentMode = value;
		}



		public void MarqueePen_SetLineWidth(int value)
		{
			toolOptions.MarqueePenLineWidth = value;
		}
	}
}
