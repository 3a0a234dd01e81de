using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Installer.Core.Services.Readers.AdvertsReader;
using Installer.Core.Services.Readers.AdvertsReader.AdvertsImagesReader;
using Installer.Models.Enums;

namespace Installer.Models.StageHelpers.AdvertisementModels
{
    /// <summary>
    /// Adverts shown during the installation: the image and fact lists loaded by the Core readers
    /// and the entries shown now. ChangeAdvert is called from a timer thread.
    /// </summary>
    public class AdvertisementsModel
    {
        private readonly IList<AdvertImageModel> _images;
        private readonly IList<AdvertFactModel> _facts;
        private int _imageIndex;
        private int _factIndex;

        private AdvertisementsModel(IList<AdvertImageModel> images, IList<AdvertFactModel> facts)
        {
            _images = images;
            _facts = facts;

            // Fixed at creation: the view reads it once, when the stage is displayed.
            if (_images.Count > 0 && _facts.Count > 0)
                DisplayedAdvertType = DisplayedAdvertsTypes.ImageAndFact;
            else if (_images.Count > 0)
                DisplayedAdvertType = DisplayedAdvertsTypes.Image;
            else if (_facts.Count > 0)
                DisplayedAdvertType = DisplayedAdvertsTypes.Fact;
            else
                DisplayedAdvertType = DisplayedAdvertsTypes.None;
        }

        public DisplayedAdvertsTypes DisplayedAdvertType { get; }

        public AdvertFactModel CurrentAdvertFact { get; private set; }

        public AdvertImageModel CurrentAdvertImageModel { get; private set; }

        /// <summary>
        /// Waits for the readers started at app start. A reader that fails logs it and gives an empty list.
        /// </summary>
        public static async Task<AdvertisementsModel> CreateAsync()
        {
            ICollection<AdvertImageModel> images = await ContainerConfig.Container.Resolve<IAdvertsImagesReader>().AdvertImageModels;
            ICollection<AdvertFactModel> facts = await ContainerConfig.Container.Resolve<IAdvertsFactsReader>().AdvertFactModels;

            return new AdvertisementsModel(images.ToList(), facts.ToList());
        }

        public void SetAdvertsToFirstAvailableElements()
        {
            _imageIndex = 0;
            _factIndex = 0;
            CurrentAdvertImageModel = _images.FirstOrDefault();
            CurrentAdvertFact = _facts.FirstOrDefault();
        }

        /// <summary>
        /// Moves each list to its next entry, wrapping round at the end.
        /// </summary>
        public void ChangeAdvert()
        {
            if (_images.Count > 0)
            {
                _imageIndex = (_imageIndex + 1) % _images.Count;
                CurrentAdvertImageModel = _images[_imageIndex];
            }

            if (_facts.Count > 0)
            {
                _factIndex = (_factIndex + 1) % _facts.Count;
                CurrentAdvertFact = _facts[_factIndex];
            }
        }
    }
}
