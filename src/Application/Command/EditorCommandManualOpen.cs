/*
 * Opens the manual's web address through the system shell; any failure to start it is swallowed
 * silently.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandManualOpen : IEditorCommand {
        public EditorCommandManualOpen() {
        }

        public void Execute(EditorCommandArgs args)
        {
            const string URL = "https://docs.example/works/tools/sq-paint/manual?source=sq";

            try {
                // Shell execute lets the operating system hand the address to its default handler
                // instead of running it as a program.
                System.Diagnostics.ProcessStartInfo pinfo = new System.Diagnostics.ProcessStartInfo(URL) {
                    UseShellExecute = true,
                };
                System.Diagnostics.Process.Start(pinfo);
            } catch {
            }
        }
    }
}
