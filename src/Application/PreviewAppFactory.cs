using SpriteEditor.Domain;
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application
{
    /// <summary>
    /// The preview panel's services, built once. Both work on the main canvas.
    /// </summary>
    internal class PreviewAppFactory
    {
        public readonly PreviewInteractionAppService Interaction;
        public readonly PreviewOperationAppService Operation;

        public PreviewAppFactory(EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
        {
            Interaction = new PreviewInteractionAppService(domains, services, helpers, di);
            Operation = new PreviewOperationAppService(domains.CanvasRegistry, services.Canvas.PreviewCamera);
        }
    }
}
