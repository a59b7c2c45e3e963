/*
 * Builds a fresh service for each modal dialog. Each service gets only the settings, canvas
 * registry, canvas generator, dialog service or image storage it needs, taken from the domain
 * factory, the service factory and the DI container.
 */
using SpriteEditor.Infrastructure;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Domain.Dialog;

namespace SpriteEditor.Application {
  internal class ModalAppFactory {
    private EditorDomainFactory domains;
    private EditorServiceFactory services;
    private DiContainer di;

    public ModalAppFactory(EditorDomainFactory domains, EditorServiceFactory services, DiContainer di) {
      this.domains = domains;
      this.services = services;
      this.di = di;
    }

    public ModalNewCanvasAppService CreateNewCanvas() => new ModalNewCanvasAppService(domains.Settings, domains.CanvasRegistry, domains.CanvasGenerator);
    /// <summary>
    /// Services whose constructors read CurrentCanvas bind to whichever canvas is current when they
    /// are created, not when Execute is later called.
    /// </summary>
    public ModalExportImageAppService CreateExportImage() => new ModalExportImageAppService(domains.Settings, domains.CanvasRegistry, services.Dialog, di.ImageStorage);
    public ModalExportImageSequenceAppService CreateExportImageSequence() => new ModalExportImageSequenceAppService(domains.Settings, domains.CanvasRegistry, services.Dialog, di.ImageStorage);
    public ModalRenameLayerAppService CreateRenameLayer() => new ModalRenameLayerAppService(domains.CanvasRegistry);
    public ModalRenameFrameAppService CreateRenameFrame() => new ModalRenameFrameAppService(domains.CanvasRegistry);
    public ModalAnimationSpeedAppService CreateAnimationSpeed() => new ModalAnimationSpeedAppService(domains.CanvasRegistry);
  }
}
