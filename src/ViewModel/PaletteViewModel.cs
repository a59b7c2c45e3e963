/*
 * Groups the palette header and list view models, both built from the same arguments and sharing
 * one BindManager.
 */
using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.Domain.Command;
using SpriteEditor.Domain.Palette;
using SpriteEditor.Resources;

namespace SpriteEditor.ViewModel;

internal class PaletteViewModel
{
    public readonly PaletteHeaderViewModel HeaderViewModel;
    public readonly PaletteListViewModel ListViewModel;
    public readonly BindManager Bind;

    public PaletteViewModel(ViewModelArgs args)
    {
        Bind = args.BindManager;
        HeaderViewModel = new(args);
        ListViewModel = new(args);
    }
}
