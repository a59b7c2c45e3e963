using SpriteEditor.Domain;

namespace SpriteEditor.Application
{
    /// <summary>
    /// The status bar services: one to read it, and one setter for each panel that writes to it.
    /// </summary>
    internal class StatusDisplayAppFactory
    {
        public readonly StatusDisplayGetterAppService Getter;
        public readonly StatusDisplaySetterForColorPickerAppService ColorPicker;
        public readonly StatusDisplaySetterForPaletteAppService Palette;

        public StatusDisplayAppFactory(EditorDomainFactory domains, EditorServiceFactory services)
        {
            Getter = new StatusDisplayGetterAppService(services.StatusDisplay);
            ColorPicker = new StatusDisplaySetterForColorPickerAppService(services.StatusDisplay);
            Palette = new StatusDisplaySetterForPaletteAppService(services.StatusDisplay, domains.CanvasRegistry);
        }
    }
}
