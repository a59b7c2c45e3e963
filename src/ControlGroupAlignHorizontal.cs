/*
 * Lays out components left to right inside the group's bounds. Each child is either a plain
 * Control whose Bounds are set directly or a nested group that receives UpdateLayout. One optional
 * stretch component absorbs the difference between the group width and the summed widths, margins,
 * padding and gaps, so the row fills the group exactly. Children fill the height minus padding and
 * their vertical margins, unless registered with SetMiddle, which keeps their own height and
 * centers them. Padding changes relayout at once; Gap changes wait for the next SetLayout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#nullable disable

namespace SpriteEditor
{
    // 横方向に部品を整列させるレイアウト
    // 各部品は大きさを自由に変えられるが、縦方向の大きさは可能な限りGroupいっぱいに拡大される
    // 左から要素のマージンが配置され、要素が横幅が配置され、要素の右マージンが加えられる形で要素の横幅が調整される
    // 要素の横幅の調整が終わった後で、stretchComponentの横幅が調整され、要素全体の幅がGroupの幅に調整される
    // MiddleComponentを設定すると、その部品に関しては縦幅が可能な限りいっぱいに拡大される動作が停止し、縦方向の中央に配置される
    // 最初にパディング分ずらされる
    // マージンを設定できる
    // stretchComponentを大きくして、要素全体の幅がGroupの幅になるようにする
    internal class ControlGroupAlignHorizontal : ControlGroup
    {
        private EmittingObject<Padding> padding;
        private IGroupableComponent[] components;
        // サイズ調整拡張用の部品
        private IGroupableComponent stretchComponent;
        private System.Collections.Generic.HashSet<IGroupableComponent> middleComponent = new HashSet<IGroupableComponent>();

        private Control[] controls;

        /// <summary>
        /// The scale comes from the first component, so the group needs at least one.
        /// </summary>
        public override float DpiScale => components[0].DpiScale;
        public override Control[] Controls => controls;

        // 左右をパディングする
        public Padding Padding { get => padding.Value; set => padding.Value = value; }
        // 各要素間の空間を調整する
        // DpiRound(Gap)で調整する必要がある
        public int Gap { get; set; }

        // 要素が全て収まったときの横幅
        public int ContentWidth => Padding.Horizontal + components.Sum(c => c.Width + c.Margin.Horizontal) + (components.Length > 1 ? DpiRound(Gap) * (components.Length - 1) : 0);
        public ControlGroupAlignHorizontal(params IGroupableComponent[] components)
        {
            ResetComponents(components);

            padding = new EmittingObject<Padding>(new Padding(0));
            padding.EvChanged += SetLayout;
        }
        // 登録した部品をリセットする
        public void ResetComponents(params IGroupableComponent[] components)
        {
            // Nested groups are flattened into their controls, so the resulting list holds only
            // real controls.
            this.components = components;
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
            controls = controlList.ToArray();
        }
        // stretchComponentを設定する
        public void SetStretchComponent(IGroupableComponent comp)
        {
            // Components not in the current list are ignored.
            if (components.Contains(comp))
            {
                stretchComponent = comp;
            }
        }
        public void SetMiddle(IGroupableComponent comp)
        {
            if (components.Contains(comp))
            {
                middleComponent.Add(comp);
            }
        }

        // Layoutが更新されるときはこのメソッドが呼び出される
        public override void UpdateLayout(Rectangle bounds)
        {
            SetBounds(bounds);
            SetLayout();
        }

        public void SetLayout()
        {
            // サイズ調整を行う
            if (stretchComponent != null)
            {
                // Example: Width 300, padding 10+10, two components 50 and 100 wide with no
                // margins, and Gap 5 at scale 1 give diff = 300 - 20 - 150 - 5 = 125. The stretch
                // component grows to its width plus 125; a negative diff shrinks it.
                int diff = Width - Padding.Horizontal - components.Sum(x => x.Width + x.Margin.Horizontal) - DpiRound(Gap) * (components.Length - 1);
                stretchComponent.Width = stretchComponent.Width + diff;
            }

            // Positions are in the parent's coordinates, offset by the group's own Location, not
            // relative to the group.
            int x = Location.X + Padding.Left;
            int y = Location.Y + Padding.Top;
            int h = Height - Padding.Vertical;
            for (int i = 0; i < components.Length; i++)
            {
                Rectangle rect;
                if(middleComponent.Contains(components[i]))
                {
                    // Centered example: a 20-high child in h = 100 gets y + 50 - 10 = y + 40; its
                    // top margin is not used here.
                    rect = new Rectangle(x + components[i].Margin.Left, y + h / 2 - components[i].Height / 2, components[i].Width, components[i].Height);
                }
                else
                {
                    rect = new Rectangle(x + components[i].Margin.Left, y + components[i].Margin.Top, components[i].Width, h - components[i].Margin.Vertical);
                }
                if(components[i] is IControlGroup group)
                {
                    group.UpdateLayout(rect);
                }
                else if(components[i] is Control ctrl)
                {
                    ctrl.Bounds = rect;
                }
                // The advance uses each child's Width after stretching, plus both margins and the
                // scaled gap.
                x += components[i].Width + components[i].Margin.Horizontal + DpiRound(Gap);
            }
        }
    }
}
