/*
 * Invisible zero-size panel that signals that focus should be dropped for the control it is placed
 * in. When given a parent, it subscribes to the parent's MouseDown and to the EvDefocus of each
 * sibling that is IDefocusable or IDefocusablePanel (for panels, their own agent's event), and it
 * follows siblings as they are added or removed. Any of those signals optionally focuses the agent
 * and then raises its own EvDefocus, so a nested panel's agent chains up into the outer one.
 * Ignore keeps an object from being subscribed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#nullable disable

namespace SpriteEditor
{
    // フォーカス解除
    internal class DefocusAgent : Panel, IDefocusable
    {
        public event Action EvDefocus = () => { };

        /// <summary>
        /// When true, the agent takes focus itself before raising EvDefocus.
        /// </summary>
        private bool selectable;
        HashSet<IDefocusable> defocusables = new HashSet<IDefocusable>();
        HashSet<IDefocusablePanel> defocusablePanels = new HashSet<IDefocusablePanel>();
        /// <summary>
        /// The last parent subscribed to, kept so its handlers can be removed when Parent changes
        /// or the agent is disposed.
        /// </summary>
        Control parent;

        HashSet<object> ignoreControls = new HashSet<object>();

        public DefocusAgent(bool selectable = false)
        {
            this.selectable = selectable;
            Size = Size.Empty;
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes from the parent and from every tracked sibling, so those controls keep
            // no handler pointing back to this agent.
            if(parent != null)
            {
                removeParentEvents(parent);
            }
            foreach(IDefocusablePanel panel in defocusablePanels)
            {
                removeDefocusablePanel(panel);
            }   
            foreach(IDefocusable ctrl in defocusables)
            {
                removeDefocusable(ctrl);
            }
            base.Dispose(disposing);
        }

        public void Ignore(object ctrl)
        {
            // Ignored objects that were already subscribed are unsubscribed at once; later adds
            // skip them.
            ignoreControls.Add(ctrl);
            if(ctrl is IDefocusablePanel panel)
            {
                removeDefocusablePanel(panel);
            }
            else if(ctrl is IDefocusable control)
            {
                removeDefocusable(control);
            }
        }

        private void addControl(object ctrl)
        {
            // The agent itself appears among its parent's controls and is IDefocusable, so
            // subscribing to its own EvDefocus would make it re-raise endlessly.
            if(ctrl == this)
            {
                return;
            }
            if(ignoreControls.Contains(ctrl))
            {
                return;
            }
            // IDefocusablePanel is tested first, so an object implementing both interfaces is
            // tracked only as a panel.
            if(ctrl is IDefocusablePanel panel)
            {
                setDefocusablePanelEvents(panel);
                defocusablePanels.Add(panel);
            }
            else if(ctrl is IDefocusable control)
            {
                setDefocusableEvents(control);
                defocusables.Add(control);
            }
        }

        private void removeDefocusablePanel(IDefocusablePanel ctrl)
        {
            if(ctrl == this)
            {
                return;
            }
            removeDefocusablePanelEvents(ctrl);
        }
        private void removeDefocusable(IDefocusable ctrl)
        {
            if(ctrl == this)
            {
                return;
            }
            removeDefocusableEvents(ctrl);
        }

        private void setParentEvents(Control parent)
        {
            parent.MouseDown += onParentMouseDown;
            parent.ControlAdded += onParentControlAdded;
            parent.ControlRemoved += onParentControlRemoved;
        }
        private void removeParentEvents(Control parent)
        {
            parent.MouseDown -= onParentMouseDown;
            parent.ControlAdded -= onParentControlAdded;
            parent.ControlRemoved -= onParentControlRemoved;
        }
        private void setDefocusablePanelEvents(IDefocusablePanel panel)
        {
            panel.DefocusAgent.EvDefocus += onControlDefocus;
        }
        private void removeDefocusablePanelEvents(IDefocusablePanel panel)
        {
            panel.DefocusAgent.EvDefocus -= onControlDefocus;
        }
        private void setDefocusableEvents(IDefocusable ctrl)
        {
            ctrl.EvDefocus += onControlDefocus;
        }
        private void removeDefocusableEvents(IDefocusable ctrl)
        {
            ctrl.EvDefocus -= onControlDefocus;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // The old parent and its siblings are released before the new parent is hooked, so
            // moving the agent does not keep the old subscriptions.
            if(parent != null)
            {
                removeParentEvents(parent);
                foreach(IDefocusablePanel panel in defocusablePanels)
                {
                    removeDefocusablePanel(panel);
                }
                foreach(IDefocusable ctrl in defocusables)
                {
                    removeDefocusable(ctrl);
                }
                parent = null;
            }
            if(Parent != null)
            {
                setParentEvents(Parent);
                // Existing siblings are picked up here; later ones arrive through ControlAdded.
                foreach (var ctrl in Parent.Controls)
                {
                    addControl(ctrl);
                }
                parent = Parent;
            }
        }

        private void onParentMouseDown(object sender, MouseEventArgs e)
        {
            // The sender is the parent, so this stops clicks only when the parent itself was
            // passed to Ignore.
            if(sender != null)
            {
                if (ignoreControls.Contains(sender)) { return; }
            }

            if(selectable)
            {
                Focus();
            }
            EvDefocus();
        }
        private void onParentControlAdded(object sender, ControlEventArgs e)
        {
            if(e.Control != null)
            {
                addControl(e.Control);
            }
        }
        private void onParentControlRemoved(object sender, ControlEventArgs e)
        {
            if(e.Control != null)
            {
                if(e.Control is IDefocusablePanel panel)
                {
                    removeDefocusablePanel(panel);
                }
                else if(e.Control is IDefocusable control)
                {
                    removeDefocusable(control);
                }
            }
        }
        private void onControlDefocus()
        {
            if (selectable)
            {
                Focus();
            }
            EvDefocus();
        }
    }
}
