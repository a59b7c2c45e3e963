/*
 * Picks the palette index under the cursor while the button is held, both on press and on drag.
 * Each pick sets the palette's main colour index and shows the index and its surface colour in the
 * footer. Releasing the button, or pressing another one, finishes the action. All of the sampling
 * rules are in suckUp.
 */
namespace SpriteEditor
{
	internal class CanvasEditActionEyedropper : ICanvasEditButtonAction
	{
		#region ■イベント
		public event Action<ICanvasEditButtonAction> EvFinished = a => { };
		#endregion

		#region ■公開フィールド
		public bool ReferCurrentLayerOnly;
		#endregion

		#region ■非公開フィールド
		private CanvasEditOperationArguments args;
		#endregion

		#region ■コンストラクタ
		public CanvasEditActionEyedropper(CanvasEditOperationArguments args)
		{
			this.args = args;
		}
		#endregion

		#region ■メソッド
		public void OnStart(CanvasEditMouseActionStartArgs e)
		{
			args.Workspace.SetCursor(GuiCursorType.Eyedropper);
			args.Workspace.StartOperation();
		}
		public void OnEnd(CanvasEditActionEndReason reason)
		{
			args.Workspace.SetCursor(GuiCursorType.Default);
			args.Workspace.EndOperation();
		}
		public void MouseDown(CanvasEditMouseActionArgs e)
		{
			// With no canvas the event is ignored and the action stays active.
			if (e.Canvas == null) { return; }
			var index = suckUp(e.Canvas, e.CanvasPx);
			// A result of -1 means nothing was sampled, so the footer is left unchanged.
			if (index != -1)
			{
				var surfaceColor = e.Canvas.Palette.GetSurfaceColor(index);
				args.UiState.MainWindowFooter.Set_Cursor_PaletteItem(e.CanvasPx, index, surfaceColor);
			}
		}
		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			if (e.Canvas == null) { return; }
			var index = suckUp(e.Canvas, e.CanvasPx);
			if (index != -1)
			{
				var surfaceColor = e.Canvas.Palette.GetSurfaceColor(index);
				args.UiState.MainWindowFooter.Set_Cursor_PaletteItem(e.CanvasPx, index, surfaceColor);
			}
		}
		public void MouseUp(CanvasEditMouseActionArgs e)
		{
			EvFinished.Invoke(this);
		}
		public void OtherMouseDown(CanvasEditMouseActionArgs e)
		{
			EvFinished.Invoke(this);
		}
		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{

		}

		/// <summary>
		/// Returns a palette index, or -1 when nothing can be sampled, such as when there is no
		/// current root. A point outside the canvas selects and returns 0. In current-layer mode
		/// only a shown Paper layer is read; otherwise -1 is returned and the palette is not
		/// touched. In the other mode, the first shown Paper layer in GetLayerHashes order that has
		/// a non-zero pixel wins. If no layer has one, the result is 0.
		/// </summary>
		private int suckUp(ICanvas canvas, Point pt)
		{
			if (canvas == null) { return -1; }
			if (canvas.LayerSelector.CurrentRoot == null) { return -1; }
			if (pt.X < 0 || pt.X >= canvas.Size.Width || pt.Y < 0 || pt.Y >= canvas.Size.Height) { canvas.Palette.MainColorIndex = 0; return 0; }

			if (ReferCurrentLayerOnly)
			{
				var layer = canvas.LayerSelector.CurrentRoot.CurrentLayer;
				if (canvas.Layers.GetLayerInfoLayerType(layer) == LayerType.Paper && canvas.Layers.GetLayerInfoShown(layer))
				{
					var pixel = canvas.Layers.GetPixelByBaseImage(layer, pt);
					canvas.Palette.MainColorIndex = pixel;
					return pixel;
				}
			}
			else
			{
				var root = canvas.LayerSelector.CurrentRoot.Hash;
				foreach (var layer in canvas.Layers.GetLayerHashes(root))
				{
					if (canvas.Layers.GetLayerInfoLayerType(layer) == LayerType.Paper && canvas.Layers.GetLayerInfoShown(layer))
					{
						var pixel = canvas.Layers.GetPixelByBaseImage(layer, pt);
						if (pixel != 0)
						{
							canvas.Palette.MainColorIndex = pixel;
							return pixel;
						}
					}
				}

				canvas.Palette.MainColorIndex = 0;
				return 0;
			}
			return -1;
		}
		#endregion
	}
}
