namespace Installer.Models.Enums
{
    /// <summary>
    /// Which advert panels the progress stage shows, from the kinds of adverts that were loaded.
    /// </summary>
    public enum DisplayedAdvertsTypes
    {
        None,
        Image,
        Fact,
        ImageAndFact
    }
}
