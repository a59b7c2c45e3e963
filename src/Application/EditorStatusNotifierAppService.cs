/*
 * Exposes the editor mode and whether the main canvas slot holds a canvas. It re-raises the
 * context's mode change, and turns both the slot's change and its emptying into one presence
 * event.
 */
using SpriteEditor.Domain;
using SpriteEditor.Infrastructure;
using System;


namespace SpriteEditor.Application;

internal class EditorStatusNotifierAppService
{

  //---------------------------------
  // Private members
  //---------------------------------

  private EditorContext context;
  private ReadOnlyCanvasSlot currentCanvas;






  //---------------------------------
  // Public events
  //---------------------------------

  /// <summary>エディタモードが変更されたとき発生</summary>
  public event Action EvModeChanged;

  /// <summary>現在キャンバスの有無に変化があったとき発生</summary>
  public event Action EvHasCurrentCanvasChanged;





  //---------------------------------
  // Public properties
  //---------------------------------

  /// <summary>現在のエディタモード</summary>
  public EditorModeType Mode => context.Mode;

  /// <summary>エディタモードが通常モードならtrue</summary>
  public bool IsModeNormal => context.Mode == EditorModeType.Normal;

  /// <summary>現在キャンバスが存在するならtrue</summary>
  public bool HasCurrentCanvas => currentCanvas.Canvas != null;




  //---------------------------------
  // Constructor/destructor
  //---------------------------------

  public EditorStatusNotifierAppService(EditorContext context, CanvasRegistry registry)
  {
    this.context = context;
    context.EvModeChanged += onModeChanged;

    currentCanvas = registry.GetMainCanvasSlot();
    // EvHasCurrentCanvasChanged is raised on every slot change, even a switch from one canvas to
    // another, so listeners must re-read HasCurrentCanvas, not assume it flipped.
    currentCanvas.EvChanged += onCurrentCanvasChanged;
    currentCanvas.EvEmptied += onCurrentCanvasChanged;
  }


  //---------------------------------
  // Private methods
  //---------------------------------

  private void onModeChanged() => EvModeChanged?.Invoke();

  private void onCurrentCanvasChanged() => EvHasCurrentCanvasChanged?.Invoke();

}
