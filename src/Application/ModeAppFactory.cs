/*
 * Builds the application services for editor modes from the shared factories and DI container.
 * AddSprite is created once and shared. Each Create call returns a new instance. The resize, grid,
 * shift-color and transform services read the current canvas in their constructors, so they should
 * be created when a mode is about to start.
 */
using SpriteEditor.Domain;
using SpriteEditor.Infrastructure;
namespace SpriteEditor.Application
{
    internal class ModeAppFactory
    {
        public readonly ModeAddSpriteAppService AddSprite;

        private EditorDomainFactory domains;
        private EditorServiceFactory services;
        private AppHelperFactory helpers;
        private DiContainer di;

        public ModeAppFactory(EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
        {
            this.domains = domains;
            this.services = services;
            this.helpers = helpers;
            this.di = di;

            this.AddSprite = new ModeAddSpriteAppService(domains, services, helpers, di);
        }

        public ModeCanvasResizeAppService CreateModeCanvasResizeAppService()
        {
            return new ModeCanvasResizeAppService(domains, services, helpers, di);
        }

        public ModeGridResizeAppService CreateModeGridResizeAppService()
        {
            return new ModeGridResizeAppService(domains, services);
        }

        public ModeLayoutSettingsAppService CreateModeLayoutSettingsAppService()
        {
            // Receives only the settings, context, dialog and layout helper, not the whole
            // factories.
            return new ModeLayoutSettingsAppService(domains.Settings, domains.Context, services.Dialog, helpers.Layout);
        }

        public ModeMarqueeShiftColorAppService CreateModeMarqueeShiftColorAppService()
        {
            return new ModeMarqueeShiftColorAppService(domains.Context, domains.Settings, domains.CanvasRegistry);
        }

        public ModeMarqueeTransformAppService CreateModeMarqueeTransformAppService()
        {
            return new ModeMarqueeTransformAppService(domains, services, helpers, di);
        }
    }
}
