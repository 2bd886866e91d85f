/*
 * Chooses which documentation page to push onto the navigation stack for a topic's title key, in
 * the view model that the documentation main page calls when a topic is tapped.
 */
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using DeviceManagerMobileUi.Constants;
using DeviceManagerMobileUi.Views.PopUp;
using DeviceManagerMobileUi.Views.Documentations;

namespace DeviceManagerMobileUi.ViewModel.Documentations
{
    public partial class DocumentationMainViewModel
    {
        /// <summary>
        /// Opens the new document page.
        /// </summary>
        /// <param name="title">Title.</param>
        public void OpenNewDocPage(string title)
        {
            // Only the two exact keys get their own pages; any other title, null included, falls
            // to the default branch and goes into a generic detail page.
            switch (title)
            {
                case "DocTitle_01":
                    _navigation.PushAsync(new Documentation01());
                    break;
                case "DocTitle_02":
                    _navigation.PushAsync(new Documentation02());
                    break;
                default:
                    _navigation.PushAsync(new DocumentationDetailPage(title));
                    break;
            }            
        }
    }
}
