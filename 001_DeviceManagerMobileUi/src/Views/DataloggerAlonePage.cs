/*
 * Sets up a tabbed page that lists logged readings in a data grid and gives short tap feedback on
 * shape views. The constructor loads the XAML and then builds the grid columns. The column set
 * depends on the Format string read from the DataHandler singleton. Day and Time columns are
 * always created first. One of the buildHeader methods then appends the value columns, bound to
 * Value1 to Value3, and the finished collection is assigned to DataGridTemplate.Columns.
 */
using System;
using ElaTagClassLibrary;
using Xamarin.Forms;
using Xamarin.Essentials;
using Plugin.InAppBilling;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Reactive.PlatformServices;
using System.Reactive.Concurrency;
using Xamarin.Forms.DataGrid;
using System.Runtime.CompilerServices;
using DeviceManagerMobileUi.Controls;

namespace DeviceManagerMobileUi.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataloggerAlonePage : TabbedPage
    {
        public DataloggerAlonePage()
        {
            // This has to run before buildDatagrid, because buildDatagrid assigns to
            // DataGridTemplate, which is created from the page's XAML here.
            InitializeComponent();
            buildDatagrid();
        }

        /// <summary>
        /// The sender is cast to ShapeView and both colors are looked up in the application
        /// resources by key, so both keys must exist. Awaiting the delay lets the grey show for
        /// about 50 ms before the color is reset.
        /// </summary>
        private async void Tap_Shape(object sender, EventArgs e)
        {
            // After clicking, change the background to grey, to indicate a tap even happened
            ((XFShapeView.ShapeView)sender).Color = (Color)Application.Current.Resources["ela_light_grey"];
            await Task.Delay(50); // Time in ms
            // Change the color back to the original white
            ((XFShapeView.ShapeView)sender).Color = (Color)Application.Current.Resources["ela_white"];
        }

        private void buildDatagrid()
        {
            // Every column uses a width of one star, so the columns share the grid width equally.
            // For example, "ANG" gives five columns (Day, Time, Value1, Value2, Value3), each a
            // fifth of the width.
            ColumnCollection columns = new ColumnCollection
            {
                new DataGridColumn
                {
                    Title = MarkupExtension.TranslateExtension.GetLangRessource("HeaderDay"),
                    Width = new GridLength( 1, GridUnitType.Star ),
                    PropertyName = "Day",
                    HorizontalContentAlignment = LayoutOptions.Center
                },
                new DataGridColumn
                {
                    Title = MarkupExtension.TranslateExtension.GetLangRessource("HeaderTime"),
                    Width = new GridLength( 1, GridUnitType.Star ),
                    PropertyName = "Time",
                    HorizontalContentAlignment = LayoutOptions.Center
                }
            };
            // Format is matched by exact, case-sensitive string equality. If it matches none of
            // the branches, Columns keeps whatever the XAML set, and this Day/Time collection is
            // never used.
            if (DataHandler.getInstance().Format.Equals("T"))
            {
                DataGridTemplate.Columns = buildHeaderTemp(columns);
            }
            else if (DataHandler.getInstance().Format.Equals("MOV") ||
             DataHandler.getInstance().Format.Equals("MAG") ||
             DataHandler.getInstance().Format.Equals("DIGI IN"))
            {
                DataGridTemplate.Columns = buildHeaderMov(columns);
            }
            else if (DataHandler.getInstance().Format.Equals("RHT"))
            {
                DataGridTemplate.Columns = buildHeaderRht(columns);
            }
            else if (DataHandler.getInstance().Format.Equals("ANG"))
            {
                DataGridTemplate.Columns = buildHeaderAng(columns);
            }
        }

        /// <summary>
        /// Each buildHeader method adds to the collection it is given and returns that same
        /// instance, so the Day and Time columns stay in front. Here temperature binds to Value1
        /// and humidity to Value2.
        /// </summary>
        ColumnCollection buildHeaderRht(ColumnCollection colums)
        {
            colums.Add(new DataGridColumn
            {
                Title = MarkupExtension.TranslateExtension.GetLangRessource("HeaderTemp"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Value1",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            colums.Add(new DataGridColumn
            {
                Title = MarkupExtension.TranslateExtension.GetLangRessource("HeaderHumi"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Value2",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            return colums;
        }
        /// <summary>
        /// Only one value column is added, so the grid has three columns in total.
        /// </summary>
        ColumnCollection buildHeaderTemp(ColumnCollection colums)
        {
            colums.Add(new DataGridColumn
            {
                Title = MarkupExtension.TranslateExtension.GetLangRessource("HeaderTemp"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Value1",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            return colums;
        }
        /// <summary>
        /// The header texts come from the "HeaderCounter" and "HeaderState" resource keys, bound to
        /// Value1 and Value2 of each row.
        /// </summary>
        ColumnCollection buildHeaderMov(ColumnCollection colums)
        {
            colums.Add(new DataGridColumn
            {
                Title = MarkupExtension.TranslateExtension.GetLangRessource("HeaderCounter"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Value1",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            colums.Add(new DataGridColumn
            {
                Title = MarkupExtension.TranslateExtension.GetLangRessource("HeaderState"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Value2",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            return colums;
        }
        /// <summary>
        /// Three axis columns bind Value1, Value2 and Value3 in that order, so rows shown in this
        /// layout need all three properties.
        /// </summary>
        ColumnCollection buildHeaderAng(ColumnCollection colums)
        {
            colums.Add(new DataGridColumn
            {
                Title = MarkupExtension.TranslateExtension.GetLangRessource("HeaderXaxis"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Value1",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            colums.Add(new DataGridColumn
            {
                Title = MarkupExtension.TranslateExtension.GetLangRessource("HeaderYaxis"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Value2",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            colums.Add(new DataGridColumn
            {
                Title = MarkupExtension.TranslateExtension.GetLangRessource("HeaderZaxis"),
                Width = new GridLength(1, GridUnitType.Star),
                PropertyName = "Value3",
                HorizontalContentAlignment = LayoutOptions.Center
            });
            return colums;
        }


    }
}
