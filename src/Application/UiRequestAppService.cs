/*
 * Re-raises the quit request from the event-sending helper as its own event, for UI code to
 * handle.
 */
using System;

namespace SpriteEditor.Application;

internal class UiRequestAppService
{


  //---------------------------------
  // Public events
  //---------------------------------

  /// <summary>終了リクエスト発生時に発生</summary>
  public event Action EvRequestToQuitApplication;





  //---------------------------------
  // Constructor/destructor
  //---------------------------------

  public UiRequestAppService(EventSendingAppHelper sender)
  {
    sender.EvRequestToQuitApplication += () => EvRequestToQuitApplication?.Invoke();
  }

}
