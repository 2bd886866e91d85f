// Stand-in for Acr.UserDialogs (not served here): alerts, action sheets and toasts
// that Device Manager Mobile shows. There is no screen here: the phone (stubs/AndroidHost) reads
// UserDialogs.Open, shows its title, message and choices, and the user picks one with Answer,
// which completes the awaiting call. Dialogs opened while one is open wait their turn in order.
// Toasts are handed to the ToastShown event (printed on the console when nobody listens).
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        Task AlertAsync(string message, string title = null, string okText = null);

        Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons);

        void Toast(ToastConfig config);
    }

    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        public string Message { get; set; }

        public TimeSpan Duration { get; set; }
    }

    /// <summary>
    /// A dialog waiting for the user. Answer with one of Choices.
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
            if (!UserDialogs.Close(this))
            {
                throw new InvalidOperationException("This dialog is no longer open.");
            }
            complete(choice);
        }
    }

    public static class UserDialogs
    {
        private static readonly object Gate = new object();
        private static readonly List<PendingDialog> Queue = new List<PendingDialog>();

        public static IUserDialogs Instance { get; } = new DialogQueue();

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

        /// <summary>The Android head's call in OnCreate: the dialogs here need no activity.</summary>
        public static void Init(object activity)
        {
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
        public Task AlertAsync(string message, string title = null, string okText = null)
        {
            return Ask(title, message, new[] { okText ?? "OK" });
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
            return Ask(title, null, choices);
        }

        public void Toast(ToastConfig config)
        {
            UserDialogs.RaiseToast(config.Message);
        }

        private static Task<string> Ask(string title, string message, IReadOnlyList<string> choices)
        {
            var done = new TaskCompletionSource<string>();
            Show(title, message, choices, choice => done.TrySetResult(choice));
            return done.Task;
        }

        private static PendingDialog Show(string title, string message, IReadOnlyList<string> choices, Action<string> complete)
        {
            var dialog = new PendingDialog(title, message, choices, complete);
            UserDialogs.Enqueue(dialog);
            return dialog;
        }
    }
}
