/*
 * Panel geometry and highlighting, addressed by EditorPanelType. SetSize takes a SizeF, while
 * GetSize returns an integer Size.
 */
using System.Drawing;

namespace SpriteEditor;

internal interface IMainPanelService {
    Point GetScreenPosition(EditorPanelType panel);
    Size GetSize(EditorPanelType panel);
    int GetMiddle(EditorPanelType panel);
    int GetDefaultHeight(EditorPanelType panel);
    void SetSize(EditorPanelType panel, SizeF size);
    void HighlightPanel(EditorPanelType panel);
}
