/*
 * Draws a rounded, borderless panel whose background is either a looping video or a static image,
 * chosen by ForceStatic. Turning ForceStatic on paints the image from GeneralViewModel and tears
 * down the player. Turning it off builds a new MediaPlayer, wraps it in a VideoDrawing brush and
 * starts it. The player is held in one field that the setup, teardown and event handlers share.
 * The handlers keep playback going by rewinding at the end and rebuilding after a failure. Nothing
 * in the constructor starts the video.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Installer.Resources;
using Installer.Utilities;
using Installer.ViewModels;

namespace Installer.Views.CustomControls
{
    public class DynamicBackground : Border
    {
        public static readonly DependencyProperty ForceStaticProperty = DependencyProperty.Register(
            nameof(ForceStatic), typeof(bool), typeof(DynamicBackground),
            new PropertyMetadata(default(bool), OnSetForceStaticChanged));

        private MediaPlayer? _player;

        public DynamicBackground()
        {
            BorderThickness = new Thickness(1);
            CornerRadius = new CornerRadius(10);
            BorderBrush = Brushes.Transparent;
        }

        public bool ForceStatic
        {
            get => (bool) GetValue(ForceStaticProperty);
            set => SetValue(ForceStaticProperty, value);
        }

        private static void OnSetForceStaticChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DynamicBackground background)
            {
                background.OnForceStaticChanged(e);
            }
        }

        private void OnForceStaticChanged(DependencyPropertyChangedEventArgs e)
        {
            var oldV = (bool) e.OldValue;
            var newV = (bool) e.NewValue;
            // Only real transitions act. The default is false, so the video is first created when
            // the property goes from true back to false.
            if (!oldV && newV)
            {
                Background = new DrawingBrush(new ImageDrawing(SingletonBase<GeneralViewModel>.Instance.StaticBackgroundImg, new Rect(0, 0, 1, 1)));
                StopMediaPlayer();
            }
            else if (oldV && !newV)
            {
                InitializeMediaPlayer();
                _player?.Play();
            }
        }

        private void InitializeMediaPlayer()
        {
            _player = new MediaPlayer();
            _player.Open(ResourcesConstants.BackgroundVideo);
            _player.MediaEnded += MediaPlayer_MediaEnded;
            _player.MediaFailed += MediaPlayer_MediaFailed;
            Background = new DrawingBrush(new VideoDrawing
            {
                Player= _player,
                Rect = new Rect(0, 0, 1, 1)
            });
        }

        private void StopMediaPlayer()
        {
            if (_player == null)
            {
                return;
            }
            _player.Stop();
            _player.Close();
            // Unsubscribing and clearing the field keep a closed player from rewinding or
            // rebuilding itself through the handlers below.
            _player.MediaFailed -= MediaPlayer_MediaFailed;
            _player.MediaEnded -= MediaPlayer_MediaEnded;
            _player = null;
        }

        private void MediaPlayer_MediaEnded(object? sender, EventArgs e)
        {
            if (_player == null)
            {
                return;
            }
            // Rewinding to zero and playing again makes the video loop.
            _player.Position = TimeSpan.Zero;
            _player.Play();
        }
        
        private void MediaPlayer_MediaFailed(object? sender, EventArgs e)
        {
            // Replaces the player with a fresh one; if that one fails too, this handler runs again
            // for it.
            StopMediaPlayer();
            InitializeMediaPlayer();
            _player?.Play();
        }
    }
}
