/*
 * Drives a tabbed Bluetooth scanner page. It wires the list templates, listens on MessagingCenter
 * for scan starts and for advertisement reports from BluetoothPageViewModel, and reacts to taps. A
 * scan start sets scannerState and runs a fading loop on BlueState, which ends when the page
 * disappears or a newer loop begins. The first advertisement report after construction or after a
 * reset message picks the data grid columns from its tag type, and later reports leave them alone
 * until the next reset. Appearing and disappearing are announced to the App through
 * MessagingCenter, and tapping a list row sends its id and switches to the second tab.
 */
using System;
using System.Linq;
using DeviceManagerMobileUi.Ela;
using DeviceManagerMobileUi.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using  DeviceManagerMobileUi.Model;
using  DeviceManagerMobileUi.MarkupExtension;
using Xamarin.Forms.DataGrid;
using static Xamarin.Forms.Application;
using Frame = Xamarin.Forms.Frame;

namespace  DeviceManagerMobileUi.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BluetoothPage : TabbedPage
    {
        /// <summary>
        /// True from a StartScanner message until the page disappears; the animation loop reads it
        /// only at the start of each cycle.
        /// </summary>
        private bool scannerState;
        /// <summary>
        /// Set once grid columns are built for the current data set; a ResetAdvData message clears
        /// it so that the next report rebuilds them.
        /// </summary>
        private bool formDatagrid;
        /// <summary>
        /// Counts the animation loops started; only the latest one goes on.
        /// </summary>
        private int animationLoop;
        public BluetoothPage()
        {
            InitializeComponent();
            listTag.ItemTemplate = CreateTagTemplate();
            // Each row is built by a new SensorRowTemplate that receives this page through
            // parentValues.
            listAdv.ItemTemplate = new DataTemplate(() => new SensorRowTemplate { parentValues = new object[] { this } }.LoadDataTemplate());
            // Subscribed with the App as subscriber, so this handler is keyed to the App rather
            // than to this page instance. The handler of a scanner page closed before is dropped
            // first.
            MessagingCenter.Unsubscribe<App, string>(Current, "StartScanner");
            MessagingCenter.Subscribe<App, string>(Current, "StartScanner", OnStartScan);
            // These two subscriptions are keyed to this page instance, unlike the StartScanner
            // handler above.
            MessagingCenter.Subscribe<BluetoothPageViewModel, TableReport>(this, "NewAdvData", OnUpdateDatGrid);
            MessagingCenter.Subscribe<BluetoothPageViewModel, bool>(this, "ResetAdvData", OnResetGrid);
        }

        private void OnResetGrid(BluetoothPageViewModel sender, bool data)
        {
            formDatagrid = false;
        }

        private void OnUpdateDatGrid(BluetoothPageViewModel sender, TableReport data)
        {
            // Only the first report after construction or a reset sets the columns. For example,
            // if a T report arrives first and an RHT report follows, the grid keeps the T columns
            // until ResetAdvData.
            if (!formDatagrid)
            {
                buildDatagrid(data);
                formDatagrid = true;
            }
        }

        private void buildDatagrid(TableReport data)
        {
            // Date, time and RSSI lead every layout. Every column has a width of 1 star, so the
            // columns share the width equally: an RHT grid has six columns of one sixth each, and
            // an ID grid has four of one quarter each.
            var Columns = new ColumnCollection
            {
                new DataGridColumn
                {  
                    Title = TranslateExtension.GetLangRessource("HeaderDay"),
                    Width = new GridLength(1, GridUnitType.Star),
                    PropertyName = "Date",
                    HorizontalContentAlignment = LayoutOptions.Center
                },
                new DataGridColumn
                {  
                    Title = TranslateExtension.GetLangRessource("HeaderTime"),
                    Width = new GridLength(1, GridUnitType.Star),
                    PropertyName = "Hour",
                    HorizontalContentAlignment = LayoutOptions.Center
                },
                new DataGridColumn
                {   
                    Title = "RSSI",
                    Width = new GridLength(1, GridUnitType.Star),
                    PropertyName = "Rssi",
                    HorizontalContentAlignment = LayoutOptions.Center
                }
                
            };
            // A tag type with no case here leaves DataGridTemplate.Columns as it was, and the
            // three common columns built above are dropped.
            switch(data.Type)
            {
                case TagType.T:
                    DataGridTemplate.Columns = buildHeaderTemp(Columns);
                    break;
                
                case TagType.MAG_MOV:
                    DataGridTemplate.Columns = buildHeaderMov(Columns);
                    break;

                case TagType.RHT:
                    DataGridTemplate.Columns = buildHeaderRht(Columns);
                    break;

                case TagType.ANG:
                    DataGridTemplate.Columns = buildHeaderAng(Columns);
                    break;
                
                case TagType.ID:
                    DataGridTemplate.Columns = buildHeaderID(Columns);
                    break;
            }
        }

        /// <summary>
        /// Each buildHeader method appends its columns to the collection it is given and returns
        /// that same instance; Value1 to Value3 and Batt are the row properties bound for each tag
        /// type.
        /// </summary>
        private ColumnCollection buildHeaderRht(ColumnCollection colums)
        {
            colums.Add(new DataGridColumn
            {   
                Title = TranslateExtension.GetLangRessource("HeaderTemp"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Value1",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            colums.Add(new DataGridColumn
            {   
                Title = TranslateExtension.GetLangRessource("HeaderHumi"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Value2",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            colums.Add(new DataGridColumn
            {   
                Title = TranslateExtension.GetLangRessource("HeaderBatt"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Batt",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            return colums;
        }

        private ColumnCollection buildHeaderTemp(ColumnCollection colums)
        {
            colums.Add(new DataGridColumn
            {   
                Title = TranslateExtension.GetLangRessource("HeaderTemp"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Value1",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            colums.Add(new DataGridColumn
            {   
                Title = TranslateExtension.GetLangRessource("HeaderBatt"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Batt",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            return colums;
        }

        private ColumnCollection buildHeaderMov(ColumnCollection colums)
        {
            colums.Add(new DataGridColumn
            {   
                Title = TranslateExtension.GetLangRessource("HeaderCounter"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Value1",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            colums.Add(new DataGridColumn
            {   
                Title = TranslateExtension.GetLangRessource("HeaderState"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Value2",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            colums.Add(new DataGridColumn
            {   
                Title = TranslateExtension.GetLangRessource("HeaderBatt"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Batt",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            return colums;
        }

        private ColumnCollection buildHeaderAng(ColumnCollection colums)
        {
            colums.Add(new DataGridColumn
            {   
                Title = TranslateExtension.GetLangRessource("HeaderXaxis"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Value1",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            colums.Add(new DataGridColumn
            {   
                Title = TranslateExtension.GetLangRessource("HeaderYaxis"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Value2",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            colums.Add(new DataGridColumn
            {   
                Title = TranslateExtension.GetLangRessource("HeaderZaxis"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Value3",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            colums.Add(new DataGridColumn
            {   
                Title = TranslateExtension.GetLangRessource("HeaderBatt"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Batt",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            return colums;
        }

        private ColumnCollection buildHeaderID(ColumnCollection colums)
        {
            colums.Add(new DataGridColumn
            {   
                Title = TranslateExtension.GetLangRessource("HeaderBatt"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Batt",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            return colums;
        }

        protected override void OnAppearing()
        {
            // Announces the page to the App before the base handling runs, with the App as sender
            // and an empty string as payload.
            MessagingCenter.Send((App)Current, MessengerKeys.SubscribeData, string.Empty);
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            MessagingCenter.Send((App)Current, MessengerKeys.ScannerDissapear, string.Empty);
            // Clearing the flag ends the animation loop at its next check, which can be up to one
            // full cycle later.
            scannerState = false;
            base.OnDisappearing();
        }

        private void ItemTapped(object sender, EventArgs e)
        {
            // The tapped element must be a Grid whose first child is a Label holding the item id;
            // any other layout makes the casts or First() throw.
            var id = ((Label)((Grid)sender).Children.First()).Text;
            MessagingCenter.Send((App)Current, "ItemTapped", id);
            // Finds this page as the current page of its NavigationPage parent and selects the
            // second tab. The page must therefore sit directly in a NavigationPage and have at
            // least two children.
            var scannerPage = ((BluetoothPage)((NavigationPage)this.Parent).CurrentPage);
            scannerPage.CurrentPage = scannerPage.Children[1];
        }

        private async void Tap_Frame(object sender, EventArgs e)
        {
            ((Frame)sender).BackgroundColor = (Color)Current.Resources["ela_light_grey"];
            // The frame shows light grey for 50 ms as tap feedback and is then set to white,
            // whatever colour it had before.
            await System.Threading.Tasks.Task.Delay(50);
            ((Frame)sender).BackgroundColor = (Color)Current.Resources["ela_white"];
        }

        private async void Tap_Write(object sender, EventArgs e)
        {
            
            ((XFShapeView.ShapeView)sender).Color = (Color)Current.Resources["ela_light_grey"];
            // Gives the same 50 ms flash, applied to the ShapeView colour.
            await System.Threading.Tasks.Task.Delay(50);
            ((XFShapeView.ShapeView)sender).Color = (Color)Current.Resources["ela_white"];
        }
        private async void StartAnimation()
        {
            var loop = ++animationLoop;
            // The condition is checked only once per cycle, so a loop that is stopped or
            // superseded first finishes its current cycle. Example: a first call gets loop 1; a
            // second call raises animationLoop to 2, and loop 1 exits at its next check.
            while(scannerState && loop == animationLoop)
            {
                // One cycle lasts about four seconds: a one second pause, a one second fade out,
                // another pause, then a fade back in. Every cycle ends fully opaque, so a loop
                // that exits leaves BlueState visible.
                await System.Threading.Tasks.Task.Delay(1000);
                await BlueState.FadeTo(0.0, 1000);
                await System.Threading.Tasks.Task.Delay(1000);
                await BlueState.FadeTo(1, 1000);
            }
        }

        private void OnStartScan(App sender, string emptyString)
        {
            scannerState = true;
            // Not awaited. Each call starts its own loop, which keeps running until scannerState
            // turns false or a later call starts another.
            StartAnimation();
        }

        private void StarTappedSw(object sender, EventArgs e)
        {
            var lbl = (Label)sender;
            // Gold switches to black; any other colour, black included, switches to gold.
            if(lbl.TextColor == Color.Gold)
                lbl.TextColor = Color.Black;
            else
                lbl.TextColor = Color.Gold; 
        }
    }
}
