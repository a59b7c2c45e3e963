/*
 * Builds the editor-wide app services once from the domain objects, services, helpers and storage
 * container. They cover launch info, termination, status notification, UI requests and layout, and
 * are exposed as readonly fields.
 */
using SpriteEditor.Domain;
using SpriteEditor.Infrastructure;
using static System.Windows.Forms.AxHost;


namespace SpriteEditor.Application;

internal class EditorAppFactory
{

  //---------------------------------
  // Public members
  //---------------------------------

  public readonly LaunchInfoAppService Launch;
  public readonly EditorTerminationAppService Termination;
  public readonly EditorStatusNotifierAppService StatusNotifier;
  public readonly UiRequestAppService UiRequest;
  public readonly LayoutAppService Layout;




  public EditorAppFactory(EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
  {
    Launch = new LaunchInfoAppService(domains.Launch);

    // Termination receives the shared CanvasClose helper, the same instance CanvasAppFactory's
    // close service uses, so both paths ask to save in the same way.
    Termination = new EditorTerminationAppService(
      domains.Context, domains.CanvasRegistry, domains.Settings, services.Dialog, di.SettingsStorage, helpers.CanvasClose);

    StatusNotifier = new EditorStatusNotifierAppService(domains.Context, domains.CanvasRegistry);

    UiRequest = new UiRequestAppService(helpers.EventSender);

    Layout = new LayoutAppService(helpers.Layout);
  }

}
