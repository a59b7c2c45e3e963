/*
 * DPI helpers turn float values into integer pixels, points and sizes, and UpdateLayout arranges
 * the Controls within the given bounds.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor;

/// <summary>
/// 複合コントロールのインターフェイス
/// </summary>
internal interface IControlGroup {
    int DpiRound(float value);

    Point DpiPoint(float x, float y);
    Size DpiSize(float w, float h);

    Control[] Controls { get; }

    void UpdateLayout(Rectangle bounds);
}
