/*
 * Pairs an image source with a text, both passed to the only constructor. The public setters still
 * allow later changes.
 */
namespace DeviceManagerMobileUi.Model
{
    public class DocItem
    {
        public string ImageSource { get; set; }
        public string TextSource { get; set; }

        public DocItem(string imageSource, string textSource)
        {
            ImageSource = imageSource;
            TextSource = textSource;
        }
    }
}
