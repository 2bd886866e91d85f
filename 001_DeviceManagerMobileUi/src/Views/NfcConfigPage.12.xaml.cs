using System;
using ElaTag.Common;
using MvvmHelpers;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NfcConfigPage : TabbedPage
    {
        public NfcConfigPage()
        {
            try
            {
                // Failures while building the page are handed to Handle.Exception rather than
                // thrown.
                InitializeComponent();
            }
            catch (Exception ex)
            {
                Handle.Exception(ex);
            }
        }

        /// <summary>
        /// Each access builds a new template whose cells hold an empty StackLayout with their own
        /// name scope.
        /// </summary>
        internal static DataTemplate EmptyCellTemplate => new DataTemplate(() =>
        {
            var cell = new ViewCell();
            NameScope.SetNameScope(cell, new NameScope());
            cell.View = new StackLayout();
            return cell;
        });

        private void TabbedPage_OnSelectedItemChanged(object sender, EventArgs e)
        {
            // Broadcasting starts only when the current page's title equals one of the two
            // localized tab titles, so renaming a tab resource or changing its title binding
            // silently stops the message.
            if(PageHelper.Current.Title == AppContext.Resources.GetString(UiResource.TagEmulation) || PageHelper.Current.Title == AppContext.Resources.GetString(UiResource.P2pEmulation))
                MessagingCenter.Send(this, MessageBusConstants.AutoBroadcastMessage);
        }
    }
}
