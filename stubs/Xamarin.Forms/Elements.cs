// Stand-in for Xamarin.Forms (not served by any registry here): the elements that FenriVan's code and XAML name,
// with bindings to their BindingContext in Xamarin.Forms' default modes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms.Xaml;

[assembly: Xamarin.Forms.XmlnsDefinition("http://xamarin.com/schemas/2014/forms", "Xamarin.Forms")]

namespace Xamarin.Forms
{
    internal enum BindingMode { Default, OneWay, TwoWay }

    internal class Binding
    {
        public string Path = "";
        public BindingMode Mode;
    }

    public class BindableObject : INotifyPropertyChanged
    {
        readonly Dictionary<string, Binding> _bindings = new Dictionary<string, Binding>();
        readonly List<BindableObject> _logicalChildren = new List<BindableObject>();
        object _context;
        bool _ownContext, _applying;

        public event PropertyChangedEventHandler PropertyChanged;

        public object BindingContext
        {
            get => _context;
            set { _ownContext = true; SetContext(value); }
        }

        void SetContext(object context)
        {
            if (_context is INotifyPropertyChanged old) old.PropertyChanged -= OnSourceChanged;
            _context = context;
            if (context is INotifyPropertyChanged source) source.PropertyChanged += OnSourceChanged;
            foreach (var property in _bindings.Keys.ToList()) ToTarget(property);
            foreach (var child in _logicalChildren) child.Inherit(context);
        }

        void Inherit(object context)
        {
            if (!_ownContext) SetContext(context);
        }

        internal void Adopt(BindableObject child)
        {
            _logicalChildren.Add(child);
            if (child is Element element) element.Parent = this as Element;
            child.Inherit(_context);
            (child as Behavior)?.AttachTo(this);
        }

        internal void SetBinding(string property, Binding binding)
        {
            _bindings[property] = binding;
            ToTarget(property);
        }

        void OnSourceChanged(object sender, PropertyChangedEventArgs e)
        {
            foreach (var pair in _bindings.ToList())
                if (string.IsNullOrEmpty(e.PropertyName) || pair.Value.Path.Split('.')[0] == e.PropertyName)
                    ToTarget(pair.Key);
        }

        void ToTarget(string property)
        {
            if (_context == null) return;
            _applying = true;
            try { XamlLoader.SetValue(this, property, Resolve(_context, _bindings[property].Path)); }
            finally { _applying = false; }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            if (_applying || _context == null || !_bindings.TryGetValue(propertyName, out var binding)) return;
            if (binding.Mode == BindingMode.TwoWay || binding.Mode == BindingMode.Default && TwoWayByDefault(propertyName))
            {
                var path = binding.Path.Split('.');
                var source = Resolve(_context, string.Join(".", path.Take(path.Length - 1)));
                XamlLoader.SetValue(source, path.Last(), GetType().GetProperty(propertyName).GetValue(this));
            }
        }

        internal virtual bool TwoWayByDefault(string property) => false;

        static object Resolve(object source, string path)
        {
            foreach (var name in path.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
                source = source?.GetType().GetProperty(name)?.GetValue(source);
            return source;
        }
    }

    internal class ElementList<T> : Collection<T>
    {
        readonly BindableObject _owner;

        public ElementList(BindableObject owner) { _owner = owner; }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _owner.Adopt((BindableObject)(object)item);
        }
    }

    public class Element : BindableObject
    {
        public Element Parent { get; internal set; }

        protected void InitializeComponent() => this.LoadFromXaml(GetType());
    }

    public class Application : Element
    {
        public Application() { Current = this; }

        public static Application Current { get; set; }
        public Page MainPage { get; set; }
        public ResourceDictionary Resources { get; set; }
    }

    public class VisualElement : Element
    {
        public VisualElement() { Behaviors = new ElementList<Behavior>(this); }

        /// <summary>
        /// IsVisible, IsEnabled and Opacity are plain properties here that raise no
        /// PropertyChanged, unlike Xamarin.Forms, where they are bindable properties that notify on
        /// change.
        /// </summary>
        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
        public double Opacity { get; set; } = 1;
        public ResourceDictionary Resources { get; set; }
        public IList<Behavior> Behaviors { get; }
    }

    public class Page : VisualElement
    {
        public Page() { ToolbarItems = new ElementList<ToolbarItem>(this); }

        public string Title { get; set; }
        public IList<ToolbarItem> ToolbarItems { get; }

        /// <summary>
        /// This stub prints the alert to the console and completes at once, unlike Xamarin.Forms,
        /// whose DisplayAlert shows a dialog and completes only after the user dismisses it.
        /// </summary>
        public Task DisplayAlert(string title, string message, string cancel)
        {
            Console.Out.WriteLine($"[Alert] {title}: {message} [{cancel}]");
            return Task.CompletedTask;
        }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        View _content;
        public View Content { get => _content; set { _content = value; Adopt(value); } }
    }

    public class NavigationPage : Page
    {
        internal readonly List<Page> Pages = new List<Page>();

        public Page CurrentPage => Pages.LastOrDefault();

        public event EventHandler<NavigationEventArgs> Popped;

        public Task PushAsync(Page page)
        {
            Pages.Add(page);
            page.Parent = this;
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync()
        {
            var page = CurrentPage;
            Pages.Remove(page);
            Popped?.Invoke(this, new NavigationEventArgs(page));
            return Task.FromResult(page);
        }
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Page page) { Page = page; }

        public Page Page { get; }
    }

    public class View : VisualElement
    {
        public View() { GestureRecognizers = new ElementList<IGestureRecognizer>(this); }

        public IList<IGestureRecognizer> GestureRecognizers { get; }
    }

    public enum StackOrientation { Vertical, Horizontal }

    [ContentProperty("Children")]
    public class StackLayout : View
    {
        public StackLayout() { Children = new ElementList<View>(this); }

        public StackOrientation Orientation { get; set; }
        public IList<View> Children { get; }
    }

    [ContentProperty("Content")]
    public class ScrollView : View
    {
        View _content;
        public View Content { get => _content; set { _content = value; Adopt(value); } }
    }

    [ContentProperty("Text")]
    public class Label : View
    {
        public string Text { get; set; }
    }

    public class Button : View
    {
        public string Text { get; set; }
        public ICommand Command { get; set; }
        public object CommandParameter { get; set; }
    }

    public class Entry : View
    {
        string _text;

        public string Placeholder { get; set; }
        /// <summary>
        /// The setter raises PropertyChanged even when the value is unchanged, unlike
        /// Xamarin.Forms, where a bindable property raises it only when the value actually changes.
        /// </summary>
        public string Text { get => _text; set { _text = value; OnPropertyChanged(); } }

        public event EventHandler Completed;

        internal void SendCompleted() => Completed?.Invoke(this, EventArgs.Empty);

        internal override bool TwoWayByDefault(string property) => property == nameof(Text);
    }

    public class Switch : View
    {
        bool _isToggled;
        public bool IsToggled { get => _isToggled; set { _isToggled = value; OnPropertyChanged(); } }

        internal override bool TwoWayByDefault(string property) => property == nameof(IsToggled);
    }

    public class CheckBox : View
    {
        bool _isChecked;
        public bool IsChecked { get => _isChecked; set { _isChecked = value; OnPropertyChanged(); } }

        internal override bool TwoWayByDefault(string property) => property == nameof(IsChecked);
    }

    public class Image : View
    {
        public ImageSource Source { get; set; }
    }

    public class BoxView : View
    {
    }

    public class ListView : View
    {
        public IEnumerable ItemsSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        internal void SendTapped(object item) => ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item));
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object group, object item) { Group = group; Item = item; }

        public object Group { get; }
        public object Item { get; }
    }

    public class Cell : Element
    {
    }

    public class TextCell : Cell
    {
        public string Text { get; set; }
        public string Detail { get; set; }
    }

    public class DataTemplate
    {
        readonly Func<object> _loadTemplate;

        public DataTemplate(Func<object> loadTemplate) { _loadTemplate = loadTemplate; }

        public object CreateContent() => _loadTemplate();
    }

    public class ToolbarItem : Element
    {
        public string Text { get; set; }
        public ICommand Command { get; set; }
        public object CommandParameter { get; set; }
    }

    public interface IGestureRecognizer
    {
    }

    public class TapGestureRecognizer : Element, IGestureRecognizer
    {
        public ICommand Command { get; set; }
        public object CommandParameter { get; set; }
    }

    public abstract class Behavior : BindableObject
    {
        internal abstract void AttachTo(BindableObject bindable);
    }

    public abstract class Behavior<T> : Behavior where T : BindableObject
    {
        internal override void AttachTo(BindableObject bindable) => OnAttachedTo((T)bindable);

        protected virtual void OnAttachedTo(T bindable)
        {
        }
    }

    public class ResourceDictionary : Dictionary<string, object>
    {
    }

    [ContentProperty("Setters")]
    public class Style
    {
        public Type TargetType { get; set; }
        public IList<Setter> Setters { get; } = new List<Setter>();
    }

    public class Setter
    {
        public string Property { get; set; }
        public object Value { get; set; }
    }

    [ContentProperty("Platforms")]
    public class OnPlatform<T>
    {
        public IList<On> Platforms { get; } = new List<On>();
    }

    public class On
    {
        public string Platform { get; set; }
        public object Value { get; set; }
    }

    public struct Font
    {
    }

    [TypeConverter(typeof(ColorTypeConverter))]
    public struct Color
    {
        readonly string _hex;

        Color(string hex) { _hex = hex; }

        /// <summary>
        /// The hex string is stored as given without being parsed, unlike Xamarin.Forms, which
        /// parses it into R, G, B and A components.
        /// </summary>
        public static Color FromHex(string hex) => new Color(hex);

        /// <summary>
        /// Gives back the stored hex text, where Xamarin.Forms' Color.ToString gives its components
        /// in the form "[Color: A=…, R=…, G=…, B=…, Hue=…, Saturation=…, Luminosity=…]".
        /// </summary>
        public override string ToString() => _hex;
    }

    public class ColorTypeConverter : TypeConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) => Color.FromHex((string)value);
    }

    [TypeConverter(typeof(ImageSourceConverter))]
    public class ImageSource
    {
        string _name;

        public static ImageSource FromFile(string file) => new ImageSource { _name = file };

        /// <summary>
        /// The assembly argument is ignored and only the name is kept, unlike Xamarin.Forms, which
        /// loads the embedded resource from that assembly.
        /// </summary>
        public static ImageSource FromResource(string resource, Assembly sourceAssembly) => new ImageSource { _name = resource };

        public override string ToString() => _name;
    }

    public class ImageSourceConverter : TypeConverter
    {
        /// <summary>
        /// Every string becomes a file source here, unlike Xamarin.Forms, whose converter turns an
        /// absolute http or https URI into a UriImageSource.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) => ImageSource.FromFile((string)value);
    }

    public enum TargetIdiom { Unsupported, Phone, Tablet, Desktop }

    public static class Device
    {
        public static string RuntimePlatform { get; internal set; }
        public static TargetIdiom Idiom { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }

        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class XmlnsDefinitionAttribute : Attribute
    {
        public XmlnsDefinitionAttribute(string xmlNamespace, string clrNamespace) { XmlNamespace = xmlNamespace; ClrNamespace = clrNamespace; }

        public string XmlNamespace { get; }
        public string ClrNamespace { get; }
    }
}
