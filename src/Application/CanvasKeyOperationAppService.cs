namespace SpriteEditor.Application
{
  /// <summary>
  /// Sends key events to the current canvas board. Each method depends on GetCurrentCanvasBoard
  /// returning a board.
  /// </summary>
  internal class CanvasKeyOperationAppService
  {
    private CanvasRegistry registry;

    public CanvasKeyOperationAppService(CanvasRegistry registry)
    {
      this.registry = registry;
    }

    public void ModifierKeyDown(EditorKeyEventArgs e)
    {
      registry.GetCurrentCanvasBoard().ModifierKeyDown(e);


    }

    public void ModifierKeyUp(EditorKeyEventArgs e)
    {
      registry.GetCurrentCanvasBoard().ModifierKeyUp(e);



    }
    public void NavigationKeyDown(EditorKeyEventArgs e)
    {
      registry.GetCurrentCanvasBoard().NavigationKeyDown(e);


    }
    public void NavigationKeyUp(EditorKeyEventArgs e)
    {
      registry.GetCurrentCanvasBoard().NavigationKeyUp(e);


    }


  }
}
