/*
 * Thin front for CanvasRegistry. It re-raises the registry's group events as its own, exposes the
 * main canvas slot, and forwards moves and current-group or current-canvas changes unchanged.
 */
using System;
using static System.Windows.Forms.AxHost;

namespace SpriteEditor.Application
{
  internal class CanvasRegistryAppService
  {

    //---------------------------------
    // Embedded members
    //---------------------------------

    public readonly ReadOnlyCanvasSlot MainSlot;




    //---------------------------------
    // Private members
    //---------------------------------

    private CanvasRegistry registry;





    //---------------------------------
    // Public events
    //---------------------------------

    public event Action<CanvasGroupId> EvGroupAdded;
    public event Action<CanvasGroupId> EvGroupRemoved;
    public event Action EvCurrentGroupChanged;





    //---------------------------------
    // Public properties
    //---------------------------------

    /// <summary>現在のグループ数</summary>
    public int GroupCount => registry.GroupCount;





    //---------------------------------
    // Constructor/destructor
    //---------------------------------

    public CanvasRegistryAppService(CanvasRegistry registry)
    {
      this.registry = registry;

      // Each lambda reads the service's event when the registry raises, so handlers subscribed
      // after construction still receive notifications.
      registry.EvGroupAdded += id => EvGroupAdded?.Invoke(id);
      registry.EvGroupRemoved += id => EvGroupRemoved?.Invoke(id);
      registry.EvCurrentGroupChanged += () => EvCurrentGroupChanged?.Invoke();

      // The slot is fetched once here; callers keep this same object for the service's lifetime.
      MainSlot = registry.GetMainCanvasSlot();
    }



    //---------------------------------
    // Public methods
    //---------------------------------


    public void MoveCanvas(CanvasId canvasId, CanvasGroupId dstGroupId, int dstIndex)
      => registry.MoveCanvas(canvasId, dstGroupId, dstIndex);

    /// <summary>
    /// Returns the current group id read right after the move as the new group's id; this is right
    /// only if the registry's MoveCanvasToNewGroup leaves the new group current.
    /// </summary>
    public CanvasGroupId MoveCanvasToNewGroup(CanvasId canvasId)
    {
      registry.MoveCanvasToNewGroup(canvasId);
      return registry.GetCurrentGroupId();
    }

    public void SetCurrentGroup(CanvasGroupId groupId)
      => registry.SetCurrentGroup(groupId);

    public void SetCurrentCanvas(CanvasId canvasId)
      => registry.SetCurrentCanvas(canvasId);

    public bool IsCurrentGroup(CanvasGroupId id)
      => registry.IsCurrentGroup(id);

  }
}
