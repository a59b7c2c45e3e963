/*
 * Builds one shared instance of each application helper from the domain objects, editor services
 * and storage container it is given, and exposes them as readonly fields for the app service
 * factories to pass on. Some helpers depend on others, so the construction order matters.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain;
using SpriteEditor.Infrastructure;


namespace SpriteEditor.Application;

internal class AppHelperFactory
{

  //----------------------------------
  // Public members
  //----------------------------------

  public readonly CanvasOpenAppHelper CanvasOpen;
  public readonly CanvasSaveAppHelper CanvasSave;
  public readonly CanvasCloseAppHelper CanvasClose;
  public readonly EventSendingAppHelper EventSender;
  public readonly LayoutAppHelper Layout;
  public readonly Helper.SpritePlaybackAppHelper SpritePlayback;
  public readonly PasteAppHelper Paste;






  //---------------------------------
  // Constructor/destructor
  //---------------------------------

  public AppHelperFactory(EditorDomainFactory domains, EditorServiceFactory services, DiContainer di)
  {
    CanvasOpen = new(domains.CanvasRegistry, domains.CanvasGenerator, services.RecentFiles, services.Dialog, di.ImageStorage, di.CanvasStorage);
    CanvasSave = new(domains.Settings, services.Dialog, services.RecentFiles, di.ImageStorage, di.CanvasStorage);
    // Must stay after the CanvasSave assignment because it receives that instance; moved earlier,
    // it would get the still-unassigned null field.
    CanvasClose = new(domains.CanvasRegistry, services.Dialog, CanvasSave);

    EventSender = new();
    Layout = new(domains.Settings, domains.CanvasRegistry);
    SpritePlayback = new(domains.Settings, domains.Context, domains.CanvasRegistry);

    Paste = new PasteAppHelper(domains.CurrentTool);
  }

}
