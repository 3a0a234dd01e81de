namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Helpers
{
    public interface IBytesToMegaBytesConverter
    {
        double ConvertBytesToMegabytes(long bytes);
    }
}
