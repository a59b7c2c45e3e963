/*
 * Fills a floating window's inner area with the one panel chosen for its layout entry. The panel
 * comes from the MainPanelManager and is wrapped in a one-item ContainedMainPanelCollection. A
 * ContainedMainPanelLayout places the panel and its separators across the whole client rectangle,
 * and does so again on every client size change. The layout's start and finish events bracket each
 * pass with SuspendLayout and ResumeLayout.
 */
using SpriteEditor.DataTransferObject;

namespace SpriteEditor;

internal class SubWindowPanelContainerBody : InteractivePanel
{
    private DefocusAgent defocusAgent;
    private ContainedMainPanelCollection panelCollection;
    private ContainedMainPanelLayout panelLayout;
    public SqThemeContentContainer ContainerStyle { get => panelCollection.Style; set => panelCollection.Style = value; }

    public SubWindowPanelContainerBody(EditorLayoutSubWindowContainerData layoutData, MainPanelManager mainPanelGenerator)
    {
        defocusAgent = new DefocusAgent(false);
        defocusAgent.EvDefocus += onDefocus;
        var panel = mainPanelGenerator.GetContainedPanel(layoutData.Type);
        // The collection supplies the panel list and the separators, and both are added as child
        // controls after the DefocusAgent.
        panelCollection = new ContainedMainPanelCollection([panel]);
        panelLayout = new ContainedMainPanelLayout(panelCollection);
        panelLayout.EvLayoutStart += onPanelManagerLayoutStart;
        panelLayout.EvLayoutFinish += onPanelManagerLayoutFinish;
        Controls.Add(defocusAgent);
        Controls.AddRange(panelCollection.GetPanels());
        Controls.AddRange(panelCollection.Separators);
        // Runs once so the panel is placed for the initial size before any resize event arrives.
        setLayout();
    }
    private void onDefocus()
    {
        Focus();
    }
    protected override void Dispose(bool disposing)
    {
        // Children are removed and handlers detached before the agent, the layout and the
        // collection are disposed.
        Controls.Clear();
        defocusAgent.EvDefocus -= onDefocus;
        defocusAgent.Dispose();
        panelLayout.EvLayoutStart -= onPanelManagerLayoutStart;
        panelLayout.EvLayoutFinish -= onPanelManagerLayoutFinish;
        panelLayout.Dispose();
        panelCollection.Dispose();
        base.Dispose(disposing);
    }
    private void setLayout()
    {
        panelLayout.ResetLayout(new Rectangle(0, 0, Width, Height));
    }
    protected override void OnClientSizeChanged(EventArgs e)
    {
        base.OnClientSizeChanged(e);
        setLayout();
    }
    private void onPanelManagerLayoutStart()
    {
        SuspendLayout();
    }
    private void onPanelManagerLayoutFinish()
    {
        ResumeLayout();
    }
}
