using Installer.Core.Resources.Languages;
using Xunit;

namespace Installer.Tests.Core
{
    public class LangTests
    {
        [Fact]
        public void Lang_ReturnsTheEnglishText()
        {
            Assert.Equal("Installation failed", Lang.ExceptionView_InstallationFailedHeader);
            Assert.Equal("Cancelling...", Lang.InstallationStatus_Cancelling);
        }
    }
}
