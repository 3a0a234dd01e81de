namespace Installer.Core.Services.CommandLineArgsParser
{
    /// <summary>
    /// Gives the switches of this process's command line.
    /// </summary>
    public interface IArgsParserService
    {
        ParsedSwitches ParsedSwitches { get; }
    }
}
