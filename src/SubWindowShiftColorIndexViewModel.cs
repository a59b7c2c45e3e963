/*
 * Drives the color-index shift dialog. Each shift is applied to the current canvas's marquee as a
 * command tagged with a per-session id, and the canvas is then refreshed. Init starts the UI state
 * and issues a zero shift. Update reapplies the shift with the new amount under the same id. On
 * cancel, Finalize deletes the newest undo entry, then it saves the window position and ends the
 * UI state.
 */
using System.Drawing;

namespace SpriteEditor;

class SubWindowShiftColorIndexViewModel {
    public readonly ThemeProvidingService Theme;
    public readonly SubWindowShiftColorIndexViewModelProperties Properties;
    public Point InitialLocation => session.Windows.SubShiftColorIndex.Location;
    public int OriginalShiftAmount => 0;

    const string ID_BASE = "shift_";
    /// <summary>
    /// This counter is static, so every instance shares it. The first Init raises it from 1 to 2
    /// and tags its commands "shift_2".
    /// </summary>
    static int id = 1;

    EditorSession session;
    UiStateManager uiStateManager;

    public SubWindowShiftColorIndexViewModel(ModelProvider models, ServiceProvider services) {
        session = models.Session;
        uiStateManager = services.UiStateManager;
        Theme = services.Theme;
        Properties = new SubWindowShiftColorIndexViewModelProperties(models, services);
    }

    public void Init() {
        uiStateManager.SubWindow.ShiftColorIndex.Start();
        // idを変えることで、今回の移動はUndo履歴に紐付けつつも、
        // 前回の移動は別の履歴と見なされるように
        id++;
        uiStateManager.CurrentCanvas.Canvas.Cmd.Marquee.ShiftColorIndex(OriginalShiftAmount, ID_BASE + id.ToString());
        uiStateManager.CurrentCanvas.Canvas.Refresh();
    }

    public void Finalize(bool ok, Point location) {
        if(ok == false) {
            uiStateManager.CurrentCanvas.Canvas.Cmd.DeleteNewestUndoEntry(true);
            uiStateManager.CurrentCanvas.Canvas.Refresh();
        }
        session.Windows.SubShiftColorIndex.Location = location;
        uiStateManager.SubWindow.ShiftColorIndex.End();
    }

    public void Update(int shiftAmount) {
        uiStateManager.CurrentCanvas.Canvas.Cmd.Marquee.ShiftColorIndex(shiftAmount, ID_BASE + id.ToString());
        uiStateManager.CurrentCanvas.Canvas.Refresh();
    }
}
