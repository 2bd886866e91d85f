/*
 * Shows device readings from a string dictionary as Microcharts charts, ten readings per page,
 * with previous and next shapes to move between pages. Setting Data recomputes the page count and
 * redraws the charts. Tapping a shape moves one page, then does the same recount and redraw.
 * createGraph picks how to parse the values and how many charts to show from the shared
 * DataHandler Format. ActualPage and PageLimit are the only state kept between redraws, and every
 * create method reads ActualPage to choose its slice of Data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using DeviceManagerMobileUi.Controls;
using Microcharts;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;

namespace DeviceManagerMobileUi.Views.Custom
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomGraph
    {
        /// <summary>
        /// One-based page being shown, starting at 1. Each redraw reads it to pick its ten
        /// readings, and setPageNumber clamps it when Data shrinks.
        /// </summary>
        private int ActualPage = 1;
        /// <summary>
        /// Page count, recomputed from Data.Count before every redraw. The next-page tap stops once
        /// ActualPage reaches it.
        /// </summary>
        private int PageLimit;
        /// <summary>
        /// Keys need at least two space-separated parts, because every create method uses the
        /// second part as the point label. The value format depends on DataHandler Format and is
        /// parsed by the matching create method.
        /// </summary>
        public static readonly BindableProperty DataProperty =
            BindableProperty.Create(nameof(Data),
                typeof(Dictionary<string, string>),
                typeof(CustomGraph), null, BindingMode.OneWay);

        public Dictionary<string, string> Data
        {
            get => (Dictionary<string, string>) GetValue(DataProperty);
            set
            {
                SetValue(DataProperty, value);
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Runs for every property change on the view, so the name check keeps the recount and
        /// redraw to changes of Data. The page count is set before drawing because the create
        /// methods read ActualPage, which setPageNumber may lower.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == DataProperty.PropertyName)
            {
                setPageNumber(Data.Count);
                createGraph();
            }
        }

        public CustomGraph()
        {
            InitializeComponent();
            InitEvent();
        }

        /// <summary>
        /// Wires the two arrow shapes. Each handler does nothing when Data is unset or the page is
        /// already at its end; otherwise it moves one page, recounts and redraws.
        /// </summary>
        private void InitEvent()
        {
            var nextPage = new TapGestureRecognizer();
            nextPage.Tapped += (s, e) =>
            {
                if(Data == null) return;
                    if(ActualPage == PageLimit) return;
                ActualPage++;
                setPageNumber(Data.Count);
                // Clearing the chart first means it stays empty if createGraph matches no Format,
                // instead of keeping the previous page's drawing.
                CharData.Chart = null;
                createGraph();
            };
            
            var backPage = new TapGestureRecognizer();
            backPage.Tapped += (s, e) =>
            {
                if(Data == null) return;
                if(ActualPage == 1) return;
                ActualPage--;
                setPageNumber(Data.Count);
                CharData.Chart = null;
                createGraph();
            };
            ShapePrevious.GestureRecognizers.Add(backPage);
            ShapeNext.GestureRecognizers.Add(nextPage);
        }

        
        /// <summary>
        /// An empty Data gives (0 - 1) / 10.0 = -0.1, which truncates toward zero to 0, so
        /// PageLimit is still 1.
        /// </summary>
        private void setPageNumber(int size)
        {
            // Ten readings a page, at least one page: 25 readings give 3 pages and 20 give 2
            // ((20 - 1) / 10.0 = 1.9, truncated, plus 1).
            PageLimit = (int) ((size - 1) / 10.0) + 1;
            // Smaller Data keeps the current page within the new count.
            ActualPage = Math.Min(ActualPage, PageLimit);
            // The label is posted to the main thread, so it updates on the UI thread whichever
            // thread set Data. It reads like "2/3".
            Device.BeginInvokeOnMainThread(() =>
                LabelPage.Text = ActualPage.ToString()+ "/"+  PageLimit.ToString());
        }

        private void createGraph()
        {
            // Format comes from the DataHandler singleton, not from Data, so it must match the
            // shape of Data's values. T shows one chart, RHT and the MAG, MOV and DIGI IN formats
            // show two, and ANG shows three. Any other Format leaves the charts as they were.
            if (DataHandler.getInstance().Format.Equals("T"))
            {
                CharData2.IsVisible = false;
                CharData3.IsVisible = false;
                createTGraph();
            }
            else if (DataHandler.getInstance().Format.Equals("RHT"))
            {
                CharData2.IsVisible = true;
                CharData3.IsVisible = false;
                createRHTGraph();
            }
            else if (DataHandler.getInstance().Format.Equals("MAG") ||DataHandler.getInstance().Format.Equals("MOV")
                ||DataHandler.getInstance().Format.Equals("DIGI IN"))
            {
                CharData2.IsVisible = true;
                CharData3.IsVisible = false;
                createMagGraph();
            }
            else if (DataHandler.getInstance().Format.Equals("ANG"))
            {
                CharData2.IsVisible = true;
                CharData3.IsVisible = true;
                createAngGraph();
            }
        }

        /// <summary>
        /// Draws one line chart of temperatures, with one plain number per value. Point colours
        /// mark 20 and above, below -5, and the range between.
        /// </summary>
        private void createTGraph()
        {
            List<ChartEntry> entries = new List<ChartEntry>();
            int index = 0;
            // A reading is drawn only when its position, counted from 0, is at least min and below
            // max, so page 1 covers readings 1 to 10 and page 2 covers 11 to 20.
            var min = 10 * (ActualPage - 1);
            // For page 3, min is 20 and max is 30: the loop skips indices 0 to 19, draws 20 to 29,
            // and breaks at 30 without reading the rest of Data.
            var max = 10 + 10 * (ActualPage - 1);
            foreach (var item in Data)
            {
                if (index >= max) break;
                if (index >= min)
                {
                    // Invariant culture makes "21.5" parse with a dot whatever the device locale.
                    // A value that is not a number throws here.
                    float value = float.Parse(item.Value, CultureInfo.InvariantCulture.NumberFormat);
                    if (value >= 20)
                        entries.Add(new ChartEntry(value)
                        {
                            Color = SKColor.Parse("#b63e41"),
                            Label = item.Key.Split(' ')[1],
                            ValueLabel = item.Value
                        });
                    else if (value < -5)
                        entries.Add(new ChartEntry(value)
                        {
                            Color = SKColor.Parse("#486a8f"),
                            Label = item.Key.Split(' ')[1],
                            ValueLabel = item.Value
                        });
                    else
                        entries.Add(new ChartEntry(value)
                        {
                            Color = SKColor.Parse("#8031b899"),
                            Label = item.Key.Split(' ')[1],
                            ValueLabel = item.Value
                        });
                }

                index++;
            }

            // Assigning a new chart to Chart is what redraws the view.
            CharData.Chart = new LineChart() {Entries = entries, LineMode = LineMode.Spline, 
                LabelTextSize = 35, LineSize = 5, PointSize = 20, PointMode = PointMode.Circle}; 
        }
        
        /// <summary>
        /// Each value holds temperature and relative humidity separated by one space, such as "21.5
        /// 45". Temperature is drawn as a line with the same colours as createTGraph. Humidity is
        /// drawn as bars coloured for below 30, above 60, or 30 to 60.
        /// </summary>
        private void createRHTGraph()
        {
            List<ChartEntry> entries = new List<ChartEntry>();
            List<ChartEntry> entriesRH = new List<ChartEntry>();
            int index = 0;
            var min = 10 * (ActualPage - 1);
            var max = 10 + 10 * (ActualPage - 1);
            foreach (var item in Data)
            {
                if (index >= max) break;
                if (index >= min)
                {
                    // A value without a space throws at index 1 on the next line.
                    String temp = item.Value.Split(' ')[0];
                    String rel = item.Value.Split(' ')[1];
                    float value = float.Parse(temp, CultureInfo.InvariantCulture.NumberFormat);
                    float valueRH = float.Parse(rel, CultureInfo.InvariantCulture.NumberFormat);
                    //Temp
                    if (value >= 20)
                        entries.Add(new ChartEntry(value)
                        {
                            Color = SKColor.Parse("#b63e41"),
                            Label = item.Key.Split(' ')[1],
                            ValueLabel = item.Value.Split(' ')[0]
                        });
                    else if (value < -5)
                        entries.Add(new ChartEntry(value)
                        {
                            Color = SKColor.Parse("#486a8f"),
                            Label = item.Key.Split(' ')[1],
                            ValueLabel = item.Value.Split(' ')[0]
                        });
                    else
                        entries.Add(new ChartEntry(value)
                        {
                            Color = SKColor.Parse("#8031b899"),
                            Label = item.Key.Split(' ')[1],
                            ValueLabel = item.Value.Split(' ')[0]
                        });
                    //ReltaiveHumidity
                    if (valueRH < 30)
                        entriesRH.Add(new ChartEntry(valueRH)
                        {
                            Color = SKColor.Parse("#b63e41"),
                            Label = item.Key.Split(' ')[1],
                            ValueLabel = item.Value.Split(' ')[1]
                        });
                    else if (valueRH > 60)
                        entriesRH.Add(new ChartEntry(valueRH)
                        {
                            Color = SKColor.Parse("#486a8f"),
                            Label = item.Key.Split(' ')[1],
                            ValueLabel = item.Value.Split(' ')[1]
                        });
                    else
                        entriesRH.Add(new ChartEntry(valueRH)
                        {
                            Color = SKColor.Parse("#8031b899"),
                            Label = item.Key.Split(' ')[1],
                            ValueLabel = item.Value.Split(' ')[1]
                        });
                }
                index++;
            }
            CharData.Chart = new LineChart() {Entries = entries, LineMode = LineMode.Spline, 
                LabelTextSize = 35, LineSize = 5, PointSize = 20, PointMode = PointMode.Circle}; 
            // CharData2 was already made visible by createGraph before this runs.
            CharData2.Chart = new BarChart() {Entries = entriesRH, LabelTextSize = 35, 
                PointSize = 20, PointMode = PointMode.Circle}; 
        }
        
        /// <summary>
        /// For the MAG, MOV and DIGI IN formats each value is one integer. getCounter takes its
        /// upper bits as a counter, drawn as a line, and getCurrentState takes its lowest bit, 0 or
        /// 1, drawn as bars.
        /// </summary>
        private void createMagGraph()
        {
            List<ChartEntry> entriesCounter = new List<ChartEntry>();
            List<ChartEntry> entriesState = new List<ChartEntry>();
            int index = 0;
            var min = 10 * (ActualPage - 1);
            var max = 10 + 10 * (ActualPage - 1);
            foreach (var item in Data)
            {
                if (index >= max) break;
                if (index >= min)
                {
                    // For example, "7" gives counter "3" and state "1", and "6" gives counter "3"
                    // and state "0".
                    var value = getCounter(item.Value);
                    var state = getCurrentState(item.Value);
                    // Both strings come from int results, so these parses always get whole
                    // numbers.
                    float valueFloat = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
                    float stateFloat = float.Parse(state, CultureInfo.InvariantCulture.NumberFormat);
                    entriesCounter.Add(new ChartEntry(valueFloat)
                    {
                        Color = SKColor.Parse("#b63e41"),
                        Label = item.Key.Split(' ')[1],
                        ValueLabel = value
                    });
                    entriesState.Add(new ChartEntry(stateFloat)
                    {
                        Color = SKColor.Parse("#8031b899"),
                        Label = item.Key.Split(' ')[1],
                        ValueLabel = state
                    });
                }
                index++;
            }
            CharData.Chart = new LineChart() {Entries = entriesCounter, LineMode = LineMode.Spline, 
                LabelTextSize = 35, LineSize = 5, PointSize = 20, PointMode = PointMode.Circle};
            
            CharData2.Chart = new BarChart() {Entries = entriesState, LabelTextSize = 35, 
                PointSize = 20, PointMode = PointMode.Circle}; 
        }   
        
        /// <summary>
        /// Each value holds x, y and z separated by single spaces. Each axis is drawn as its own
        /// line chart in CharData, CharData2 and CharData3.
        /// </summary>
        private void createAngGraph()
        {
            List<ChartEntry> entriesX = new List<ChartEntry>();
            List<ChartEntry> entriesY = new List<ChartEntry>();
            List<ChartEntry> entriesZ = new List<ChartEntry>();
            int index = 0;
            var min = 10 * (ActualPage - 1);
            var max = 10 + 10 * (ActualPage - 1);
            foreach (var item in Data)
            {
                if (index >= max) break;
                if (index >= min)
                {
                    // This is a break, not a skip: a reading with fewer than three parts ends the
                    // page there, and the readings after it on that page are not drawn.
                    if(item.Value.Split(' ').Length < 3) break;
                    String x = item.Value.Split(' ')[0];
                    String y = item.Value.Split(' ')[1];
                    String z = item.Value.Split(' ')[2];
                    entriesX.Add(new ChartEntry(float.Parse(x, CultureInfo.InvariantCulture.NumberFormat))
                    {
                        Color = SKColor.Parse("#b63e41"),
                        Label = item.Key.Split(' ')[1],
                        ValueLabel = x
                    });
                    entriesY.Add(new ChartEntry(float.Parse(y, CultureInfo.InvariantCulture.NumberFormat))
                    {
                        Color = SKColor.Parse("#8031b899"),
                        Label = item.Key.Split(' ')[1],
                        ValueLabel = y
                    });
                    entriesZ.Add(new ChartEntry(float.Parse(z, CultureInfo.InvariantCulture.NumberFormat))
                    {
                        Color = SKColor.Parse("#8031b899"),
                        Label = item.Key.Split(' ')[1],
                        ValueLabel = z
                    });
                }
                index++;
            }
            CharData.Chart = new LineChart() {Entries = entriesX, LineMode = LineMode.Spline, 
                LabelTextSize = 35, LineSize = 5, PointSize = 20, PointMode = PointMode.Circle};
            
            CharData2.Chart = new LineChart() {Entries = entriesY, LineMode = LineMode.Spline, 
                LabelTextSize = 35, LineSize = 5, PointSize = 20, PointMode = PointMode.Circle}; 
            
            CharData3.Chart = new LineChart() {Entries = entriesZ, LineMode = LineMode.Spline, 
                LabelTextSize = 35, LineSize = 5, PointSize = 20, PointMode = PointMode.Circle}; 
        }
        
        /// <summary>
        /// Flashes the tapped shape light grey for 50 ms, then sets it white. Awaiting the delay
        /// keeps the UI thread free in between. Both colour keys must exist in the application
        /// resources, or the lookup throws.
        /// </summary>
        private async void Tap_Shape(object sender, System.EventArgs e)
        {
            ((XFShapeView.ShapeView) sender).Color
                = (Color) Xamarin.Forms.Application.Current.Resources["ela_light_grey"];
            await Task.Delay(50);
            ((XFShapeView.ShapeView) sender).Color
                = (Color) Xamarin.Forms.Application.Current.Resources["ela_white"];
        }

        /// <summary>
        /// The value must be a decimal integer string, or int.Parse throws.
        /// </summary>
        private string getCounter(string value)
        {
            // Drops the lowest bit of the reading and keeps the rest as the counter, so 7 ("111")
            // gives "11", which is 3. A one-digit value, 0 or 1, has no bits above it: counter 0.
            var val = Convert.ToString(int.Parse(value), 2);
            string result;
            if (val.Length > 1)
                result = Convert.ToInt32(val.Substring(0, val.Length - 1), 2).ToString();
            else 
                result = "0";
            return result;
        }
        
        /// <summary>
        /// Returns the lowest bit as "0" or "1". With two or more binary digits it takes the last
        /// one, and a single digit, 0 or 1, comes back unchanged. So "6" ("110") gives "0" and "1"
        /// gives "1".
        /// </summary>
        private string getCurrentState(string value)
        {
            var val = Convert.ToString(int.Parse(value), 2);
            return val.Length >1 ? val.Substring(val.Length-1) : Convert.ToInt32(val, 2).ToString();
        }
    }
}
