/*
 * Builds the sprite panel's five services once and hands them out as read-only fields. Info and
 * the player's interaction both take helpers.SpritePlayback, so the play state shown and the
 * player's view come from the same helper. List, Selection and PlayerOperation each reach the main
 * canvas through the registry, and zooming goes through services.Canvas.SpriteCamera.
 */
using SpriteEditor.Domain;
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application
{
    /// <summary>
    /// The sprite animation panel's and the sprite player's services, built once. All of them work
    /// on the main canvas.
    /// </summary>
    internal class SpriteAppFactory
    {
        public readonly SpriteInfoAppService Info;
        public readonly SpriteListAppService List;
        public readonly SpriteSelectionAppService Selection;
        public readonly SpritePlayerInteractionAppService PlayerInteraction;
        public readonly SpritePlayerOperationAppService PlayerOperation;

        public SpriteAppFactory(EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
        {
            Info = new SpriteInfoAppService(helpers.SpritePlayback);
            List = new SpriteListAppService(domains.CanvasRegistry);
            Selection = new SpriteSelectionAppService(domains.CanvasRegistry);
            PlayerInteraction = new SpritePlayerInteractionAppService(domains, services, helpers, di);
            PlayerOperation = new SpritePlayerOperationAppService(domains.CanvasRegistry, services.Canvas.SpriteCamera);
        }
    }
}
