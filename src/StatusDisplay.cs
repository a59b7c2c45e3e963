/*
 * Holds two status item containers, edit info and canvas info, and raises the matching change
 * event whenever either property is assigned.
 */
using SpriteEditor.DataTransferObject;
using System;

namespace SpriteEditor
{
    class StatusDisplay
    {
        StatusDisplayItemContainer editInfo = new StatusDisplayItemContainer();
        StatusDisplayItemContainer canvasInfo = new StatusDisplayItemContainer();

        public event Action EvEditInfoChanged;
        public event Action EvCanvasInfoChanged;

        public StatusDisplayItemContainer EditInfo
        {
            get => editInfo;
            // The event fires on every assignment, even of the same instance, while changes made
            // inside the current container raise no event here.
            set
            {
                editInfo = value;
                EvEditInfoChanged?.Invoke();
            }
        }
        public StatusDisplayItemContainer CanvasInfo
        {
            get => canvasInfo;
            set
            {
                canvasInfo = value;
                EvCanvasInfoChanged?.Invoke();
            }
        }

    }
}
