using SpriteEditor.Domain;
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application
{
    /// <summary>
    /// The frame animation panel's services, built once. Both work on the main canvas.
    /// </summary>
    internal class FrameAppFactory
    {
        public readonly FrameListAppService List;
        public readonly FrameSelectionAppService Selection;

        public FrameAppFactory(EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
        {
            List = new FrameListAppService(domains.CanvasRegistry);
            Selection = new FrameSelectionAppService(domains.CanvasRegistry);
        }
    }
}
