namespace Installer.Services.ApplicationServices.SpecialModeServices.SpecialModeFinder
{
    public interface ISpecialModeFinder
    {
        /// <summary>
        /// True when the command line asks for a mode other than the normal interactive one
        /// (silent install, resume after reboot).
        /// </summary>
        bool IsAnySpecialModeToExecute();
    }
}
