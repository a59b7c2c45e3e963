/*
 * Hands out the canvas-related app services, keeping one LazyInitObject holder per service and
 * passing it a factory lambda that builds the service from the stored domain, service, helper and
 * container references. The per-group services come from the Create methods instead, which
 * construct a new instance on every call and give it the whole factories along with the group id.
 */
using SpriteEditor.Domain;
using SpriteEditor.Common;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Infrastructure;
using System.Windows.Forms;


namespace SpriteEditor.Application;

internal class CanvasAppFactory
{

  private EditorDomainFactory domains;
  private EditorServiceFactory services;
  private AppHelperFactory helpers;
  private DiContainer di;

  /// <summary>
  /// One holder per property; each lambda reads the fields assigned in the constructor, so the
  /// properties rely on the constructor having stored non-null factories.
  /// </summary>
  private LazyInitObject<CanvasRegistryAppService> registry = new();
  private LazyInitObject<CanvasCloseAppService> close = new();
  private LazyInitObject<CanvasOpenAppService> open = new();
  private LazyInitObject<CurrentCanvasStateAppService> state = new();
  private LazyInitObject<CurrentCanvasCameraAppService> camera = new();
  private LazyInitObject<CanvasKeyOperationAppService> keyOperation = new();




  public CanvasRegistryAppService Registry
    => registry.Get(() => new(domains.CanvasRegistry));

  public CanvasCloseAppService Close
    => close.Get(() => new(domains.CanvasRegistry, helpers.CanvasClose));

  public CanvasOpenAppService Open
    => open.Get(() => new(domains.Launch, helpers.CanvasOpen));

  public CurrentCanvasStateAppService State
    => state.Get(() => new(domains.CanvasRegistry));

  public CurrentCanvasCameraAppService Camera
    => camera.Get(() => new(domains.CanvasRegistry, services.Canvas.Camera));

  public CanvasKeyOperationAppService KeyOperation
    => keyOperation.Get(() => new(domains.CanvasRegistry));



  public CanvasAppFactory(
    EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
  {
    this.domains = domains;
    this.services = services;
    this.helpers = helpers;
    this.di = di;
  }


  /// <summary>
  /// Unlike the properties, nothing is cached here: every call returns a new service bound to the
  /// given group id.
  /// </summary>
  public CanvasEditInteractionAppService CreateCanvasEditCanvasBoardAppService(CanvasGroupId id)
    => new(id, domains, services, helpers, di);

  public CanvasEditTabInfoAppService CreateCanvasEditTabInfoAppService(CanvasGroupId id)
    => new(id, domains, services);

}
