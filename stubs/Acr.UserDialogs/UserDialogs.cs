// Stand-in for Acr.UserDialogs (not served here): alerts, confirmations, action sheets and toasts
// that Device Manager Mobile shows. There is no screen here: the phone (stubs/AndroidHost) reads
// UserDialogs.Open, shows its title, message and choices, and the user picks one with Answer,
// which completes the awaiting call. Dialogs opened while one is open wait their turn in order.
// Toasts are handed to the ToastShown event (printed on the console when nobody listens).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        IDisposable Alert(string message, string title = null, string okText = null);

        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);

        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);

        Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons);

        IDisposable Toast(string title, TimeSpan? dismissTimer = null);

        IDisposable Toast(ToastConfig config);
    }

    public class ToastConfig
    {
        public static TimeSpan DefaultDuration { get; set; } = TimeSpan.FromSeconds(2.5);

        public ToastConfig(string message)
        {
            Message = message;
        }

        public string Message { get; set; }

        public TimeSpan Duration { get; set; } = DefaultDuration;

        public ToastConfig SetDuration(TimeSpan duration)
        {
            Duration = duration;
            return this;
        }

        public ToastConfig SetDuration(int millis)
        {
            return SetDuration(TimeSpan.FromMilliseconds(millis));
        }
    }

    /// <summary>
    /// A dialog waiting for the user. Answer with one of Choices (case is ignored).
    /// </summary>
    public sealed class PendingDialog
    {
        private readonly Action<string> complete;

        internal PendingDialog(string title, string message, IReadOnlyList<string> choices, Action<string> complete)
        {
            Title = title;
            Message = message;
            Choices = choices;
            this.complete = complete;
        }

        public string Title { get; }

        public string Message { get; }

        public IReadOnlyList<string> Choices { get; }

        /// <summary>Closes the dialog with this choice and completes the call that opened it.</summary>
        public void Answer(string choice)
        {
            var picked = Choices.FirstOrDefault(c => string.Equals(c, choice, StringComparison.OrdinalIgnoreCase));
            if (picked == null)
            {
                throw new ArgumentException("'" + choice + "' is not one of: " + string.Join(", ", Choices), nameof(choice));
            }
            if (!UserDialogs.Close(this))
            {
                throw new InvalidOperationException("This dialog is no longer open.");
            }
            complete(picked);
        }

        /// <summary>Closes the dialog without an answer (cancelled or dismissed by code).</summary>
        internal void Cancel()
        {
            UserDialogs.Close(this);
        }
    }

    public static class UserDialogs
    {
        private static readonly object Gate = new object();
        private static readonly List<PendingDialog> Queue = new List<PendingDialog>();

        public static IUserDialogs Instance { get; } = new DialogQueue();

        /// <summary>The activity given to Init; null until then.</summary>
        public static object Activity { get; private set; }

        /// <summary>The dialog on screen, or null when none is open.</summary>
        public static PendingDialog Open
        {
            get
            {
                lock (Gate)
                {
                    return Queue.Count > 0 ? Queue[0] : null;
                }
            }
        }

        /// <summary>Raised with the text of each toast.</summary>
        public static event Action<string> ToastShown;

        public static void Init(object activity)
        {
            Activity = activity ?? throw new ArgumentNullException(nameof(activity));
        }

        internal static void Enqueue(PendingDialog dialog)
        {
            lock (Gate)
            {
                Queue.Add(dialog);
            }
        }

        internal static bool Close(PendingDialog dialog)
        {
            lock (Gate)
            {
                return Queue.Remove(dialog);
            }
        }

        internal static void RaiseToast(string text)
        {
            var handler = ToastShown;
            if (handler != null)
            {
                handler(text);
            }
            else
            {
                Console.WriteLine("[toast] " + text);
            }
        }
    }

    /// <summary>IUserDialogs over the queue of pending dialogs.</summary>
    internal sealed class DialogQueue : IUserDialogs
    {
        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            var dialog = Show(title, message, new[] { okText ?? "OK" }, _ => { });
            return new Dismiss(dialog);
        }

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
        {
            return Ask(title, message, new[] { okText ?? "OK" }, cancelToken);
        }

        public async Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
        {
            string ok = okText ?? "OK";
            string answer = await Ask(title, message, new[] { ok, cancelText ?? "Cancel" }, cancelToken);
            return answer == ok;
        }

        public Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons)
        {
            var choices = new List<string>(buttons ?? new string[0]);
            if (destructive != null)
            {
                choices.Add(destructive);
            }
            if (cancel != null)
            {
                choices.Add(cancel);
            }
            return Ask(title, null, choices, cancelToken);
        }

        public IDisposable Toast(string title, TimeSpan? dismissTimer = null)
        {
            var config = new ToastConfig(title);
            if (dismissTimer.HasValue)
            {
                config.SetDuration(dismissTimer.Value);
            }
            return Toast(config);
        }

        public IDisposable Toast(ToastConfig config)
        {
            UserDialogs.RaiseToast(config.Message);
            return new Dismiss(null);
        }

        private static Task<string> Ask(string title, string message, IReadOnlyList<string> choices, CancellationToken? cancelToken)
        {
            var done = new TaskCompletionSource<string>();
            var dialog = Show(title, message, choices, choice => done.TrySetResult(choice));
            if (cancelToken.HasValue && cancelToken.Value.CanBeCanceled)
            {
                cancelToken.Value.Register(() =>
                {
                    if (done.TrySetCanceled())
                    {
                        dialog.Cancel();
                    }
                });
            }
            return done.Task;
        }

        private static PendingDialog Show(string title, string message, IReadOnlyList<string> choices, Action<string> complete)
        {
            var dialog = new PendingDialog(title, message, choices, complete);
            UserDialogs.Enqueue(dialog);
            return dialog;
        }

        /// <summary>Disposing closes the dialog if the user has not answered it yet.</summary>
        private sealed class Dismiss : IDisposable
        {
            private PendingDialog dialog;

            public Dismiss(PendingDialog dialog)
            {
                this.dialog = dialog;
            }

            public void Dispose()
            {
                Interlocked.Exchange(ref dialog, null)?.Cancel();
            }
        }
    }
}
