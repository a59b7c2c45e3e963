/*
 * Moves the palette's main colour index one column right within its row, treating the palette as a
 * grid of palette.Column entries per row.
 */
using SpriteEditor.Application.Command;
using System.Linq;

namespace SpriteEditor.Application
{
  internal class EditorCommandPaletteSelectRight : IEditorCommand
  {
    private Domain.Palette.PaletteState palette;

    public EditorCommandPaletteSelectRight(Domain.Palette.PaletteState palette)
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

      // The column stops at the last column. With 10 columns, index 255 is column 5, row 25; the
      // move gives 256, which the clamp turns back into 255.
      colunm = Nztk.Min(colunm + 1, palette.Column - 1);

      index = Nztk.Clamp(colunm + row * palette.Column, 0, 255);

      args.CurrentCanvas.Palette.MainColorIndex = (byte)index;
    }
  }
}
