/*
 * Moves the palette's main colour index down one row, treating the palette as a grid of
 * palette.Column entries per row. The column is kept. Nothing changes if the column count is not
 * positive, if there is no current canvas, or if the target index would be 256 or more.
 */
using SpriteEditor.Application.Command;

namespace SpriteEditor.Application
{
  internal class EditorCommandPaletteSelectDown : IEditorCommand
  {
    private Domain.Palette.PaletteState palette;

    public EditorCommandPaletteSelectDown(Domain.Palette.PaletteState palette)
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

      // With 16 columns, index 20 is column 4, row 1 and moves to 36. Index 250 would become 266,
      // so it stays put.
      int colunm = index % palette.Column;

      int row = index / palette.Column;
      row++;

      index = colunm + row * palette.Column;

      if(index < 256)
        args.CurrentCanvas.Palette.MainColorIndex = (byte)index;
    }
  }
}
