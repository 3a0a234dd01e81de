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
            Assert.False(switches.Uninstall);
        }

        [Fact]
        public void Parse_TakesTheNextArgumentAsAutoInstallModeValue()
        {
            ParsedSwitches switches = ArgsParserService.Parse(new[] { "/autoInstallMode", "Update=Initialize", "/unsigned" });

            Assert.Equal("Update=Initialize", switches.AutoInstallMode);
            Assert.True(switches.Unsigned);
        }

        [Fact]
        public void Parse_LeavesAbsentSwitchesUnset()
        {
            ParsedSwitches switches = ArgsParserService.Parse(new[] { "stray", "--unknown", "--autoInstallMode" });

            Assert.Null(switches.AutoInstallMode);
            Assert.False(switches.NoExtras || switches.Uninstall || switches.SilentMode || switches.SilentFreshMode || switches.PassiveMode
                         || switches.RebootRequired || switches.ForceStaticBackground || switches.Unsigned || switches.Overwrite);
        }
    }
}
