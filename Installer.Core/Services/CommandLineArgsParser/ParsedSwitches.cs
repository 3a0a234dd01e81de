namespace Installer.Core.Services.CommandLineArgsParser
{
    /// <summary>
    /// The switches given on the command line. A switch is written <c>--name</c> or <c>/name</c>, case-insensitive:
    /// <c>uninstall</c>, <c>noExtras</c>, <c>silentMode</c>, <c>silentFreshMode</c>, <c>passiveMode</c>, <c>rebootRequired</c>,
    /// <c>forceStaticBackground</c>, <c>unsigned</c>, <c>overwrite</c>, and <c>autoInstallMode VALUE</c> whose value is the next
    /// argument, e.g. <c>--autoInstallMode Update=Initialize</c> (type and stage joined by "="). Anything else is ignored.
    /// </summary>
    public class ParsedSwitches
    {
        public bool Uninstall { get; internal set; }
        public bool NoExtras { get; internal set; }
        public bool SilentMode { get; internal set; }
        public bool SilentFreshMode { get; internal set; }
        public bool PassiveMode { get; internal set; }
        public bool RebootRequired { get; internal set; }
        public bool ForceStaticBackground { get; internal set; }

        /// <summary>
        /// Skip the digital-signature check of the drivers.
        /// </summary>
        public bool Unsigned { get; internal set; }

        /// <summary>
        /// Skip the driver version check.
        /// </summary>
        public bool Overwrite { get; internal set; }

        /// <summary>
        /// Value of autoInstallMode (e.g. "Update=Initialize"); null when the switch is absent.
        /// </summary>
        public string AutoInstallMode { get; internal set; }
    }
}
