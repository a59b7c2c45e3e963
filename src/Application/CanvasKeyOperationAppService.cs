namespace SpriteEditor.Application
{
  /// <summary>
  /// Sends key events to the current canvas board; with no canvas open there is no board, and the
  /// keys do nothing.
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
      if (registry.ExistsCurrentGroup()) registry.GetCurrentCanvasBoard().ModifierKeyDown(e);


    }

    public void ModifierKeyUp(EditorKeyEventArgs e)
    {
      if (registry.ExistsCurrentGroup()) registry.GetCurrentCanvasBoard().ModifierKeyUp(e);



    }
    public void NavigationKeyDown(EditorKeyEventArgs e)
    {
      if (registry.ExistsCurrentGroup()) registry.GetCurrentCanvasBoard().NavigationKeyDown(e);


    }
    public void NavigationKeyUp(EditorKeyEventArgs e)
    {
      if (registry.ExistsCurrentGroup()) registry.GetCurrentCanvasBoard().NavigationKeyUp(e);


    }


  }
}
