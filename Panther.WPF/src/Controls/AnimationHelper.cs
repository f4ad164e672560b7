/*
 * Animates a double-valued dependency property of a UI element from its current value to a target,
 * using a cubic ease-out over the given number of seconds. A one-shot Completed handler copies the
 * result into the property and then runs the caller's optional callback. CancelAnimation removes
 * any animation on that property.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Panther.WPF.Controls
{
    public static class AnimationHelper
    {
        public static void StartAnimation(UIElement animatableElement, DependencyProperty dependencyProperty, double toValue, double animationDurationSeconds, EventHandler completedEvent = null)
        {
            DoubleAnimation animation;
            double fromValue = (double)animatableElement.GetValue(dependencyProperty);

            CubicEase easingFunction = new CubicEase
            {
                EasingMode = EasingMode.EaseOut
            };

            animation = new DoubleAnimation()
            {
                From = fromValue,
                To = toValue,
                EasingFunction = easingFunction,
                Duration = TimeSpan.FromSeconds(animationDurationSeconds)
            };

            // Declared as null first so the lambda can refer to itself when it unsubscribes.
            EventHandler onCompleted = null;
            onCompleted = (sender, e) =>
            {
                // At completion GetValue returns the animated value, and storing it as a local
                // value keeps it once the animation is removed.
                animatableElement.SetValue(dependencyProperty, animatableElement.GetValue(dependencyProperty)); // Set the final value
                if (completedEvent != null)
                    completedEvent(sender, e); // Invoke the completed event handler if provided
                animation.Completed -= onCompleted; // Unsubscribe from the Completed event
            };
            animation.Completed += onCompleted;

            // Compose layers this animation onto any animation already running on the property
            // instead of replacing it.
            animatableElement.BeginAnimation(dependencyProperty, animation, HandoffBehavior.Compose);
        }

        public static void CancelAnimation(UIElement animatableElement, DependencyProperty dependencyProperty)
        {
            // Passing null removes the property's animations, so it shows its base value again.
            animatableElement.BeginAnimation(dependencyProperty, null);
        }
    }
}
