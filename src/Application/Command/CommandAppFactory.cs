using SpriteEditor.Domain;
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application.Command
{
    /// <summary>
    /// Builds the command services once. Availability is built before the executor, so the
    /// availability table is filled before any command can run.
    /// </summary>
    internal class CommandAppFactory
    {
        public readonly CommandAvailabilityAppService Availability;
        public readonly CommandExecutorAppService Executor;
        public readonly ShortcutAppService Shortcut;

        public CommandAppFactory(EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
        {
            Availability = new CommandAvailabilityAppService(domains.CommandAvailability, domains.Settings, domains.Context, domains.CanvasRegistry, services.Clipboard);
            Executor = new CommandExecutorAppService(domains, services, helpers, di);
            Shortcut = new ShortcutAppService(services.Shortcut);
        }
    }
}
