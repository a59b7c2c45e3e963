/*
 * Pairs one editor panel with the height bookkeeping that the docked layout works on.
 * StandardHeight is the height the panel would like, ReservedHeight is the height the layout last
 * gave it, and MinimumHeight is the floor when space is short. The panel type sets that floor and
 * a stretch level, which decide when the panel gives or takes height in ContainedMainPanelLayout.
 * SetSize lets a newly applied layout replace both working heights at once.
 */
using System.Drawing;
using SpriteEditor.ViewModel;
using System.Windows.Forms;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Windows;

namespace SpriteEditor
{
    internal class ContainedMainPanel
    {
        public readonly EditorPanelType Type;
        public readonly AdvancedPanel Panel;

        /// <summary>
        /// This is the height handed out by ContainedMainPanelLayout; alignControls sizes the panel
        /// from this value, not from Panel.Height.
        /// </summary>
        public int ReservedHeight;
        public int StandardHeight;
        public int MinimumHeight;

        /// <summary>
        /// The layout casts this to int to decide which panels grow first and which shrink first;
        /// ContainedMainPanelCollection.IsFlexible treats only Fixed as not flexible.
        /// </summary>
        public EditorPanelStretchLevel StretchLevel;

        public ContainedMainPanel(EditorPanelType Type, AdvancedPanel Panel)
        {
            this.Type = Type;
            this.Panel = Panel;

            // Both start from the panel's current pixel height, so the first layout begins from
            // the size the panel already has.
            StandardHeight = Panel.Height;
            ReservedHeight = Panel.Height;

            switch (Type)
            {
                case EditorPanelType.ColorPicker:
                    MinimumHeight = 128;
                    StretchLevel = EditorPanelStretchLevel.PreferredFixed;
                    break;
                case EditorPanelType.Palette:
                    MinimumHeight = 128;
                    StretchLevel = EditorPanelStretchLevel.Flexible;
                    break;
                case EditorPanelType.ToolMenu:
                    MinimumHeight = 24;
                    StretchLevel = EditorPanelStretchLevel.Flexible;
                    break;
                case EditorPanelType.ToolOption:
                    MinimumHeight = 24;
                    StretchLevel = EditorPanelStretchLevel.Fixed;
                    break;
                case EditorPanelType.LayerList:
                    MinimumHeight = 128;
                    StretchLevel = EditorPanelStretchLevel.Flexible;
                    break;
                case EditorPanelType.FrameAnimation:
                    MinimumHeight = 128;
                    StretchLevel = EditorPanelStretchLevel.Stretchable;
                    break;
                case EditorPanelType.SpriteAnimation:
                    MinimumHeight = 128;
                    StretchLevel = EditorPanelStretchLevel.Stretchable;
                    break;
                case EditorPanelType.SpritePlayer:
                    MinimumHeight = 96;
                    StretchLevel = EditorPanelStretchLevel.Stretchable;
                    break;
                case EditorPanelType.Preview:
                    MinimumHeight = 96;
                    StretchLevel = EditorPanelStretchLevel.Stretchable;
                    break;
                // Types not listed here, such as CanvasEdit, fall back to a 24 pixel floor and
                // Flexible.
                default:
                    MinimumHeight = 24;
                    StretchLevel = EditorPanelStretchLevel.Flexible;
                    break;
            }
        }

        public void SetSize(Size size)
        {
            Panel.Size = size;

            // Resetting both makes the new size the preferred one, so ResetLayout growth for
            // panels below the highest stretch level stops at this size.
            StandardHeight = Panel.Height;
            ReservedHeight = Panel.Height;
        }
    }
}
