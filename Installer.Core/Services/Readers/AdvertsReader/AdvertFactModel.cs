namespace Installer.Core.Services.Readers.AdvertsReader
{
    /// <summary>
    /// A short text shown during installation.
    /// </summary>
    public class AdvertFactModel
    {
        public AdvertFactModel(string description)
        {
            Description = description;
        }

        public string Description { get; }
    }
}
