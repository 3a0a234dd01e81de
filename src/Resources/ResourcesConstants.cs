using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Installer.Resources
{
    /// <summary>
    /// The art files in src/Resources. Images are WPF resources, loaded once and frozen so any
    /// thread may use them; the video is copied beside the executable, because MediaPlayer cannot
    /// open resources inside the assembly.
    /// </summary>
    public static class ResourcesConstants
    {
        public static Uri BackgroundVideo { get; } = new Uri(Path.Combine(AppContext.BaseDirectory, "Resources", "BackgroundVideo.mp4"));

        public static ImageSource StaticBackgroundImg { get; } = LoadImage("StaticBackground.png");

        public static ImageSource RedCrossImg { get; } = LoadImage("RedCross.png");

        public static ImageSource YellowExclamationMark { get; } = LoadImage("YellowExclamationMark.png");

        private static ImageSource LoadImage(string fileName)
        {
            var image = new BitmapImage();
            image.BeginInit();
            image.UriSource = new Uri($"pack://application:,,,/Resources/{fileName}");
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            image.Freeze();
            return image;
        }
    }
}
