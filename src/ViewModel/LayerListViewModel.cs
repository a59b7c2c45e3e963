/*
 * Groups the header, menu and list view models of the layer panel. All three are built from the
 * same args, so they share one bind manager and the same application services.
 */
using Infrastructure=SpriteEditor.Infrastructure;
using Application =  SpriteEditor.Application;

namespace SpriteEditor.ViewModel
{
    internal class LayerListViewModel
    {
        public readonly LayerListHeaderViewModel HeaderViewModel;
        public readonly LayerListMenuViewModel MenuViewModel;
        public readonly LayerListListViewModel ListViewModel;

        public readonly BindManager Bind;

        public LayerListViewModel(ViewModelArgs args)
        {
            HeaderViewModel = new(args);
            MenuViewModel = new(args);
            ListViewModel = new(args);

            Bind = args.BindManager;
        }
    }
}
