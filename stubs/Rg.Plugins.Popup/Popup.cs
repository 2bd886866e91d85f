// Stand-in for Rg.Plugins.Popup (not served here): Popup.Init, PopupPage, the popup stack
// (PopupNavigation) and the Move and Scale animations that Device Manager Mobile uses. The
// phone (stubs/AndroidHost) draws the top of PopupStack.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup
{
    /// <summary>
    /// Entry point the Android head calls once in OnCreate.
    /// </summary>
    public static class Popup
    {
        public static void Init(object context, object bundle)
        {
        }
    }
}

namespace Rg.Plugins.Popup.Enums
{
    /// <summary>Side a popup comes in from or leaves to.</summary>
    public enum MoveAnimationOptions
    {
        Center,
        Left,
        Right,
        Top,
        Bottom
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    /// <summary>The steps a popup animation takes around a push and a pop.</summary>
    public interface IPopupAnimation
    {
        void Preparing(View content, PopupPage page);

        void Disposing(View content, PopupPage page);

        Task Appearing(View content, PopupPage page);

        Task Disappearing(View content, PopupPage page);
    }

    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task PopAllAsync(bool animate = true);

        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Pages
{
    /// <summary>
    /// A page shown above the current page. Pushed and popped through PopupNavigation.
    /// </summary>
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(IPopupAnimation), typeof(PopupPage), null);

        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
            BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

        public static readonly BindableProperty IsAnimationEnabledProperty =
            BindableProperty.Create(nameof(IsAnimationEnabled), typeof(bool), typeof(PopupPage), true);

        public PopupPage()
        {
            // The dimmed backdrop behind the popup; the XAML may set another colour.
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.5);
        }

        public IPopupAnimation Animation
        {
            get => (IPopupAnimation)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

        public bool CloseWhenBackgroundIsClicked
        {
            get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
            set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
        }

        public bool IsAnimationEnabled
        {
            get => (bool)GetValue(IsAnimationEnabledProperty);
            set => SetValue(IsAnimationEnabledProperty, value);
        }

        /// <summary>
        /// True closes the popup on a tap outside the content; by default as CloseWhenBackgroundIsClicked
        /// says. The app's popups override it; the phone taps no background, so nothing calls it here.
        /// </summary>
        protected virtual bool OnBackgroundClicked()
        {
            return CloseWhenBackgroundIsClicked;
        }

        protected virtual void OnAppearingAnimationBegin()
        {
        }

        protected virtual void OnAppearingAnimationEnd()
        {
        }

        protected virtual void OnDisappearingAnimationBegin()
        {
        }

        protected virtual void OnDisappearingAnimationEnd()
        {
        }

        internal async Task AppearAsync(bool animate)
        {
            var animation = animate && IsAnimationEnabled ? Animation : null;
            animation?.Preparing(Content, this);
            SendAppearing();
            OnAppearingAnimationBegin();
            if (animation != null)
            {
                await animation.Appearing(Content, this);
            }
            OnAppearingAnimationEnd();
        }

        internal async Task DisappearAsync(bool animate)
        {
            var animation = animate && IsAnimationEnabled ? Animation : null;
            OnDisappearingAnimationBegin();
            if (animation != null)
            {
                await animation.Disappearing(Content, this);
            }
            OnDisappearingAnimationEnd();
            SendDisappearing();
            animation?.Disposing(Content, this);
        }
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();
    }

    /// <summary>
    /// The popup stack: the last item is the popup on top.
    /// </summary>
    internal sealed class PopupStackNavigation : IPopupNavigation
    {
        private readonly List<PopupPage> stack = new List<PopupPage>();
        private readonly object gate = new object();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get
            {
                lock (gate)
                {
                    return stack.ToArray();
                }
            }
        }

        public async Task PushAsync(PopupPage page, bool animate = true)
        {
            lock (gate)
            {
                if (stack.Contains(page))
                {
                    throw new InvalidOperationException("This popup is already on the popup stack.");
                }
                stack.Add(page);
            }
            await page.AppearAsync(animate);
        }

        public Task PopAsync(bool animate = true)
        {
            PopupPage top;
            lock (gate)
            {
                if (stack.Count == 0)
                {
                    throw new InvalidOperationException("The popup stack is empty.");
                }
                top = stack[stack.Count - 1];
            }
            return RemovePageAsync(top, animate);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            PopupPage[] pages;
            lock (gate)
            {
                if (stack.Count == 0)
                {
                    throw new InvalidOperationException("The popup stack is empty.");
                }
                pages = stack.ToArray();
            }
            for (int i = pages.Length - 1; i >= 0; i--)
            {
                await RemovePageAsync(pages[i], animate);
            }
        }

        public async Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            lock (gate)
            {
                if (!stack.Remove(page))
                {
                    throw new InvalidOperationException("This popup is not on the popup stack.");
                }
            }
            await page.DisappearAsync(animate);
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    /// <summary>
    /// Popup calls reachable from any INavigation. The app calls none of them; its menu's
    /// code names the namespace.
    /// </summary>
    public static class NavigationExtension
    {
    }
}
