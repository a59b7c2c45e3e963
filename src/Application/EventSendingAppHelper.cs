/*
 * Relays a quit request to the subscribers of EvRequestToQuitApplication; with no subscribers the
 * request does nothing.
 */
using SpriteEditor.Infrastructure;
using SpriteEditor.Domain;

namespace SpriteEditor.Application {
  internal class EventSendingAppHelper {
    public event System.Action EvRequestToQuitApplication;


    // --- Commands ---

    public void RequestToQuitApplication() {
      if(EvRequestToQuitApplication != null) EvRequestToQuitApplication();
    }
  }
}
