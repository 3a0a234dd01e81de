/*
 * Holds installer-wide fixed values: window titles, hint messages about command-line switches,
 * parameter names, waiting limits, Windows version thresholds, UI font defaults, and identifiers
 * and install arguments for additional applications. Members declared const are compiled into
 * every caller, and the others are static properties or readonly fields read at run time. Changing
 * a const therefore only reaches other assemblies once they are rebuilt.
 */
using System;

namespace Installer
{
    public static class Constants
    {
        /// <summary>
        /// Both titles are fixed English text and are not taken from the localized resources.
        /// </summary>
        public static string InstallerTitle => "Intel(R) Graphics Driver Installer";

        public static string UninstallerTitle => "Intel(R) Graphics Driver Uninstaller";

        /// <summary>
        /// 1033 is the Windows locale identifier for English (United States).
        /// </summary>
        public const int EnglishLanguageId = 1033;

        /// <summary>
        /// The switch names appear only inside these message literals, so renaming a switch
        /// elsewhere does not update these texts.
        /// </summary>
        public static string DriverDigitalSignatureMissingMessage => "If you want to skip digital signature validation of the drivers, use --unsigned parameter.";

        public static string ExtrasDigitalSignatureMissingMessage => "If you want to skip additional components installation, use --noExtras parameter.";

        public static string DriverOverwriteMessage => "If you want to skip version check, use the --overwrite parameter.";

        public static string TheSameDriverIsInstalledMessage => "The installer's drivers are the same as the one currently installed.";

        public static string OlderDriverMessage => "The installer's drivers are older than those currently installed.";

        #region Installation parameters

        /// <summary>
        /// Declared const, so these names can be used in switch case labels and attribute
        /// arguments.
        /// </summary>
        public const string NoDrv = "nodrv";

        public const string Notc = "notc";

        public const string NoGfxDrv = "nogfxdrv";

        public const string Uwd = "UWD";

        public const string NoUwDcleanup = "noUWDcleanup";

        #endregion Installation parameters

        #region Waiting for the installer

        /// <summary>
        /// Built with only major and minor parts, so Build and Revision are -1. Version comparison
        /// ranks an undefined part below any defined one, so 6.3.9600.0 compares greater than
        /// Windows81 (6.3), not equal to it.
        /// </summary>
        public static readonly Version WindowsVista = new(6, 0);

        public static readonly Version Windows81 = new(6, 3);

        public static readonly Version Windows10 = new(10, 0);

        /// <summary>
        /// At 25000 ms, this timeout is 50 times the 500 ms interval below. The while pair is 1000
        /// ms and 100 ms, a ratio of 10.
        /// </summary>
        public static int DefaultInstallerTimeoutInMs => 25000;

        public static int DefaultInstallerIntervalInMs => 500;

        public static int DefaultWhileTimeoutInMs => 1000;

        public static int DefaultWhileIntervalInMs => 100;

        #endregion Waiting for the installer

        /// <summary>
        /// The units differ between these two values: 20 minutes is 1,200,000 ms, while the element
        /// check is 2 seconds. Convert before combining them with the millisecond values above.
        /// </summary>
        public static int DefaultWaitUntilTimeoutInMin => 20;

        public static int DefaultIsElementExistsTimeoutInSec => 2;

        public static string StartWindowAutomationId => "StartWindow";

        public static string MainWindowAutomationId => "MainWindow";

        #region Errors

        /// <summary>
        /// Composite format strings: {0} and {1} are filled by string.Format. The escaped \' is the
        /// same as a plain apostrophe.
        /// </summary>
        public static string Error_NoAutomationElementLocated => "Element \'{0}\' could not be located";

        public static string Error_MustBeRunning => "Installer must be already running.";

        public static string Error_EitherElementCannotBeEmptyOrNull => "The \'{0}\' or \'{1}\' argument cannot be empty or null.";

        public static string Error_ElementCannotBeEmptyOrNull => "The \'{0}\' argument cannot be empty or null.";

        #endregion Errors

        #region AutoInstallMode

        /// <summary>
        /// Verbatim relative path with no drive or leading separator. Its two segments are joined
        /// by a literal backslash.
        /// </summary>
        public const string ReverseOperationsBackupTempSubfolder = @"SmartInstallerTestData\InstallationRevertBackup";

        /// <summary>
        /// Splitting text such as a=b on this separator yields a and b.
        /// </summary>
        public static string AutoInstallMode_SplitSeparator => "=";

        public static string AutoInstallMode_InstallationType_StartOver => "StartOver";

        public static string AutoInstallMode_InstallationType_Update => "Update";

        public static string AutoInstallMode_InstallationType_Uninstall => "Uninstallation";

        public static string AutoInstallMode_InstallationStage_StartInstallation => "Initialize";

        public static string AutoInstallMode_InstallationStage_Completed => "Completed";

        public static string AutoInstallMode_InstallationStage_Failed => "Failed";

        #endregion AutoInstallMode

        #region Cultures and languages

        /// <summary>
        /// Key under which the language resources are looked up.
        /// </summary>
        public static string LanguageResourcesKey => "LangResources";

        /// <summary>
        /// Text flows left to right unless a culture sets it otherwise.
        /// </summary>
        public static bool DefaultIsRightToLeft => false;

        #endregion Cultures and languages

        #region Fonts

        /// <summary>
        /// Font sizes range from 12 for the components list to 18 for headers and the installer
        /// name.
        /// </summary>
        public static int DefaultComponentsListFontSize => 12;

        public static int DefaultLoadingStepFontSize => 16;

        public static int DefaultControlsFontSize => 14;

        public static int DefaultDescriptionFontSize => 14;

        public static int DefaultHeaderFontSize => 18;

        public static int DefaultInstallerNameFontSize => 18;

        public static int DefaultUniversalDialogBoxCaptionFontSize => 16;

        public static int DefaultUniversalDialogBoxControlsFontSize => 13;

        public static int DefaultUniversalDialogBoxDescriptionFontSize => 14;

        public static int DefaultUniversalDialogBoxHeaderFontSize => 18;

        public static int DefaultTermsAndConditionsFontSize => 13;

        public static int DefaultConsentHeaderFontSize => 16;

        public static int DefaultConsentDescriptionFontSize => 13;

        /// <summary>
        /// Font family referred to by name; text falls back to another font if this one is not
        /// available.
        /// </summary>
        public static string DefaultFontFamilyName => "IntelClear_Rg";

        #endregion Fonts

        #region StartWindow.xaml.cs

        /// <summary>
        ///     The minimum score to be met in CpuPerformanceCounter to allow displaying the animated background in StartWindow.
        /// </summary>
        public static int MinCpuPerformanceCounterScoreToDisplayVideoOnBackground => 160;

        /// <summary>
        /// Each advert stays on screen for 7 seconds before the next one is shown.
        /// </summary>
        public static int AdvertsChangeIntervalInSeconds => 7;

        #endregion StartWindow.xaml.cs

        #region Required apps (Idca, Ggea, Idsa, etc.)

        #region Idca

        /// <summary>
        /// Braced GUID text, the form Windows Installer uses for an UpgradeCode.
        /// </summary>
        public static string IdcaUpgradeCode => "{D618940F-3EBE-49E4-8289-D99A326D82AA}";

        public static string IdcaSecondIdValue => "YOUR_IDCA_EID";

        /// <summary>
        /// Interpolated on every read, this gives SHOWCONSENT=0 EID= followed by IdcaSecondIdValue,
        /// so changing that value changes this argument.
        /// </summary>
        public static string IdcaInstallParam => $"SHOWCONSENT=0 EID={IdcaSecondIdValue}";

        #region Consent data

        /// <summary>
        /// Registry subkey path without a hive; the caller supplies the root key.
        /// </summary>
        public static string IcipConsentRegKeySubPath => @"SOFTWARE\Intel\SUR\ICIP";

        public static string IcipConsentValueName => "Consent";

        #endregion Consent data

        #endregion Idca

        #region Idsa

        public static string IdsaFileName => "Intel-Driver-and-Support-Assistant-Installer.exe";

        public static string IdsaProductName => "Intel® Driver & Support Assistant";

        public static string IdsaInstallParam => "-s";

        #endregion Idsa

        #region Endurance Gaming

        public static string EnduranceGamingUpgradeCode => "{1D807CC4-8DB2-4522-A0D8-F97F061DBDFC}";

        /// <summary>
        /// English display name of a built-in Windows group; on systems in other languages the
        /// group can carry a translated name.
        /// </summary>
        public static string EnduranceGamingPerformanceLogUsersGroupName => "Performance Log Users";

        #endregion Endurance Gaming

        #region Igcc Next

        public static string IgccNextMsiInstallerUpgradeCode => "{0069974A-4626-45F6-874F-3BDBEB22D5B7}";

        /// <summary>
        /// Relative two-segment folder path to be joined to a base directory, with the launcher
        /// file name added after it.
        /// </summary>
        public static string IgccNextLauncherSubPath => @"Intel\Intel Arc Control";

        public static string IgccNextLauncherFileName => "ArcControlLauncher.exe";

        public static string IgccNextExeInstallerFileName => "Setup.exe";

        /// <summary>
        /// Two switches separated by a space and passed together as one argument string.
        /// </summary>
        public static string IgccNextExeInstallerSilentInstallParam => "/qn /norestart";

        #endregion Igcc Next

        #endregion Required apps (Idca, Ggea, Idsa, etc.)
    }
}
