// Stand-in for Rg.Plugins.Popup (not served here): the popup animations the XAML declares
// (MoveAnimation, ScaleAnimation). The phone draws no frames, so each step sets the state the
// animation would reach at its end: Preparing the start state, Appearing the rest state,
// Disappearing the leaving state, Disposing the rest state again.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
    public abstract class BaseAnimation : IPopupAnimation
    {
        private Color savedBackground;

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
            if (HasBackgroundAnimation)
            {
                savedBackground = page.BackgroundColor;
                page.BackgroundColor = Color.Transparent;
            }
            if (content != null)
            {
                Offset(content, page, PositionIn);
            }
        }

        public virtual Task Appearing(View content, PopupPage page)
        {
            Rest(content, page);
            return Task.CompletedTask;
        }

        public virtual Task Disappearing(View content, PopupPage page)
        {
            if (HasBackgroundAnimation)
            {
                savedBackground = page.BackgroundColor;
                page.BackgroundColor = Color.Transparent;
            }
            if (content != null)
            {
                Offset(content, page, PositionOut);
            }
            return Task.CompletedTask;
        }

        public virtual void Disposing(View content, PopupPage page)
        {
            Rest(content, page);
        }

        private void Rest(View content, PopupPage page)
        {
            if (HasBackgroundAnimation && savedBackground != default(Color))
            {
                page.BackgroundColor = savedBackground;
            }
            if (content != null)
            {
                content.TranslationX = 0;
                content.TranslationY = 0;
                content.Scale = 1;
            }
        }

        /// <summary>Moves the content just off the side named by position (none for Center).</summary>
        private static void Offset(View content, PopupPage page, MoveAnimationOptions position)
        {
            double width = page.Width > 0 ? page.Width : 0;
            double height = page.Height > 0 ? page.Height : 0;
            switch (position)
            {
                case MoveAnimationOptions.Left:
                    content.TranslationX = -width;
                    break;
                case MoveAnimationOptions.Right:
                    content.TranslationX = width;
                    break;
                case MoveAnimationOptions.Top:
                    content.TranslationY = -height;
                    break;
                case MoveAnimationOptions.Bottom:
                    content.TranslationY = height;
                    break;
            }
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

        public override void Preparing(View content, PopupPage page)
        {
            base.Preparing(content, page);
            if (content != null)
            {
                content.Scale = ScaleIn;
            }
        }

        public override async Task Disappearing(View content, PopupPage page)
        {
            await base.Disappearing(content, page);
            if (content != null)
            {
                content.Scale = ScaleOut;
            }
        }
    }
}
