using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Torrozo.Sorter.UI.Controls.Common
{
    /// <summary>
    /// A canvas that turns about its own origin; nested canvases make the robot's joints.
    /// </summary>
    public class AxisCanvas : Canvas
    {
        private double _angle;

        /// <summary>
        /// Turns to angle (or by angle when absolute is false) in milliseconds, easing in and out by
        /// the two ratios, then calls onComplete.
        /// </summary>
        public void Rotate(double angle, bool absolute, int milliseconds, double accelerationRatio, double decelerationRatio, Action onComplete = null)
        {
            var rotate = GetRotateTransform();
            double to = absolute ? angle : _angle + angle;
            var animation = new DoubleAnimation(_angle, to, TimeSpan.FromMilliseconds(milliseconds))
            {
                AccelerationRatio = accelerationRatio,
                DecelerationRatio = decelerationRatio,
            };
            if (onComplete != null)
                animation.Completed += (s, e) => onComplete();
            _angle = to;
            rotate.BeginAnimation(RotateTransform.AngleProperty, animation);
        }

        private RotateTransform GetRotateTransform()
        {
            if (RenderTransform is RotateTransform rotate)
                return rotate;
            if (RenderTransform is TransformGroup group && group.Children.OfType<RotateTransform>().FirstOrDefault() is RotateTransform inGroup)
                return inGroup;
            RenderTransform = rotate = new RotateTransform(_angle);
            return rotate;
        }

        public void Rotate(double angle, bool absolute, int milliseconds = 0, Action onComplete = null)
        {
            Rotate(angle, absolute, milliseconds, 0, 0, onComplete);
        }
    }
}
