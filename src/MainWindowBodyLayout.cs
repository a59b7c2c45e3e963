/*
 * Lays out the main window body by docking: each container, in collection order, takes a strip
 * from the side it docks to, and the canvas editor gets the rectangle that is left. The pass runs
 * again whenever the body's client size changes or any container reports a size adjustment, so a
 * dragged container size takes effect at once.
 */
namespace SpriteEditor;


internal class MainWindowBodyLayout
{
    private MainWindowBodyPanel body;
    private DockedPanelContainerCollection containers;
    private MainPanelManager panelGenerator;
    public event Action<int, Size>? EvContainerSizeChanged;
    private int dpiRound(float value)
    {
        return body.DpiRound(value);
    }
    public MainWindowBodyLayout(MainWindowBodyPanel body, DockedPanelContainerCollection containers, MainPanelManager panelGenerator)
    {
        this.body = body;
        this.containers = containers;
        this.panelGenerator = panelGenerator;
        this.body.ClientSizeChanged += this.onBodyClientSizeChanged;
        containers.EvAnyContainerSizeAdjusted += onAnyContainerSizeAdjusted;
    }
    public void Layout()
    {
        // Layout stays suspended until every container and the canvas have their new bounds, so
        // the body does not lay out again after each assignment.
        body.SuspendLayout();
        var bodySize = body.ClientSize;
        var x = 0;
        // A top gap of DpiRound(6) is kept above all containers and taken off the usable height.
        var y = body.DpiRound(6);
        var w = bodySize.Width;
        var h = bodySize.Height - body.DpiRound(6);
        var result = containers.ToArray();
        foreach (var container in result)
        {
            if (container.IsVertical)
            {
                // A container's maximum width leaves room for all other vertical containers plus a
                // DpiRound(32) strip. For example, a body 1000 wide with other containers
                // totalling 300 and DpiRound(32)=32 gives a maximum width of 668.
                var otherContainersWidth = containers.ToArray().Where(x => x != container && x.IsVertical).Sum(x => x.Width);
                container.MaxSize = new Size(bodySize.Width - otherContainersWidth - body.DpiRound(32), int.MaxValue);
            }
            else if (container.IsHorizontal)
            {
                var otherContainersHeight = containers.ToArray().Where(x => x != container && x.IsHorizontal).Sum(x => x.Height);
                container.MaxSize = new Size(int.MaxValue, bodySize.Height - otherContainersHeight - body.DpiRound(32));
            }
            // Left and top containers shrink the free rectangle from its origin, and right and
            // bottom ones from its far edge. For example, with a 1000x700 body, a gap of 6, a left
            // container 200 wide and then a right one 150 wide, they get x=0 and x=850, and the
            // canvas gets (200, 6, 650, 694).
            if (container.Direction == Directions.Left)
            {
                container.Bounds = new Rectangle(x, y, container.Width, h);
                x += container.Width;
                w -= container.Width;
            }
            else if (container.Direction == Directions.Right)
            {
                container.Bounds = new Rectangle(x + w - container.Width, y, container.Width, h);
                w -= container.Width;
            }
            else if (container.Direction == Directions.Top)
            {
                container.Bounds = new Rectangle(x, y, w, container.Height);
                y += container.Height;
                h -= container.Height;
            }
            else
            {
                container.Bounds = new Rectangle(x, y + h - container.Height, w, container.Height);
                h -= container.Height;
            }
            container.Update();
        }
        var canvasEdit = panelGenerator.GetCanvasEdit();

        canvasEdit.Bounds = new Rectangle(x, y, w, h);
        canvasEdit.Update();

        body.ResumeLayout();
    }
    private void onBodyClientSizeChanged(object? sender, EventArgs e)
    {
        Layout();
    }
    private void onAnyContainerSizeAdjusted()
    {
        Layout();
    }
}
