/*
 * Divides by 1024 twice: 1,048,576 bytes gives 1.0 and 524,288 gives 0.5.
 */
namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Helpers
{
    public class BytesToMegaBytesConverter : IBytesToMegaBytesConverter
    {
        public double ConvertBytesToMegabytes(long bytes)
        {
            return bytes / 1024d / 1024d;
        }
    }
}
