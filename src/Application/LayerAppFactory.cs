/*
 * Builds the four layer services on the registry's shared main canvas slot, so the header, the
 * list, the toggles and the selection all see one canvas.
 */
using SpriteEditor.Domain;
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application
{
    /// <summary>
    /// The layer panel's services, built once. All of them work on the main canvas.
    /// </summary>
    internal class LayerAppFactory
    {
        public readonly CurrentLayerAppService Current;
        public readonly LayerListAppService List;
        public readonly LayerOperationAppService Operation;
        public readonly LayerSelectionAppService Selection;

        public LayerAppFactory(EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
        {
            Current = new CurrentLayerAppService(domains.CanvasRegistry);
            // Unlike the current-layer service, the list service reads nothing when built and
            // sends its first list only when a slot event fires.
            List = new LayerListAppService(domains.CanvasRegistry);
            Operation = new LayerOperationAppService(domains.CanvasRegistry);
            Selection = new LayerSelectionAppService(domains.CanvasRegistry);
        }
    }
}
