/*
 * Computes the panel-space outline the canvas would have after the pending canvas-size change, so
 * it can be shown while that mode is on. Toggling the mode or changing its margin values reruns
 * Update and raises EvLocalUpdated.
 */
using System;
using System.Drawing;

namespace SpriteEditor;

internal class CanvasPaintDataModeCanvasSize
{
	public bool Enabled { get; private set; }
	public Rectangle DisplayBounds { get; private set; }
	public event Action EvLocalUpdated;

	private readonly CanvasPaintDataBase @base;
	private readonly UiStateManagerCanvasEditGroup uiStateManagerGroup;

	public CanvasPaintDataModeCanvasSize(CanvasPaintDataBase @base, UiStateManagerCanvasEditGroup uiStateManagerGroup)
	{
		this.@base = @base;
		this.uiStateManagerGroup = uiStateManagerGroup;

		uiStateManagerGroup.Modes.CanvasSize.EvEnabledChanged += localUpdate;
		uiStateManagerGroup.Modes.CanvasSize.EvValuesChanged += localUpdate;
	}

	public void Update()
	{
		bool flg = uiStateManagerGroup.Modes.CanvasSize.Enabled;

		if (@base.Canvas != null & flg)
		{
			UiStateManagerCanvasEditGroupModeCanvasSize uiState = uiStateManagerGroup.Modes.CanvasSize;
			// The margins extend the canvas on each side: a 32x32 canvas with Left 4, Right 2, Top
			// 0 and Bottom 8 gives (-4, 0, 38, 40) in canvas units, which is then converted and
			// cut to the panel.
			int x = -uiState.Left;
			int y = -uiState.Top;
			int w = uiState.Left + @base.Canvas.Size.Width + uiState.Right;
			int h = uiState.Top + @base.Canvas.Size.Height + uiState.Bottom;
			Rectangle srcRect = @base.ConvertUnitFromCanvasToPanel(new(x, y, w, h));
			Rectangle trgRect = new(Point.Empty, @base.PanelSize);

			Enabled = true;
			DisplayBounds = Rectangle.Intersect(srcRect, trgRect);
		}
		else
		{
			Enabled = false;
			DisplayBounds = Rectangle.Empty;
		}
	}

	private void localUpdate()
	{
		this.Update();
		EvLocalUpdated?.Invoke();
	}
}
