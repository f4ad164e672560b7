/*
 * Loops a video in a MediaElement, driven by two bindable properties. VideoSource puts the URI
 * into the element and switches it to manual control. Play then starts or stops it, but only once
 * a source is set. While attached, each end of playback rewinds and plays again, so the video
 * repeats until Play turns false. Play must change after VideoSource is set, because a new source
 * alone never starts playback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace Panther.WPF.Behaviors
{
    public class PlayVideoBehavior : Behavior<MediaElement>
    {
        public static readonly DependencyProperty PlayProperty =
            DependencyProperty.Register(nameof(Play), typeof(bool), typeof(PlayVideoBehavior),
                new PropertyMetadata(default(bool), OnPlayChanged));

        public bool Play
        {
            get => (bool)GetValue(PlayProperty);
            set => SetValue(PlayProperty, value);
        }

        private static void OnPlayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is PlayVideoBehavior behavior)
            {
                if (behavior.VideoSource != null)
                {
                    // True calls Play and false calls Stop. A Play change while VideoSource is
                    // null is ignored.
                    if ((bool)e.NewValue)
                    {
                        behavior.AssociatedObject.Play();
                    }
                    else
                    {
                        behavior.AssociatedObject.Stop();
                    }
                }
            }
        }

        public static readonly DependencyProperty VideoSourceProperty =
            DependencyProperty.Register(nameof(VideoSource), typeof(Uri), typeof(PlayVideoBehavior),
                new PropertyMetadata(default(Uri), OnVideoSourceChanged));

        public Uri VideoSource
        {
            get => (Uri)GetValue(VideoSourceProperty);
            set => SetValue(VideoSourceProperty, value);
        }        

        private static void OnVideoSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if(d is PlayVideoBehavior behavior)
            {
                if(e.NewValue != null)
                {
                    behavior.AssociatedObject.Source = (Uri)e.NewValue;
                    // Manual mode lets the Play and Stop calls above drive the element, instead of
                    // it playing on its own when loaded.
                    behavior.AssociatedObject.LoadedBehavior = MediaState.Manual;
                }
                else
                {
                    // Clearing the source leaves LoadedBehavior as it was.
                    behavior.AssociatedObject.Source = null;
                }
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.MediaEnded += MediaEnded;
        }

        private void MediaEnded(object sender, RoutedEventArgs e)
        {
            // Rewinding to zero before Play restarts the same media from its beginning, which
            // turns each MediaEnded into an endless loop.
            AssociatedObject.Position = new TimeSpan(0);
            AssociatedObject.Play();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MediaEnded -= MediaEnded;
            base.OnDetaching();
        }
    }
}
