/*
 * Holds where a dragged entry would land in a hierarchical list and raises EvChanged only when
 * that target changes. Set compares states with the default equality of the state type. Disable
 * resets the state to index -1 with no position.
 */
using System;
using System.Collections.Generic;

namespace SpriteEditor
{
    internal class HierarchicalListViewMoveToPointer
    {
        private HierarchicalListViewMoveToState state;

        /// <summary>
        /// Any position other than None counts as enabled; the index is not checked.
        /// </summary>
        public bool Enabled => state.Position != HierarchicalListViewMoveToPosition.None;
        public int Index => state.Index;
        public HierarchicalListViewMoveToPosition Position => state.Position;

        public event Action EvChanged = () => { };

        public void Set(HierarchicalListViewMoveToState state)
        {
            if (!EqualityComparer<HierarchicalListViewMoveToState>.Default.Equals(this.state, state))
            {
                this.state = state;
                EvChanged();
            }
        }

        public void Disable()
        {
            if (state.Position != HierarchicalListViewMoveToPosition.None)
            {
                state = new HierarchicalListViewMoveToState(-1, HierarchicalListViewMoveToPosition.None);
                EvChanged();
            }
        }
    }
}
