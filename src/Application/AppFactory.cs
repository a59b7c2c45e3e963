/*
 * Builds the editor's shared domain, service and helper factories from the launch arguments and DI
 * container, then constructs each feature factory and service from them and exposes them as
 * readonly fields. The domain factory must come first, since the service factory is built from it
 * and the helper factory is built from both, and the feature factories need all three. Most
 * feature factories receive the same four objects; a few get only the parts they read. The modal
 * window factory is the one member not built in the constructor: it is created on first access.
 */
namespace SpriteEditor.Application
{
    using DataTransferObject;
    using Domain;
    using Infrastructure;
    using Common;

    internal class AppFactory
    {
        public readonly EditorStylePackFactory StylePacks;
        public readonly EditorAppFactory Editor;
        public readonly SettingsAppService Settings;
        public readonly Command.CommandAppFactory Command;
        public readonly CanvasAppFactory Canvas;
        public readonly CurrentToolAppService CurrentTool;
        public readonly PaletteAppFactory Palette;
        public readonly LayerAppFactory Layer;
        public readonly FrameAppFactory Frame;
        public readonly SpriteAppFactory Sprite;
        public readonly PreviewAppFactory Preview;
        public readonly StatusDisplayAppFactory StatusDisplay;
        public readonly ModeAppFactory Modes;

        /// <summary>
        /// Kept after construction only so that the lazily built modal window factory can use them.
        /// </summary>
        private EditorDomainFactory domains;
        private EditorServiceFactory services;
        private AppHelperFactory helpers;
        private DiContainer di;

        private LazyInitObject<ModalAppFactory> modalWindow = new();
        /// <summary>
        /// The first read builds the factory from the same domains, services and container as
        /// everything else, and later reads return that same instance.
        /// </summary>
        public ModalAppFactory ModalWindow => modalWindow.Get(() => new ModalAppFactory(domains, services, di));

        public AppFactory(EditorLaunchArgs args, DiContainer di)
        {
            this.di = di;
            // The domain factory gets its settings storage from the container as well as the
            // launch arguments.
            domains = new EditorDomainFactory(args, di.SettingsStorage);
            services = new EditorServiceFactory(domains, di);
            helpers = new AppHelperFactory(domains, services, di);

            // The style pack factory sees only the theme and settings domains, not the services or
            // helpers.
            StylePacks = new EditorStylePackFactory(domains.Theme, domains.Settings);
            Editor = new EditorAppFactory(domains, services, helpers, di);
            Settings = new SettingsAppService(domains, services, helpers, di);
            Command = new Command.CommandAppFactory(domains, services, helpers, di);
            Canvas = new CanvasAppFactory(domains, services, helpers, di);
            // The current-tool service wraps only the current-tool domain object.
            CurrentTool = new CurrentToolAppService(domains.CurrentTool);
            Palette = new PaletteAppFactory(domains, services, helpers, di);
            Layer = new LayerAppFactory(domains, services, helpers, di);
            Frame = new FrameAppFactory(domains, services, helpers, di);
            Sprite = new SpriteAppFactory(domains, services, helpers, di);
            Preview = new PreviewAppFactory(domains, services, helpers, di);
            StatusDisplay = new StatusDisplayAppFactory(domains, services);
            Modes = new ModeAppFactory(domains, services, helpers, di);
        }
    }
}
