/*
 * Reports the view flags of the canvas in the registry's main slot: horizontal and vertical flip,
 * grid visibility and preview lock. Each property returns false while the slot is empty. The
 * slot's six change events are merged into one EvChanged, so listeners re-read all the flags on
 * any change.
 */
using System;

namespace SpriteEditor.Application
{
    internal class CurrentCanvasStateAppService
  {

    //---------------------------------
    // Private members
    //---------------------------------

    private ReadOnlyCanvasSlot slot;





    //---------------------------------
    // Public events
    //---------------------------------

    /// <summary>何らかの状態が変化したとき発生</summary>
    public event Action EvChanged;





    //---------------------------------
    // Public properties
    //---------------------------------

    /// <summary>左右反転ならtrue</summary>
    public bool ViewFlipH => c == null ? false : c.ViewFlipH;

    /// <summary>上下反転ならtrue</summary>
    public bool ViewFlipV => c == null ? false : c.ViewFlipV;

    /// <summary>グリッドが見えているならtrue</summary>
    public bool GridVisible => c == null ? false : c.GridVisible;

    /// <summary>プレビュー固定ならtrue</summary>
    public bool PreviewLocked => c == null ? false : c.PreviewLocked;





    //---------------------------------
    // Private properties
    //---------------------------------

    private ICanvas c => slot.Canvas;






    //---------------------------------
    // Constructor/destructor
    //---------------------------------

    public CurrentCanvasStateAppService(CanvasRegistry registry)
    {
      // The slot is fetched once, but c reads slot.Canvas on every access, so the properties
      // always follow whichever canvas the slot holds at that moment.
      slot = registry.GetMainCanvasSlot();

      slot.EvChanged += onChanged;
      // Emptied is routed to the same handler so listeners re-read the flags and see every one
      // fall back to false.
      slot.EvEmptied += onChanged;
      slot.EvViewFlipHChanged += onChanged;
      slot.EvViewFlipVChanged += onChanged;
      slot.EvGridVisibleChanged += onChanged;
      slot.EvPreviewLockedChanged += onChanged;
    }



    //---------------------------------
    // Private methods
    //---------------------------------

    private void onChanged() => EvChanged?.Invoke();

  }
}
