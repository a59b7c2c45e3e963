/*
 * Moves the palette's main colour index one column left within its row, treating the palette as a
 * grid of palette.Column entries per row.
 */
using SpriteEditor.Application.Command;
using System.Linq;

namespace SpriteEditor.Application
{
  internal class EditorCommandPaletteSelectLeft : IEditorCommand
  {
    private Domain.Palette.PaletteState palette;

    public EditorCommandPaletteSelectLeft(Domain.Palette.PaletteState palette)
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

      // The column stops at 0: with 16 columns, index 35 becomes 34, while index 32, at column 0,
      // stays 32.
      colunm = Nztk.Max(colunm - 1, 0);

      index = Nztk.Clamp(colunm + row * palette.Column, 0, 255);

      args.CurrentCanvas.Palette.MainColorIndex = (byte)index;
    }
  }
}
