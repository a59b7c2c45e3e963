/*
 * A window for resizing the canvas. An anchor grid picks the anchor point, and two numeric fields
 * set width and height, each with a grid-units readout and up/down buttons that step in grid
 * cells. Every field change is pushed to the view model through vm.SetValues. When the view model
 * changes the canvas size itself, the fields are refreshed with isSuspendingToSetValues set so the
 * change is not sent back. Each close calls vm.End with whether OK was pressed and the window
 * location; OK, Cancel and the view model's forced shutdown differ only in that flag.
 */
#nullable enable
using SpriteEditor.ViewModel;
using System.Drawing;

namespace SpriteEditor
{
    class SubWindowCanvasResize : AdvancedForm
    {
        private SubWindowCanvasResizeViewModel vm;
        private ControlGroupHeadline groupHeadlineAnchor;
        private AnchorGrid anchorGrid;
        private ControlGroupFooter2Buttons groupFooter;
        private ControlGroupHeadline groupHeadlineSize;
        private ControlGroupNumericFieldArrayPlus groupSize;
        private ControlGroupAlignVertical group;
        /// <summary>
        /// The localized string.Format pattern; the rounded unit count for each axis is its single
        /// argument.
        /// </summary>
        private string gridUnitsText;
        /// <summary>
        /// Canvas width divided by grid width, recomputed in setGridUnitsText; gridUnitsH does the
        /// same for height.
        /// </summary>
        private float gridUnitsW;
        private float gridUnitsH;
        /// <summary>
        /// OnClosing reads this flag. Only onOkClicked sets it true, and it keeps its default false
        /// if the window is closed any other way.
        /// </summary>
        private bool okClicked;
        /// <summary>
        /// vm으로부터 GroupSize에 값을 처리할 때 vm의 SetValues를 호출하는 것을 방지하기 위한 설정값
        /// </summary>
        private bool isSuspendingToSetValues;


        public SubWindowCanvasResize(SubWindowCanvasResizeViewModel vm)
        {
            this.vm = vm;
            MaximizeBox = false;
            MinimizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ShowInTaskbar = false;
            Icon = WindowsGUI.Resources.GetIcon();


            groupHeadlineAnchor = new ControlGroupHeadline();
            anchorGrid = new AnchorGrid();
            anchorGrid.Margin = DpiPadding(bottom: 8);
            groupFooter = new ControlGroupFooter2Buttons(buttonRight: true);
            groupFooter.Button0.EvClicked += onOkClicked;
            groupFooter.Button1.EvClicked += onCancelClicked;
            groupHeadlineSize = new ControlGroupHeadline();
            groupSize = new ControlGroupNumericFieldArrayPlus(2);
            groupSize.Margin = DpiPadding(left: 16, right: 16, bottom: 16);
            groupSize.Inputs[0].MinValue = 1;
            groupSize.Inputs[0].MaxValue = 10000;
            // Each value change feeds vm.SetValues and refreshes the grid-units text through
            // onValuesChanged.
            groupSize.Inputs[0].EvValueChanged += onValuesChanged;
            groupSize.Inputs[0].EvEnterKeyPressed += onOkClicked;
            // The grid-units text can change width when its text changes, so the layout is redone.
            groupSize.Texts[0].SizeChanged += (object x, EventArgs y) => { setLayout(); };
            groupSize.Texts[0].MouseWheel += onGridUnitsWMouseWheel;

            // The up/down buttons and the mouse wheel step the width in whole grid cells instead
            // of single pixels.
            groupSize.UpDowns[0].EvDownClicked += onGridUnitsWDownClicked;
            groupSize.UpDowns[0].EvUpClicked += onGridUnitsWUpClicked;
            groupSize.UpDowns[0].MouseWheel += onGridUnitsWMouseWheel;

            groupSize.Inputs[1].MinValue = 1;
            groupSize.Inputs[1].MaxValue = 10000;
            groupSize.Inputs[1].EvValueChanged += onValuesChanged;
            groupSize.Inputs[1].EvEnterKeyPressed += onOkClicked;
            groupSize.Texts[1].SizeChanged += (object x, EventArgs y) => { setLayout(); };
            groupSize.Texts[1].MouseWheel += onGridUnitsHMouseWheel;
            
            groupSize.UpDowns[1].EvDownClicked += onGridUnitsHDownClicked;
            groupSize.UpDowns[1].EvUpClicked += onGridUnitsHUpClicked;
            groupSize.UpDowns[1].MouseWheel += onGridUnitsHMouseWheel;


            group = new ControlGroupAlignVertical(groupHeadlineAnchor, anchorGrid, groupHeadlineSize, groupSize, groupFooter);
            group.SetCenter(anchorGrid);
            group.Gap = DpiRound(8);
            group.Padding = DpiPadding(8);


            Controls.AddRange(group.Controls);
            Controls.Add(new DefocusAgent(selectable: true));


            vm.Bind.Language(this, l =>
            {
                Text = Resources.Text.SubWinCanvasResize_Title;
                // 라벨 텍스트
                groupHeadlineAnchor.Label.Text = Resources.Text.SubWinCanvasResize_Anchor;
                groupHeadlineSize.Label.Text = Resources.Text.SubWinCanvasResize_Size;
                groupSize.Labels[0].Text = $"{Resources.Text.General_Width}:";
                groupSize.Labels[1].Text = $"{Resources.Text.General_Height}:";
                gridUnitsText = Resources.Text.SubWinCanvasResize_GridUnits;
                
                // 버튼
                groupFooter.Button0.Text = Resources.Text.General_Ok;
                groupFooter.Button1.Text = Resources.Text.General_Cancel;
            });

            vm.Bind.Theme.Common(this, x =>
            {
                BackColor = x.Components.Window.Back.ToColor();
                groupHeadlineAnchor.Label.ForeColor = x.Components.Window.Text.ToColor();
                groupHeadlineAnchor.Border.ForeColor = x.Components.Window.Border.ToColor();
                groupHeadlineSize.Label.ForeColor = x.Components.Window.Text.ToColor();
                groupHeadlineSize.Border.ForeColor = x.Components.Window.Border.ToColor();
                groupSize.Labels[0].ForeColor = x.Components.Window.Text.ToColor();
                groupSize.Labels[1].ForeColor = x.Components.Window.Text.ToColor();
                groupSize.Texts[0].ForeColor = x.Components.Window.Text.ToColor();
                groupSize.Texts[1].ForeColor = x.Components.Window.Text.ToColor();
                groupFooter.Border.ForeColor = x.Components.Window.Border.ToColor();

                anchorGrid.Style = x.Components.AnchorGrid;
                groupSize.Inputs[0].Style = x.Components.InputBox;
                groupSize.Inputs[1].Style = x.Components.InputBox;
                groupSize.UpDowns[0].Style = x.Components.UpDown;
                groupSize.UpDowns[1].Style = x.Components.UpDown;
                groupFooter.Button0.Style = x.Components.TextButton;
                groupFooter.Button1.Style = x.Components.TextButton;
            });


            vm.EvCanvasSizeChanged += onVmCanvasSizeChanged;
            vm.EvForcedShutdown += onVmForcedShutdown;
            // The client size is fixed at 320 by 275 DPI-scaled units.
            ClientSize = DpiSize(320, 275);
            setLayout();
        }


        private void setLayout()
        {
            group.UpdateLayout(new Rectangle(Point.Empty, ClientSize));
        }
        

        private void setGridUnitsText()
        {
            // Reads the view model's sizes, not the fields, so it must run after vm.SetValues.
            // Float division: canvas 100 with grid 30 gives 3.333..., shown rounded to 3.33.
            gridUnitsW = (float)vm.CanvasSize.Width / vm.GridSize.Width;
            gridUnitsH = (float)vm.CanvasSize.Height / vm.GridSize.Height;
            groupSize.Texts[0].Text = string.Format(gridUnitsText, MathF.Round(gridUnitsW, 2));
            groupSize.Texts[1].Text = string.Format(gridUnitsText, MathF.Round(gridUnitsH, 2));
            // Laid out again because the new texts can change width.
            setLayout();
        }


        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Setting Value raises EvValueChanged, so the flag stops these seeded values from
            // being sent back through vm.SetValues.
            isSuspendingToSetValues = true;
            anchorGrid.SelectedCoords = vm.Anchor;
            groupSize.Inputs[0].Value = vm.CanvasSize.Width;
            groupSize.Inputs[1].Value = vm.CanvasSize.Height;
            // The grid-units texts and step buttons show only when the grid is visible.
            groupSize.Texts[0].Visible = vm.GridVisible;
            groupSize.Texts[1].Visible = vm.GridVisible;
            groupSize.UpDowns[0].Visible = vm.GridVisible;
            groupSize.UpDowns[1].Visible = vm.GridVisible;
            isSuspendingToSetValues = false;
        }
        

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Runs on each close after base OnClosing and passes okClicked and the current window
            // location to the view model.
            vm.End(okClicked, Location);
        }


        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Only the bindings are released; this form does not dispose vm.
            vm.Bind.Release(this);
        }


        /// <summary>
        /// Size의 WidthNumericUpDown이나 HeightNumericUpDown의 값이 변했을 때, vm의 SetValues를 호출하고, 값을 반영함.
        /// </summary>
        private void onValuesChanged()
        {
            if (!isSuspendingToSetValues)
            {
                // The offset is the negated anchor coordinates, so anchor (1, 2) becomes (-1, -2);
                // the size is the two field values cast to int.
                vm.SetValues(new Point(-anchorGrid.SelectedCoords.X, -anchorGrid.SelectedCoords.Y), new Size((int)groupSize.Inputs[0].Value, (int)groupSize.Inputs[1].Value));
            }
            // Runs even while suspended, so sizes that come from the view model also update the
            // readout.
            setGridUnitsText();
        }


        private void onGridUnitsWUpClicked()
        {
            // When the width is an exact multiple of the grid width it grows by one cell, so
            // canvas 96 with grid 32 becomes 128. Otherwise it is set to Nztk.Ceiling of canvas
            // divided by grid, times the grid width.
            if (vm.CanvasSize.Width % vm.GridSize.Width == 0)
            {
                groupSize.Inputs[0].Value += vm.GridSize.Width;
            }
            else
            {
                // Assigning Value raises the value-change path, which sends the new size to
                // vm.SetValues.
                groupSize.Inputs[0].Value = Nztk.Ceiling((float)vm.CanvasSize.Width / vm.GridSize.Width) * vm.GridSize.Width;
            }
        }


        private void onGridUnitsWDownClicked()
        {
            // At or below one cell the width becomes exactly one grid width, so canvas 20 with
            // grid 32 becomes 32. Above that, an exact multiple shrinks by one cell (96 becomes
            // 64), and any other width is set to Nztk.Floor of the quotient times the grid width.
            if (vm.CanvasSize.Width <= vm.GridSize.Width)
            {
                groupSize.Inputs[0].Value = vm.GridSize.Width;
            }
            else
            {
                if (vm.CanvasSize.Width % vm.GridSize.Width == 0)
                {
                    groupSize.Inputs[0].Value -= vm.GridSize.Width;
                }
                else
                {
                    groupSize.Inputs[0].Value = Nztk.Floor((float)vm.CanvasSize.Width / vm.GridSize.Width) * vm.GridSize.Width;
                }
            }
        }


        private void onGridUnitsHUpClicked()
        {
            // The same stepping rule as onGridUnitsWUpClicked, applied to height and grid height.
            if (vm.CanvasSize.Height % vm.GridSize.Height == 0)
            {
                groupSize.Inputs[1].Value += vm.GridSize.Height;
            }
            else
            {
                groupSize.Inputs[1].Value = Nztk.Ceiling((float)vm.CanvasSize.Height / vm.GridSize.Height) * vm.GridSize.Height;
            }
        }


        private void onGridUnitsHDownClicked()
        {
            // The same rule as onGridUnitsWDownClicked, applied to height: at or below one cell it
            // becomes exactly one grid height.
            if (vm.CanvasSize.Height <= vm.GridSize.Height)
            {
                groupSize.Inputs[1].Value = vm.GridSize.Height;
            }
            else
            {
                if (vm.CanvasSize.Height % vm.GridSize.Height == 0)
                {
                    groupSize.Inputs[1].Value -= vm.GridSize.Height;
                }
                else
                {
                    groupSize.Inputs[1].Value = Nztk.Floor((float)vm.CanvasSize.Height / vm.GridSize.Height) * vm.GridSize.Height;
                }
            }
        }


        private void onGridUnitsWMouseWheel(object? sender, MouseEventArgs e)
        {
            // A positive delta steps up; zero or negative steps down.
            if (e.Delta > 0)
            {
                onGridUnitsWUpClicked();
            }
            else
            {
                onGridUnitsWDownClicked();
            }
        }


        private void onGridUnitsHMouseWheel(object? sender, MouseEventArgs e)
        {
            // The same wheel mapping as for width, applied to the height field.
            if (e.Delta > 0)
            {
                onGridUnitsHUpClicked();
            }
            else
            {
                onGridUnitsHDownClicked();
            }
        }


        private void onVmCanvasSizeChanged()
        {
            // Suspends vm.SetValues so a size coming from the view model is not sent back. The
            // grid-units text still refreshes through onValuesChanged.
            isSuspendingToSetValues = true;
            groupSize.Inputs[0].Value = vm.CanvasSize.Width;
            groupSize.Inputs[1].Value = vm.CanvasSize.Height;
            isSuspendingToSetValues = false;
        }


        private void onOkClicked()
        {
            // Set before Close so OnClosing passes true to vm.End.
            okClicked = true;
            Close();
        }


        private void onCancelClicked()
        {
            // An explicit cancel reports false to vm.End.
            okClicked = false;
            Close();
        }


        private void onVmForcedShutdown()
        {
            // A forced shutdown from the view model is reported as a cancel.
            okClicked = false;
            Close();
        }
    }
}
