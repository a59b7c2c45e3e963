/*
 * Builds the four palette services; all but the state service take only the canvas registry, while
 * the state service also follows the editor mode.
 */
using SpriteEditor.Domain;
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application
{
    /// <summary>
    /// The palette panel's services, built once. All of them work on the main canvas.
    /// </summary>
    internal class PaletteAppFactory
    {
        public readonly PaletteStateAppService State;
        public readonly PaletteListAppService List;
        public readonly PaletteOperationAppService Operation;
        public readonly ColorPickerAppService ColorPicker;

        public PaletteAppFactory(EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
        {
            State = new PaletteStateAppService(domains.PaletteState, domains.Context, domains.CanvasRegistry);
            // The list service fills its 256 items when built, while the colour picker reports
            // nothing until a slot event fires.
            List = new PaletteListAppService(domains.CanvasRegistry);
            Operation = new PaletteOperationAppService(domains.CanvasRegistry);
            ColorPicker = new ColorPickerAppService(domains.CanvasRegistry);
        }
    }
}
