/*
 * Adds middle-button auto-scrolling to a ScrollViewer. Pressing the middle button fixes an anchor
 * point and starts a 100 ms timer for each axis whose scroll bar is visible. Moving the mouse sets
 * the distance from the anchor and the direction cursor, and each timer tick shifts the offset by
 * that distance. Releasing disposes the timers, clears the anchor and cursor, and releases mouse
 * capture. The mouse handlers and the tick handlers share the anchor, the distance vector and the
 * timers.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Installer.Models.Extensions;
using Microsoft.Xaml.Behaviors;
using Timer = System.Timers.Timer;

namespace Installer.ViewModels.Behaviors
{
    public class MiddleClickScrollViewerBehavior : Behavior<FrameworkElement>, IDisposable
    {
        /// <summary>
        /// Null when the associated element is not a ScrollViewer, which makes the press and move
        /// handlers return early.
        /// </summary>
        private ScrollViewer? _scrollViewer;
        private Point? _actualPosPoint;
        /// <summary>
        /// The anchor minus the current mouse position, read by the timer ticks as the scroll step
        /// for each tick.
        /// </summary>
        private Vector _actualPosVector;

        private Timer? _horizontalTimer;
        private Timer? _verticalTimer;
        private bool _disposedValue;
        private Timer HorizontalTimer
        {
            // Lazily creates a 100 ms timer on first read. The setter disposes any previous timer
            // before replacing it, so a new press does not leave the old one running.
            get => _horizontalTimer ??= new Timer { Interval = 100 };
            set
            {
                _horizontalTimer?.Dispose();
                _horizontalTimer = value;
            }
        }
        private Timer VerticalTimer
        {
            get => _verticalTimer ??= new Timer { Interval = 100 };
            set
            {
                _verticalTimer?.Dispose();
                _verticalTimer = value;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // The as cast keeps the behavior attachable to any FrameworkElement; without a
            // ScrollViewer, the press and move handlers do nothing.
            _scrollViewer = AssociatedObject as ScrollViewer;
            AssociatedObject.MouseDown += OnMouseDown;
            AssociatedObject.MouseUp += OnMouseUp;
            AssociatedObject.MouseMove += OnMouseMove;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MouseDown -= OnMouseDown;
            AssociatedObject.MouseUp -= OnMouseUp;
            AssociatedObject.MouseMove -= OnMouseMove;
            _scrollViewer = null;
            base.OnDetaching();
        }

        protected void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e == null || _scrollViewer is null)
            {
                return;
            }

            if (e.MouseDevice.MiddleButton != MouseButtonState.Pressed)
            {
                return;
            }

            // The press point is the anchor for OnMouseMove. A null anchor means no auto-scroll is
            // in progress. The distance starts at zero, and the mouse is captured so the release
            // arrives even outside the viewer.
            _actualPosPoint = e.MouseDevice.GetPosition(_scrollViewer);
            _actualPosVector = new Vector();
            _scrollViewer.CaptureMouse();

            // Only axes that can scroll get a timer, so a viewer with just a vertical bar never
            // scrolls horizontally.
            if (_scrollViewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible)
            {
                HorizontalTimer = new Timer
                {
                    Interval = 100
                };
                HorizontalTimer.Elapsed += ScrollTickX;
                HorizontalTimer.Enabled = true;
            }

            if (_scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                VerticalTimer = new Timer
                {
                    Interval = 100
                };
                VerticalTimer.Elapsed += ScrollTickY;
                VerticalTimer.Enabled = true;
            }
        }

        protected void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The check is on the middle button's state, not on the released button, so any button
            // release while the middle button is up ends the auto-scroll.
            if (e == null || e.MouseDevice.MiddleButton != MouseButtonState.Released)
            {
                return;
            }

            _horizontalTimer?.Dispose();
            _verticalTimer?.Dispose();

            if (_scrollViewer is not null)
            {
                _actualPosPoint = null;
                _scrollViewer.Cursor = null;
                _scrollViewer.ReleaseMouseCapture();
            }
        }

        protected void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e == null || _scrollViewer is null || !_actualPosPoint.HasValue)
            {
                return;
            }

            // For example, an anchor of (200, 100) and a mouse at (200, 160) give (0, -60). Each
            // vertical tick then adds 60 to VerticalOffset, scrolling down, and the cursor becomes
            // ScrollS.
            _actualPosVector = _actualPosPoint.Value - e.MouseDevice.GetPosition(_scrollViewer);

            if (_horizontalTimer is not null && _actualPosVector.X > 0)
            {
                _scrollViewer.Cursor = Cursors.ScrollW;
            }
            else if (_horizontalTimer is not null && _actualPosVector.X < 0)
            {
                _scrollViewer.Cursor = Cursors.ScrollE;
            }

            // The vertical checks run after the horizontal ones, so on a diagonal move the
            // vertical cursor wins.
            if (_verticalTimer is not null && _actualPosVector.Y > 0)
            {
                _scrollViewer.Cursor = Cursors.ScrollN;
            }

            if (_verticalTimer is not null && _actualPosVector.Y < 0)
            {
                _scrollViewer.Cursor = Cursors.ScrollS;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    HorizontalTimer?.Dispose();
                    VerticalTimer?.Dispose();
                }

                _disposedValue = true;
            }
        }

        private void ScrollTickX(object? sender, ElapsedEventArgs e)
        {
            if (Application.Current == null)
            {
                return;
            }

            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the offset change is
            // routed through the application's dispatcher.
            Application.Current.Dispatcher.InvokeIfRequired(() =>
            {
                // Subtracting the vector moves toward the side the mouse was dragged: a negative
                // X, from dragging right, increases the horizontal offset.
                _scrollViewer?.ScrollToHorizontalOffset(_scrollViewer.HorizontalOffset - _actualPosVector.X);
            });
        }

        private void ScrollTickY(object? sender, ElapsedEventArgs e)
        {
            if (Application.Current == null)
            {
                return;
            }

            Application.Current.Dispatcher.InvokeIfRequired(() =>
            {
                _scrollViewer?.ScrollToVerticalOffset(_scrollViewer.VerticalOffset - _actualPosVector.Y);
            });
        }
    }
}
