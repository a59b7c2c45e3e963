/*
 * Keeps the docked containers in the main window body in step with a layout structure. Reset keeps
 * containers whose layout data matches an entry of the new structure, disposes the rest, and
 * builds containers for the unmatched entries, all while the body's layout is suspended. Style is
 * pushed into every container, and each container's EvSizeAdjusted is forwarded as
 * EvAnyContainerSizeAdjusted.
 */
using SpriteEditor.DataTransferObject;
using SpriteEditor.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class DockedPanelContainerCollection
    {
        public event Action? EvAnyContainerSizeAdjusted;

        public int DpiRound(float x)
        {
            return body.DpiRound(x);
        }

        public SqThemeContentContainer Style
        {
            get => style;
            set
            {
                style = value;
                // New containers receive the style in addContainer, so this loop covers only the
                // containers already present.
                foreach (var c in containers)
                    c.Style = value;
            }
        }

        private MainWindowBodyPanel body;
        private MainPanelManager mainPanelGenerator;

        private DockedPanelContainer[] containers = [];
        private SqThemeContentContainer style = new();

        public DockedPanelContainerCollection(MainWindowBodyPanel body, MainPanelManager mainPanelGenerator)
        {
            this.body = body;
            this.mainPanelGenerator = mainPanelGenerator;
        }

        public void Clear()
        {
            foreach (var c in containers)
            {
                removeContainer(c);
            }
            containers = [];
        }

        public void Reset(EditorLayoutStructureData structure)
        {
            body.SuspendLayout();

            // Starts with the kept containers in their old order; new containers are inserted at
            // their index in the structure.
            var duplicated = new List<DockedPanelContainer>();

            foreach (var c in containers)
            {
                // 所属パネル変えてなかったら再利用できる
                if (structure.Containers.Any(x => EditorLayoutDockedContainerData.AreEqual(x, c.LayoutData)))
                {
                    duplicated.Add(c);
                    continue;
                }

                removeContainer(c);
            }

            for (int i = 0; i < structure.Containers.Length; i++)
            {
                if (!duplicated.Any(x => EditorLayoutDockedContainerData.AreEqual(x.LayoutData, structure.Containers[i])))
                {
                    var cont = new DockedPanelContainer(structure.Containers[i], mainPanelGenerator);
                    // Example: old [A, B] and new [A, C, B] keep [A, B], then C is inserted at
                    // index 1, giving [A, C, B].
                    duplicated.Insert(i, cont);
                    addContainer(cont);
                }
            }
            
            containers = [.. duplicated];

            body.ResumeLayout();
        }

        public DockedPanelContainer[] ToArray() => [.. containers];

        public bool Contains(EditorPanelType panelType)
        {
            return containers.Any(x => x.Contains(panelType));
        }

        private void addContainer(DockedPanelContainer c)
        {
            c.EvSizeAdjusted += onContainerSizeAdjusted;
            // Applying the current style before adding the container keeps it consistent with the
            // containers already shown.
            c.Style = style;
            body.Controls.Add(c);
        }

        private void removeContainer(DockedPanelContainer c)
        {
            // The container is removed from the body and unhooked before disposal, so a disposed
            // container no longer reports size changes.
            body.Controls.Remove(c);
            c.EvSizeAdjusted -= onContainerSizeAdjusted;
            c.Dispose();
        }

        private void onContainerSizeAdjusted()
        {
            EvAnyContainerSizeAdjusted?.Invoke();
        }
    }
}
