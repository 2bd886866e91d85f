/*
 * Builds, in code, the cell for each sensor row: a horizontal stack holding a bordered circular
 * icon and a value label, bound to the item's SensorImage and ValueAdv. Colors and fonts come from
 * FindResource, which checks each element in parentValues in order and then the application's
 * resources. parentValues must be filled before LoadDataTemplate is called for page resources to
 * apply.
 */
using Xamarin.Forms;

using XFShapeView;

namespace DeviceManagerMobileUi.Views
{
    public partial class BluetoothPage : TabbedPage
    {
		private sealed partial class SensorRowTemplate
		{
			/// <summary>
			/// The elements whose resources are searched before the application's (the page).
			/// </summary>
			internal object[] parentValues = new object[0];

			/// <summary>
			/// Creates a new ViewCell on each call, so every row gets its own view tree.
			/// </summary>
			internal object LoadDataTemplate()
			{
				ViewCell viewCell = new ViewCell();

				StackLayout stackLayout = new StackLayout();
				stackLayout.Orientation = StackOrientation.Horizontal;
				stackLayout.Margin = new Thickness(15.0, 10.0, 0.0, 0.0);

				ShapeView iconShape = new ShapeView();
				iconShape.HorizontalOptions = LayoutOptions.Center;
				iconShape.VerticalOptions = LayoutOptions.Center;
				iconShape.ShapeType = ShapeType.Circle;
				iconShape.HeightRequest = 42.0;
				iconShape.WidthRequest = 42.0;
				iconShape.BorderWidth = 2f;
				// A missing key makes FindResource return null, and unboxing null to Color throws,
				// so ela_light_blue must be defined somewhere; a missing font key only leaves
				// FontFamily null.
				iconShape.BorderColor = (Color)FindResource("ela_light_blue");

				Label iconLabel = new Label();
				iconLabel.SetBinding(Label.TextProperty, "SensorImage");
				iconLabel.FontFamily = (string)FindResource("FontAwesomeSolid");
				iconLabel.FontSize = 25.0;
				iconLabel.TextColor = (Color)FindResource("ela_light_blue");
				iconLabel.HorizontalOptions = LayoutOptions.Center;
				iconLabel.VerticalOptions = LayoutOptions.Center;
				iconShape.Content = iconLabel;
				stackLayout.Children.Add(iconShape);

				Label valueLabel = new Label();
				valueLabel.SetBinding(Label.TextProperty, "ValueAdv");
				valueLabel.Margin = new Thickness(25.0, 0.0, 0.0, 0.0);
				valueLabel.TextColor = Color.Black;
				valueLabel.HorizontalOptions = LayoutOptions.Start;
				valueLabel.VerticalOptions = LayoutOptions.Center;
				valueLabel.FontFamily = (string)FindResource("RegularFont");
				valueLabel.FontSize = 15.0;
				stackLayout.Children.Add(valueLabel);

				viewCell.View = stackLayout;
				return viewCell;
			}

			private object FindResource(string key)
			{
				foreach (object parent in parentValues)
				{
					// The first parent holding the key wins; entries that are not VisualElements
					// or have no resources are skipped.
					if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object value))
					{
						return value;
					}
				}
				if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out object appValue))
				{
					return appValue;
				}
				return null;
			}
		}
	}
}
