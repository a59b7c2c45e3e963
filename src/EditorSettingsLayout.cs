/*
 * Stores one editor layout: where the canvas sits among the docked containers, which side the
 * tools are on, whether the preview is visible, an ordered list of docked containers that each
 * hold an ordered list of panel types, and one settings object per panel. Panel moves work on a
 * copy of a container's list, fetched with GetPanelTypes, edited, then written back with
 * SetPanelTypes. A panel's side comes from comparing its container's position in the list with
 * CanvasPosition.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SpriteEditor.Domain.Settings
{
    public class EditorSettingsLayout
    {
        public EditorSettingsLayoutPreset Preset { get; set; } = new EditorSettingsLayoutPreset();
    }

    public class EditorSettingsLayoutPreset
    {
        public int CanvasPosition { get; set; }
        public bool IsToolRight { get; set; }
        public bool IsPreviewVisible { get; set; }

        /// <summary>
        /// Order matters here, because IsPanelRight compares each container's index with
        /// CanvasPosition.
        /// </summary>
        public List<EditorSettingsLayoutPresetDockedContainer> DockedContainers { get; set; } = new List<EditorSettingsLayoutPresetDockedContainer>();

        public EditorSettingsLayoutPresetPanel ToolMenu { get; set; } = new EditorSettingsLayoutPresetPanel();
        public EditorSettingsLayoutPresetPanel ColorPicker { get; set; } = new EditorSettingsLayoutPresetPanel();
        public EditorSettingsLayoutPresetPanel Palette { get; set; } = new EditorSettingsLayoutPresetPanel();

        public EditorSettingsLayoutPresetPanel LayerList { get; set; } = new EditorSettingsLayoutPresetPanel();
        public EditorSettingsLayoutPresetPanel FrameAnimation { get; set; } = new EditorSettingsLayoutPresetPanel();
        public EditorSettingsLayoutPresetPanel SpriteAnimation { get; set; } = new EditorSettingsLayoutPresetPanel();
        public EditorSettingsLayoutPresetPanel SpritePlayer { get; set; } = new EditorSettingsLayoutPresetPanel();
        public EditorSettingsLayoutPresetPanel Preview { get; set; } = new EditorSettingsLayoutPresetPanel();

        /// <summary>
        /// A fresh dictionary is built on each call, so adding or removing entries in it leaves the
        /// preset's properties unchanged.
        /// </summary>
        public Dictionary<EditorPanelType, EditorSettingsLayoutPresetPanel> GetPanels()
        {
            return new Dictionary<EditorPanelType, EditorSettingsLayoutPresetPanel>()
            {
                { EditorPanelType.ToolMenu, ToolMenu },
                { EditorPanelType.ColorPicker, ColorPicker },
                { EditorPanelType.Palette, Palette },
                { EditorPanelType.LayerList, LayerList },
                { EditorPanelType.FrameAnimation, FrameAnimation },
                { EditorPanelType.SpriteAnimation, SpriteAnimation },
                { EditorPanelType.SpritePlayer, SpritePlayer },
                { EditorPanelType.Preview, Preview },
            };
        }

        /// <summary>
        /// Returns the first container holding the panel, or the default value when no container
        /// holds it.
        /// </summary>
        public EditorSettingsLayoutPresetDockedContainer FindContainer(EditorPanelType panel)
        {
            return DockedContainers.Find((x) => { return x.Contains(panel); });
        }

        public bool IsPanelRight(EditorPanelType panel)
        {
            // True when the holding container's index is below CanvasPosition; e.g. a panel in
            // container 1 with CanvasPosition 2 gives 1 < 2, true. A panel held by no container
            // gives index -1, which is below any CanvasPosition of zero or more.
            return (DockedContainers.FindIndex((x) => { return x.Contains(panel); }) < CanvasPosition);
        }

        public void RemoveFromDockedContainer(EditorPanelType panel) // 削除
        {
            // Does nothing when no container holds the panel; only the first holding container is
            // edited.
            var index = DockedContainers.FindIndex((x) => { return x.Contains(panel); });
            if (index != -1)
            {
                var panels = DockedContainers[index].GetPanelTypes();
                panels.Remove(panel);
                DockedContainers[index].SetPanelTypes(panels);
            }
        }

        public void SetPanelAboveTarget(EditorPanelType panel, EditorPanelType targetPanel) // 上に追加
        {
            // The panel is not removed from any other container here; when no container holds the
            // target, nothing changes.
            var index = DockedContainers.FindIndex((x) => { return x.Contains(targetPanel); });
            if (index != -1)
            {
                var panels = DockedContainers[index].GetPanelTypes();
                // Inserting at the target's own position puts the panel just before it, e.g.
                // [ToolMenu, Palette] with target Palette at 1 becomes [ToolMenu, panel, Palette].
                var insertTargetIndex = DockedContainers[index].IndexOf(targetPanel);
                panels.Insert(insertTargetIndex, panel);
                DockedContainers[index].SetPanelTypes(panels);
            }
        }


        public void SetPanelBelowTarget(EditorPanelType panel, EditorPanelType targetPanel) // 下に追加
        {
            var index = DockedContainers.FindIndex((x) => { return x.Contains(targetPanel); });
            if (index != -1)
            {
                var panels = DockedContainers[index].GetPanelTypes();
                var insertTargetIndex = DockedContainers[index].IndexOf(targetPanel);
                // One past the target puts the panel right after it; a target at the end makes
                // this an append.
                panels.Insert(insertTargetIndex + 1, panel);
                DockedContainers[index].SetPanelTypes(panels);
            }
        }
    }
}
