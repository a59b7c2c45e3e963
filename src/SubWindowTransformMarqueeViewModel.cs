/*
 * Connects the transform-marquee dialog to the UI state manager. Init starts the transform, and
 * Update forwards the scale, angle and flip values unchanged. Finalize hands the ok flag to End
 * and then stores the window position.
 */
using System.Drawing;

namespace SpriteEditor;

class SubWindowTransformMarqueeViewModel {
    public readonly ThemeProvidingService Theme;
    public readonly SubWindowTransformMarqueeViewModelProperties Properties;
    /// <summary>
    /// The session stores this position directly as a Point, not under a Location member.
    /// </summary>
    public Point InitialLocation => session.Windows.SubTransformMarquee;
    /// <summary>
    /// The original size is read from the state manager's bounds on every access rather than
    /// cached.
    /// </summary>
    public int OriginalWidth => uiStateManager.SubWindow.TransformMarquee.OriginalBounds.Width;
    public int OriginalHeight => uiStateManager.SubWindow.TransformMarquee.OriginalBounds.Height;

    EditorSession session;
    UiStateManager uiStateManager;

    public SubWindowTransformMarqueeViewModel(ModelProvider models, ServiceProvider services) {
        Theme = services.Theme;
        Properties = new SubWindowTransformMarqueeViewModelProperties(models, services);
        session = models.Session;
        uiStateManager = services.UiStateManager;
    }

    public void Init() {
        uiStateManager.SubWindow.TransformMarquee.Start();
    }

    public void Finalize(bool ok, Point location) {
        uiStateManager.SubWindow.TransformMarquee.End(ok);
        session.Windows.SubTransformMarquee = location;
    }

    public void Update(float scaleX, float scaleY, float angle, bool flipH, bool flipV) {
        uiStateManager.SubWindow.TransformMarquee.Update(scaleX, scaleY, angle, flipH, flipV);
    }
}
