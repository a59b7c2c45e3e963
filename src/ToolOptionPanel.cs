/*
 * Shows the option controls of the currently selected tool in a single row, left to right and
 * vertically centred. A ToolOptionControlManager holds the controls of every tool. Theme changes
 * restyle all of those controls, and a tool change swaps the panel's children for the new tool's
 * set and lays them out again. The row is also rebuilt on every size change so the vertical
 * centring follows the panel height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SpriteEditor.DataTransferObject;
using SpriteEditor.ViewModel;
using SpriteEditor.Windows;

namespace SpriteEditor
{
    internal class ToolOptionPanel : AdvancedPanel, IDefocusablePanel
    {
        public DefocusAgent DefocusAgent { get; } = new(false);

        private ToolOptionViewModel vm;
        private ToolOptionControlManager ctrls;

        /// <summary>
        /// A copy of the bound CurrentTool value, which setControls uses to pick the control set.
        /// </summary>
        private Tools currentTool;

        public ToolOptionPanel(ToolOptionViewModel vm)
        {
            this.vm = vm;

            ctrls = new(vm, this.Font);

            vm.Bind.Theme.Common(this, x =>
            {
                BackColor = x.Components.Window.Back.ToColor();

                setBorderStyle(x.Components.Window.Border);
                setLabelStyle(x.Components.Window.Text);
                setCheckBoxStyle(x.Components.CheckBox);
                setNumericUpDownStyle(x.Components.InputBox);
            });

            // Every tool's controls are toggled, so after a tool switch the new controls
            // already have the panel's Enabled state.
            vm.Enabled.Bind(b =>
            {
                foreach (Control c in ctrls.GetControls())
                    c.Enabled = b;
            });
            vm.CurrentTool.Bind(t =>
            {
                currentTool = t;
                setControls();
            });
        }

        private void setControls()
        {
            this.SuspendLayout();
            // Clear only detaches the previous tool's controls, and the manager keeps them for
            // when that tool returns. DefocusAgent has to be added back each time because the
            // clear removes it as well.
            this.Controls.Clear();
            this.Controls.AddRange(ctrls.Get(currentTool));
            this.Controls.Add(DefocusAgent);
            setLayout();
            this.ResumeLayout();
        }

        private void setLayout()
        {
            // Labels get an extra 2 scaled pixels after them, and numeric boxes get a fixed width
            // of 72 scaled pixels; at DpiScale 1.5 these are 3 and 108.
            int left = 0;
            foreach (var c in ctrls.Get(vm.CurrentTool.Value))
            {
                // Centred on the panel height: a control 24 high in a panel 30 high sits at y 3.
                c.Location = new(left, (Height - c.Height) / 2);

                if (c is AdvancedHandleNumericUpDown)
                {
                    // The width is set before it is added to left, so the next control starts
                    // after the new width.
                    c.Width = Brabenia.RoundI(72 * DpiScale);
                }
                else if (c is AdvancedLabel)
                {
                    left += Brabenia.RoundI(2 * DpiScale);
                }

                left += c.Width;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            setLayout();
        }

        private void setLabelStyle(BrabeniaColor style)
        {
            foreach (Control c in ctrls.GetControls())
            {
                if (c is AdvancedLabel label)
                {
                    label.Style = style;
                    // AutoSize makes the label width follow its 9 point text, and setLayout then
                    // reads that width.
                    label.Font = new(label.Font.FontFamily, 9);
                    label.TextAlign = ContentAlignment.MiddleLeft;
                    label.AutoSize = true;
                }
            }
        }

        private void setCheckBoxStyle(SqThemeComponentCheckBox style)
        {
            foreach (Control c in ctrls.GetControls())
            {
                if (c is AdvancedCheckBox chk)
                {
                    chk.Style = style;
                    chk.Font = new(chk.Font.FontFamily, 9);
                    chk.AutoSize = true;
                }
            }
        }

        private void setNumericUpDownStyle(SqThemeComponentInputBox style)
        {
            foreach (Control c in ctrls.GetControls())
            {
                if (c is AdvancedHandleNumericUpDown nud)
                {
                    nud.Style = style;
                    // Numeric boxes are skipped when moving focus with Tab.
                    nud.TabStop = false;
                }
            }
        }

        private void setBorderStyle(BrabeniaColor color)
        {
            foreach (Control c in ctrls.GetControls())
            {
                if (c is AdvancedBorder border)
                {
                    border.ForeColor = color.ToColor();
                    // The border is 16 scaled pixels plus one wide and 24 scaled pixels high,
                    // which gives 17 by 24 at scale 1.
                    border.Size = new(Brabenia.RoundI(16 * DpiScale) + 1, Brabenia.RoundI(24 * DpiScale));
                }
            }
        }
    }
}
