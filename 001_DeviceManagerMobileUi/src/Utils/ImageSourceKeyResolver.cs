using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Utils
{
    /// <summary>
    /// XAML markup extension ({fontawesome:ImageSourceKeyResolver arrow_right}) that gives the image
    /// of a key: the application resource of that name when it is an ImageSource (LogoApp,
    /// PictoApp), else the bundled file named after the key ("arrow_right" -> "arrow_right.png").
    /// </summary>
    [ContentProperty(nameof(Key))]
    public class ImageSourceKeyResolver : IMarkupExtension<ImageSource>
    {
        public string Key { get; set; }

        public ImageSource ProvideValue(IServiceProvider serviceProvider)
        {
            if (string.IsNullOrEmpty(Key))
            {
                return null;
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue(Key, out var value) && value is ImageSource source)
            {
                return source;
            }
            return ImageSource.FromFile(Key.Contains(".") ? Key : Key + ".png");
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
