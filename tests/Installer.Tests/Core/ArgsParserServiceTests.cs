/*
 * Checks that the command-line parser accepts switches with either a "--" or "/" prefix in any
 * letter case, and turns each one into a flag on ParsedSwitches. It also checks that
 * autoInstallMode reads its value from the argument that follows it.
 */
using Installer.Core.Services.CommandLineArgsParser;
using Xunit;

namespace Installer.Tests.Core
{
    public class ArgsParserServiceTests
    {
        [Fact]
        public void Parse_AcceptsBothPrefixesInAnyCase()
        {
            ParsedSwitches switches = ArgsParserService.Parse(new[] { "--NOEXTRAS", "/unsigned", "/SilentMode", "--forceStaticBackground" });

            Assert.True(switches.NoExtras);
            Assert.True(switches.Unsigned);
            Assert.True(switches.SilentMode);
            Assert.True(switches.ForceStaticBackground);
            // Uninstall was not passed, so it stays false.
            Assert.False(switches.Uninstall);
        }

        [Fact]
        public void Parse_TakesTheNextNonSwitchArgumentAsAutoInstallModeValue()
        {
            ParsedSwitches switches = ArgsParserService.Parse(new[] { "/autoInstallMode", "Update=Initialize", "/unsigned" });

            Assert.Equal("Update=Initialize", switches.AutoInstallMode);
            // The value uses up only the one argument after it, so "/unsigned" is still read as a
            // switch.
            Assert.True(switches.Unsigned);
            // A stray word and an unknown switch are ignored, and a trailing autoInstallMode with
            // nothing after it leaves the value null.
            Assert.Null(ArgsParserService.Parse(new[] { "stray", "--unknown", "--autoInstallMode" }).AutoInstallMode);
        }
    }
}
