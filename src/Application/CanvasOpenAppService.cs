/*
 * Opens canvases through the shared open helper, either from a dialog, from a given path, or from
 * each path recorded at launch.
 */
namespace SpriteEditor.Application
{
  internal class CanvasOpenAppService
  {

    //---------------------------------
    // Private members
    //---------------------------------

    private Domain.Launch.EditorLaunch launch;
    private CanvasOpenAppHelper open;





    //---------------------------------
    // Constructor/destructor
    //---------------------------------

    public CanvasOpenAppService(Domain.Launch.EditorLaunch launch, CanvasOpenAppHelper open)
    {
      this.launch = launch;
      this.open = open;
    }





    //---------------------------------
    // Public methods
    //---------------------------------

    public void OpenStartupCanvases()
    {
      // Paths are opened in launch order and each result is ignored, so a file that fails to open
      // does not stop the ones after it.
      foreach (var fp in launch.FilePaths)
        open.Open(fp);
    }

    public bool OpenWithDialog()
      => open.OpenWithDialog();

    public bool Open(FilePath filePath)
      => open.Open(filePath);

  }
}
