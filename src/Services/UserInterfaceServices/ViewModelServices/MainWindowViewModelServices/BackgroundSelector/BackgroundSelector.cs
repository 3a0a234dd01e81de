/*
 * Decides whether the installer may show its dynamic background instead of a static image. Three
 * conditions must all hold: the newest platform core family is at least Xe, no command-line switch
 * forces a static background, and the required media player is present. Any exception while
 * checking is logged and treated as "not allowed", so the static background becomes the safe
 * default.
 */
using System;
using System.Threading.Tasks;
using Installer.Core.Models.Enums;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Services.SystemHelpers.MediaPlayerExistenceChecker;
using Installer.Core.Utilities.Logging;
using Installer.Services.UserInterfaceServices.ViewModelServices.StartWindowsViewModelServices.CoreFamilyDefiner;


namespace Installer.Services.UserInterfaceServices.ViewModelServices.MainWindowViewModelServices.BackgroundSelector
{
    public class BackgroundSelector : IBackgroundSelector
    {
        private readonly ICoreFamilyDefiner _coreFamilyDefiner;
        private readonly IArgsParserService _argsParserService;
        private readonly IMediaPlayerExistenceChecker _mediaPlayerExistenceChecker;

        public BackgroundSelector(ICoreFamilyDefiner coreFamilyDefiner,
            IArgsParserService argsParserService,
            IMediaPlayerExistenceChecker mediaPlayerExistenceChecker)
        {
            _coreFamilyDefiner = coreFamilyDefiner;
            _argsParserService = argsParserService;
            _mediaPlayerExistenceChecker = mediaPlayerExistenceChecker;
        }

        /// <summary>
        /// Returns false both when a condition fails and when evaluating a condition throws.
        /// </summary>
        public async Task<bool> CanRunDynamicBackgroundAsync()
        {
            try
            {
                // Awaits the core family, then compares enum values, so the result depends on the
                // ordinal order of GfxCoreFamily members. A family declared after Xe counts as
                // supported.
                bool isFamilySupported = await _coreFamilyDefiner.NewestPlatformCoreFamily >= GfxCoreFamily.Xe;
                bool isStaticImgForcedBySwitch = _argsParserService.ParsedSwitches.ForceStaticBackground;
                bool isRequiredMediaPlayerInstalled = _mediaPlayerExistenceChecker.MediaPlayerExists();

                // All three checks above are evaluated before this line is reached, with no
                // short-circuiting between them.
                return isFamilySupported && !isStaticImgForcedBySwitch && isRequiredMediaPlayerInstalled;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while selecting type of the installer's background");
            }

            return false;
        }
    }
}
