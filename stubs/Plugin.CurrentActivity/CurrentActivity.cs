// Stand-in for Plugin.CurrentActivity (not served here): keeps the activity on screen, which
// MainActivity sets in OnCreate and in its activity lifecycle callbacks. Android types are taken
// as object so that this stand-in stays netstandard2.0.
namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        object Activity { get; set; }

        void Init(object activity, object bundle);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();
    }

    internal sealed class CurrentActivityImplementation : ICurrentActivity
    {
        public object Activity { get; set; }

        public void Init(object activity, object bundle)
        {
            Activity = activity;
        }
    }
}
