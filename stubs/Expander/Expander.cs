// Stand-in for Xamarin.Forms.Expander (Forms Core 4.x had it; 5.0.0.2662 has not): a StackLayout that
// shows its Header and, while IsExpanded, its Content (built from ContentTemplate when no Content is set).
// Tapping the header toggles IsExpanded. The XmlnsDefinition puts it in the Forms XAML namespace; XamlC
// only sees it if the app's IL references this assembly (e.g. typeof(Expander)).
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2014/forms", "Xamarin.Forms")]

namespace Xamarin.Forms
{
    [ContentProperty(nameof(Content))]
    public class Expander : StackLayout
    {
        public static readonly BindableProperty HeaderProperty =
            BindableProperty.Create(nameof(Header), typeof(View), typeof(Expander), null,
                propertyChanged: (bindable, oldValue, newValue) => ((Expander)bindable).OnHeaderChanged((View)oldValue, (View)newValue));

        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create(nameof(Content), typeof(View), typeof(Expander), null,
                propertyChanged: (bindable, oldValue, newValue) => ((Expander)bindable).OnContentChanged((View)oldValue, (View)newValue));

        public static readonly BindableProperty ContentTemplateProperty =
            BindableProperty.Create(nameof(ContentTemplate), typeof(DataTemplate), typeof(Expander), null,
                propertyChanged: (bindable, oldValue, newValue) => ((Expander)bindable).Realize());

        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(Expander), false, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((Expander)bindable).Realize());

        private readonly TapGestureRecognizer headerTap = new TapGestureRecognizer();

        public Expander()
        {
            Spacing = 0;
            headerTap.Tapped += (sender, e) => OnHeaderTapped();
        }

        /// <summary>Always shown; a tap on it toggles IsExpanded.</summary>
        public View Header
        {
            get { return (View)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>Shown below the header while IsExpanded.</summary>
        public View Content
        {
            get { return (View)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        /// <summary>Builds Content on the first expansion when no Content was set.</summary>
        public DataTemplate ContentTemplate
        {
            get { return (DataTemplate)GetValue(ContentTemplateProperty); }
            set { SetValue(ContentTemplateProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        private void OnHeaderTapped()
        {
            IsExpanded = !IsExpanded;
        }

        private void OnHeaderChanged(View oldHeader, View newHeader)
        {
            if (oldHeader != null)
            {
                oldHeader.GestureRecognizers.Remove(headerTap);
                Children.Remove(oldHeader);
            }
            if (newHeader != null)
            {
                newHeader.GestureRecognizers.Add(headerTap);
                Children.Insert(0, newHeader);
            }
        }

        private void OnContentChanged(View oldContent, View newContent)
        {
            if (oldContent != null)
            {
                Children.Remove(oldContent);
            }
            if (newContent != null)
            {
                newContent.IsVisible = IsExpanded;
                Children.Add(newContent);
            }
        }

        /// <summary>Builds the templated content when first needed and shows it only while expanded.</summary>
        private void Realize()
        {
            if (IsExpanded && Content == null && ContentTemplate != null)
            {
                var template = ContentTemplate is DataTemplateSelector selector
                    ? selector.SelectTemplate(BindingContext, this)
                    : ContentTemplate;
                Content = template.CreateContent() as View;
            }
            if (Content != null)
            {
                Content.IsVisible = IsExpanded;
            }
        }
    }
}
