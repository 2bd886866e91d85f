/*
 * Shows an expandable documentation section with a two-way bindable title, which is copied into a
 * label whenever it changes, and a type key. Assigning the key through its property picks one of
 * four fixed lists from DocConstants and stores it on the view model held in BindingContext. A tap
 * on the shape flashes its colour and is then passed on through the Clicked event.
 */
using DeviceManagerMobileUi.Constants;
using DeviceManagerMobileUi.ViewModel.Documentations.Custom;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XFShapeView;

namespace DeviceManagerMobileUi.Views.Custom
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomExpander : StackLayout
    {
        // Expander lives in its own stand-in assembly; XamlC sees its XmlnsDefinition only when this IL references the type.
        static readonly Type ExpanderType = typeof(Expander);

        public static readonly BindableProperty LabelExpandTitleProperty = BindableProperty.Create("ExpandTitle", typeof(string),
                                                                                    typeof(CustomExpander), default(string), BindingMode.TwoWay);

        public static readonly BindableProperty TypeExpandTitleProperty = BindableProperty.Create("TypeExpand", typeof(string),
                                                                                    typeof(CustomExpander), default(string), BindingMode.TwoWay);

        public CustomExpander()
        {
            InitializeComponent();

        }
        /// <summary>
        /// Keys other than the four matched here leave ContentList unchanged. BindingContext must
        /// already be a CustomExpanderViewModel, or the cast throws.
        /// </summary>
        private void setListExpand()
        {
            if (TypeExpand.Equals("NFC"))
            { ((CustomExpanderViewModel)BindingContext).ContentList = DocConstants.nfcList; }

            if (TypeExpand.Equals("confData"))
            { ((CustomExpanderViewModel)BindingContext).ContentList = DocConstants.confDataloggerList; }

            if (TypeExpand.Equals("useBle"))
            { ((CustomExpanderViewModel)BindingContext).ContentList = DocConstants.useBleList; }

            if (TypeExpand.Equals("useData"))
            { ((CustomExpanderViewModel)BindingContext).ContentList = DocConstants.useDataloggerList; }

        }

        public string ExpandTitle
        {
            get { return (string)GetValue(LabelExpandTitleProperty); }
            set { SetValue(LabelExpandTitleProperty, value); }
        }

        public string TypeExpand
        {
            get { return (string)GetValue(TypeExpandTitleProperty); }
            // The list is refreshed only through this setter, after the new key is stored.
            set { SetValue(TypeExpandTitleProperty, value); setListExpand(); }
        }
        public event EventHandler Clicked;

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // The property name is "ExpandTitle", so any change to the title, whether by binding
            // or by setter, updates the label text.
            if (propertyName == LabelExpandTitleProperty.PropertyName)
            {
                label_expand_title.Text = ExpandTitle;
            }
        }
        /// <summary>
        /// Sets light grey, waits 50 ms, restores white, then raises Clicked with the tapped
        /// ShapeView as sender. Both colours come from application-wide resources.
        /// </summary>
        private async void Tap_Shape(object sender, EventArgs e)
        {
            ((ShapeView)sender).Color = (Color)Application.Current.Resources["ela_light_grey"];

            await Task.Delay(50);

            ((ShapeView)sender).Color = (Color)Application.Current.Resources["ela_white"];

            Clicked?.Invoke(sender, e);
        }
    }
}
