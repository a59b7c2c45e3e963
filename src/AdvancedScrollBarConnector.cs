namespace SpriteEditor;
using System;

/// <summary>
/// Joins a horizontal and a vertical scroll bar. Either bar's position change is reported as one
/// event; while enabled, dragging either thumb also drags the other one along the other axis, so
/// one drag pans both ways.
/// </summary>
internal class AdvancedScrollBarConnector
{
    public bool Enabled { get; set; }

    public event Action EvThumbPositionsChanged = () => { };

    public AdvancedScrollBarConnector(AdvancedScrollBarH scrollBarH, AdvancedScrollBarV scrollBarV)
    {
        scrollBarH.EvThumbPositionChanged += x => EvThumbPositionsChanged();
        scrollBarV.EvThumbPositionChanged += x => EvThumbPositionsChanged();

        scrollBarH.EvDragStart += x => { if (Enabled && scrollBarV.Enabled) scrollBarV.DragStart(x); };
        scrollBarH.EvDragMove += x => { if (Enabled && scrollBarV.Enabled) scrollBarV.DragMove(x); };
        scrollBarH.EvDragEnd += x => { if (Enabled && scrollBarV.Enabled) scrollBarV.DragEnd(x); };

        scrollBarV.EvDragStart += x => { if (Enabled && scrollBarH.Enabled) scrollBarH.DragStart(x); };
        scrollBarV.EvDragMove += x => { if (Enabled && scrollBarH.Enabled) scrollBarH.DragMove(x); };
        scrollBarV.EvDragEnd += x => { if (Enabled && scrollBarH.Enabled) scrollBarH.DragEnd(x); };
    }
}
