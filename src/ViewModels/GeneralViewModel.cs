using System.Windows.Media;
using Installer.Resources;

namespace Installer.ViewModels
{
    /// <summary>
    /// App-wide view state shared by the windows (used as SingletonBase&lt;GeneralViewModel&gt;.Instance).
    /// </summary>
    public class GeneralViewModel
    {
        /// <summary>
        /// Background shown when the video background is off.
        /// </summary>
        public ImageSource StaticBackgroundImg => ResourcesConstants.StaticBackgroundImg;
    }
}
