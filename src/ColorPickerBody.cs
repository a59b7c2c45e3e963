/*
 * Defines what every color-picker body must provide: events for drag start and end, pointer entry
 * and exit, color edits and cancellation, plus its color, enabled state and transparent mode,
 * which its host sets.
 */
using System;
using System.Runtime;

namespace SpriteEditor
{
	abstract class ColorPickerBody : AdvancedPanel
	{
		abstract public event Action EvDragStart;
		abstract public event Action EvDragEnd;
		abstract public event Action EvMouseEnter;
		abstract public event Action EvMouseLeave;
		abstract public event Action<BrabeniaColor> EvColorChanged;
		abstract public event Action EvColorCanceled;

		abstract public ColorPickerType Type
		{get;}

		abstract public bool IsEnabled
		{get;set;}

		abstract public bool TransparentMode
		{get;set;}

		abstract public BrabeniaColor Color
		{get;}

		abstract public SqStyleDuoColor ColorViewBoxBgPattern
		{get;set;}

		abstract public bool ReverseLayout
		{get;set;}

		abstract public void SetColor (BrabeniaColor color);
	}
}
