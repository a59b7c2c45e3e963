/*
 * Resolves a canvas id through the registry and hands the canvas to the shared close helper,
 * discarding the helper's result about whether the canvas was actually closed.
 */
namespace SpriteEditor.Application
{
  internal class CanvasCloseAppService
  {

    //---------------------------------
    // Private members
    //---------------------------------

    private CanvasRegistry registry;
    private CanvasCloseAppHelper closeHelper;





    //---------------------------------
    // Constructor/destructor
    //---------------------------------

    public CanvasCloseAppService(CanvasRegistry registry, CanvasCloseAppHelper closeHelper)
    {
      this.registry = registry;
      this.closeHelper = closeHelper;
    }





    //---------------------------------
    // Public methods
    //---------------------------------

    public void Close(CanvasId id) => closeHelper.Close(registry.GetCanvas(id));

  }
}
