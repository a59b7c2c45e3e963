/*
 * Moves the palette's main colour index up one row in a grid of palette.Column entries per row,
 * keeping the column.
 */
using SpriteEditor.Application.Command;
using System.Linq;

namespace SpriteEditor.Application
{
  internal class EditorCommandPaletteSelectUp : IEditorCommand
  {
    private Domain.Palette.PaletteState palette;

    public EditorCommandPaletteSelectUp(Domain.Palette.PaletteState palette)
    {
      this.palette = palette;
    }

    public void Execute(EditorCommandArgs args)
    {
      if (palette.Column <= 0)
        return;

      if (args.CurrentCanvas == null)
        return;

      int index = args.CurrentCanvas.Palette.MainColorIndex;

      int colunm = index % palette.Column;

      int row = index / palette.Column;
      // The row stops at 0: with 16 columns, index 37 moves to 21, while index 5 is already on row
      // 0 and stays 5.
      row = Nztk.Max(row - 1, 0);

      index = Nztk.Clamp(colunm + row * palette.Column, 0, 255);

      args.CurrentCanvas.Palette.MainColorIndex = (byte)index;
    }
  }
}
