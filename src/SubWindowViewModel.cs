/*
 * Routes sub-window requests from the UI state manager to the view. Each request creates a fresh
 * view model for the requested window and raises the matching typed event so the view can display
 * it. Layout settings arrive on a separate request that carries the panel to show, and that panel
 * is passed into its view model.
 */
using SpriteEditor.Resources;
using System;

namespace SpriteEditor;

class SubWindowViewModel {
    public readonly ThemeProvidingService Theme;
    public readonly SubWindowViewModelProperties Properties;
    public event Action<SubWindowLayoutSettingsViewModel> EvRequestToShowLayoutSettings;
    public event Action<SubWindowCanvasSizeViewModel> EvRequestToShowCanvasSize;
    public event Action<SubWindowGridSizeViewModel> EvRequestToShowGridSize;
    public event Action<SubWindowTransformMarqueeViewModel> EvRequestToShowTransformMarquee;
    public event Action<SubWindowShiftColorIndexViewModel> EvRequestToShowShiftColorIndex;
    /// <summary>
    /// Kept so that each request can build its sub-window view model.
    /// </summary>
    ModelProvider models;
    ServiceProvider services;

    public SubWindowViewModel(ModelProvider models, ServiceProvider services) {
        this.models = models;
        this.services = services;
        Theme = services.Theme;
        Properties = new SubWindowViewModelProperties(models, services);
        services.UiStateManager.SubWindow.EvRequestToShow += onRequestToShow;
        services.UiStateManager.SubWindow.EvRequestToShowLayoutSettings += onRequestToShowLayoutSettings;
    }

    void onRequestToShow(SubWindowType type) {
        // Types without a case are ignored. Because each event is invoked with ?., the view model
        // is constructed only when a handler is attached.
        switch(type) {
            case SubWindowType.CanvasSize: {
                EvRequestToShowCanvasSize?.Invoke(new SubWindowCanvasSizeViewModel(models, services));
                break;
            }
            case SubWindowType.GridSize: {
                EvRequestToShowGridSize?.Invoke(new SubWindowGridSizeViewModel(models, services));
                break;
            }
            case SubWindowType.TransformMarquee: {
                EvRequestToShowTransformMarquee?.Invoke(new SubWindowTransformMarqueeViewModel(models, services));
                break;
            }
            case SubWindowType.ShiftColorIndex: {
                EvRequestToShowShiftColorIndex?.Invoke(new SubWindowShiftColorIndexViewModel(models, services));
                break;
            }
        }
    }

    void onRequestToShowLayoutSettings(EditorPanelType panel) {
        // A new instance is built for each request, so no dialog state carries over between
        // openings.
        EvRequestToShowLayoutSettings?.Invoke(new SubWindowLayoutSettingsViewModel(models, services, panel));
    }
}
