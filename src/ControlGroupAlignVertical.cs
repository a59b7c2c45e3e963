/*
 * Stacks components top to bottom, as the vertical counterpart of the horizontal group. A stretch
 * component's height absorbs the gap between the group height and the content height, and other
 * children fill the width minus padding and margins. SetCenter keeps a child's own width and
 * centers it horizontally, while SetFreeSize keeps its own width but left-aligns it at its margin;
 * centering wins if a child is in both sets. The flat Controls list is built once in the
 * constructor from plain controls and nested groups' controls. Padding changes relayout at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#nullable disable

namespace SpriteEditor
{
    // 縦方向に部品を整列させるレイアウト
    // 各部品は大きさを自由に変えられるが、横方向の大きさは可能な限りGroupいっぱいに拡大される
    // 上から要素の上マージンが配置され、要素の縦幅が配置され、要素の下マージンが加えられる形で要素の縦幅が調整される
    // 要素の縦幅の調整が終わった後で、stretchComponentの縦幅が調整され、要素全体の高さがGroupの高さに調整される
    // CenterComponentを設定すると、その部品に関しては横幅が可能な限りいっぱいに拡大される動作が停止し、横方向の中央に配置される
    // 最初にパディング分ずらされる
    // マージンを設定できる
    // stretchComponentを大きくして、要素全体の高さがGroupの高さになるようにする
    internal class ControlGroupAlignVertical : ControlGroup
    {
        private EmittingObject<Padding> padding;
        private IGroupableComponent[] components;
        // サイズ調整拡張用の部品
        private IGroupableComponent stretchComponent;
        // 各部品ごとの拡張比率
        private float[] stretchRates;
        private System.Collections.Generic.HashSet<IGroupableComponent> centerComponent = new HashSet<IGroupableComponent>();
        private System.Collections.Generic.HashSet<IGroupableComponent> freeSizeComponent = new HashSet<IGroupableComponent>();

        /// <summary>
        /// This reads the first component's scale, so at least one component is required.
        /// </summary>
        public override float DpiScale => components[0].DpiScale;
        public override Control[] Controls { get; }
        // 左右をパディングする
        public Padding Padding { get => padding.Value; set => padding.Value = value; }
        // 各要素間の空間を調整する
        // DpiRound(Gap)で調整する必要がある
        public int Gap { get; set; }

        // 要素が全て収まったときの縦幅
        public int ContentHeight => Padding.Vertical + (components.Length - 1) * DpiRound(Gap) + components.Sum(c => c.Height + c.Margin.Vertical);
        public ControlGroupAlignVertical(params IGroupableComponent[] components)
        {
            this.components = components;
            stretchRates = new float[components.Length];
            Array.Fill(stretchRates, 0f);
            List<Control> controlList = new List<Control>();
            foreach (var c in components)
            {
                if (c is IControlGroup group)
                {
                    controlList.AddRange(group.Controls);
                }
                else if (c is Control ctrl)
                {
                    controlList.Add(ctrl);
                }
            }
            Controls = controlList.ToArray();

            padding = new EmittingObject<Padding>(new Padding(0));
            padding.EvChanged += setLayout;
        }
        // stretchComponentを設定する
        public void SetStretchComponent(IGroupableComponent comp)
        {
            // A component outside the constructor's list is ignored.
            if(components.Contains(comp))
            {
                stretchComponent = comp;
            }
        }
        public void SetCenter(IGroupableComponent comp)
        {
            if (components.Contains(comp))
            {
                centerComponent.Add(comp);
            }
        }
        public void SetFreeSize(IGroupableComponent comp)
        {
            if (components.Contains(comp))
            {
                freeSizeComponent.Add(comp);
            }
        }

        // Layoutが更新されるときはこのメソッドが呼び出される
        public override void UpdateLayout(Rectangle bounds)
        {
            SetBounds(bounds);
            setLayout();
        }

        private void setLayout()
        {
            // サイズ調整を行う
            if (stretchComponent != null)
            {
                // Example: Height 400, padding 8 top and bottom, three children 30, 40 and 100
                // high with no margins, and Gap 4 at scale 1 give diff = 400 - 16 - 170 - 8 = 206.
                // The stretch child becomes its height plus 206, and that new height is used when
                // stacking the children below it.
                int diff = Height - Padding.Vertical - components.Sum(x => x.Height + x.Margin.Vertical) - DpiRound(Gap) * (components.Length - 1);
                stretchComponent.Height = stretchComponent.Height + diff;
            }

            // Children are placed in the parent's coordinate space, starting from the group's
            // Location plus the padding.
            int x = this.Location.X + Padding.Left;
            int y = this.Location.Y + Padding.Top;
            int w = this.Width - Padding.Horizontal;
            for (int i = 0; i < components.Length; i++)
            {
                Rectangle rect;
                if(centerComponent.Contains(components[i]))
                {
                    // Centering example: w = 200 and a 60-wide child give x + 100 - 30 = x + 70.
                    // The left margin is ignored, but the top margin still applies.
                    rect = new Rectangle(x + w / 2 - components[i].Width / 2, y + components[i].Margin.Top, components[i].Width, components[i].Height);
                }
                else if(freeSizeComponent.Contains(components[i]))
                {
                    rect = new Rectangle(x + components[i].Margin.Left, y + components[i].Margin.Top, components[i].Width, components[i].Height);
                }
                else
                {
                    // The default case stretches the width: w = 200 with 5 px side margins gives a
                    // 190-wide child at x + 5.
                    rect = new Rectangle(x + components[i].Margin.Left, y + components[i].Margin.Top, w - components[i].Margin.Horizontal, components[i].Height);
                }
                if (components[i] is IControlGroup group)
                {
                    group.UpdateLayout(rect);
                }
                else if (components[i] is Control ctrl)
                {
                    ctrl.Bounds = rect;
                }
                // The next top lies below this child's height, both vertical margins and the
                // scaled gap.
                y += components[i].Height + components[i].Margin.Vertical + DpiRound(Gap);
            }
        }
    }
}
