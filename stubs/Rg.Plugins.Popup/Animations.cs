// Stand-in for Rg.Plugins.Popup (not served here): the popup animations the XAML declares
// (MoveAnimation, ScaleAnimation), with the properties it sets. The phone draws no frames, so
// the steps do nothing.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
    public abstract class BaseAnimation : IPopupAnimation
    {
        public uint DurationIn { get; set; } = 200;

        public uint DurationOut { get; set; } = 200;

        public Easing EasingIn { get; set; } = Easing.Linear;

        public Easing EasingOut { get; set; } = Easing.Linear;

        /// <summary>True fades the page's backdrop in and out with the content.</summary>
        public bool HasBackgroundAnimation { get; set; } = true;

        public MoveAnimationOptions PositionIn { get; set; } = MoveAnimationOptions.Center;

        public MoveAnimationOptions PositionOut { get; set; } = MoveAnimationOptions.Center;

        public virtual void Preparing(View content, PopupPage page)
        {
        }

        public virtual Task Appearing(View content, PopupPage page)
        {
            return Task.CompletedTask;
        }

        public virtual Task Disappearing(View content, PopupPage page)
        {
            return Task.CompletedTask;
        }

        public virtual void Disposing(View content, PopupPage page)
        {
        }
    }

    /// <summary>The content slides in from PositionIn and out to PositionOut.</summary>
    public class MoveAnimation : BaseAnimation
    {
    }

    /// <summary>The content slides as MoveAnimation does and is scaled from ScaleIn and to ScaleOut.</summary>
    public class ScaleAnimation : BaseAnimation
    {
        public double ScaleIn { get; set; } = 0.8;

        public double ScaleOut { get; set; } = 0.8;
    }
}
