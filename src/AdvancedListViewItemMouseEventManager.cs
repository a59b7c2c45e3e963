/*
 * Routes list view mouse input to the hit regions in Events. A press captures the topmost enabled
 * region that matches the button, and only that region gets drag, up and cancel until release.
 * Hover tracking runs only while nothing is captured.
 */
namespace SpriteEditor
{
	internal class AdvancedListViewItemMouseEventManager
	{
		public List<IAdvancedListViewItemMouseEvent> Events = new List<IAdvancedListViewItemMouseEvent>();
		private IAdvancedListViewItemMouseEvent pressedEvent;
		private IAdvancedListViewItemMouseEvent hoveredEvent;

		private IAdvancedListViewItemMouseEvent getButtonEvent(Point pt, MouseButtons button)
		{
			// The search runs from the end, so later entries win where bounds overlap.
			for (int i = Events.Count - 1; i >= 0; i--)
			{
				if (!Events[i].Enabled)continue;
				// The region's MouseButtons must contain every bit of the pressed button.
				if ((Events[i].MouseButtons & button) != button)continue;
				if (Events[i].Bounds.Contains(pt)) return Events[i];
			}
			return null;
		}

		private IAdvancedListViewItemMouseEvent getNoButtonEvent(Point pt)
		{
			for (int i = Events.Count - 1; i >= 0; i--)
			{
				if (!Events[i].Enabled) continue;
				if (!Events[i].CanCallNoButtonEvent) continue;
				if (Events[i].Bounds.Contains(pt)) return Events[i];
			}
			return null;
		}

		public bool MouseDown(AdvancedListViewMouseEventArgs e)
		{
			bool callRepaint = false;
			// A press while another region is captured is ignored and returns false.
			if (pressedEvent == null)
			{
				var evd = getButtonEvent(e.Location, e.Button);
				if (evd != null)
				{
					callRepaint = evd.MouseDown(e);
					pressedEvent = evd;
				}
			}
			return callRepaint;
		}

		public void MouseMove(AdvancedListViewMouseEventArgs e)
		{
			if (pressedEvent == null)
			{
				var evd = getNoButtonEvent(e.Location);
				// On a hover change the old region gets leave before the new one gets enter; the
				// hovered region then gets every move.
				if (evd != hoveredEvent)
				{
					hoveredEvent?.MouseLeave();
					evd?.MouseEnter();
					hoveredEvent = evd;
				}
				evd?.MouseMove(e);
			}
		}

		public void MouseDragMove(AdvancedListViewMouseEventArgs e)
		{
			if (pressedEvent != null) pressedEvent.MouseDragMove(e);
		}

		public void MouseUp(AdvancedListViewMouseEventArgs e)
		{
			if (pressedEvent != null)
			{
				pressedEvent?.MouseUp(e);
				pressedEvent = null;
			}
		}

		public void MouseCancel(MouseButtons button)
		{
			if (pressedEvent != null)
			{
				pressedEvent?.MouseCancel(button);
				pressedEvent = null;
			}
		}

		public void MouseEnter()
		{
		}

		public void MouseLeave()
		{
			hoveredEvent?.MouseLeave();
			// Clearing the hover makes the next move over a region call MouseEnter again.
			hoveredEvent = null;
		}
	}
}
