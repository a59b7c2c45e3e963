/*
 * Exposes a single parameterless clipboard-changed event for subscribers.
 */
namespace SpriteEditor.Infrastructure
{
	internal interface IWindowsClipboardObserverForm
	{
		event System.Action EvClipboardChanged;
	}
}
