// Stand-in for Xamarin.Forms.Xaml (not served by any registry here): InitializeComponent reads the page's own XAML,
// embedded in its assembly and found by x:Class, builds its elements and sets their values, bindings and resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public interface IMarkupExtension
    {
        object ProvideValue(IServiceProvider serviceProvider);
    }

    public enum XamlCompilationOptions { Skip = 1, Compile = 2 }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { XamlCompilationOptions = xamlCompilationOptions; }

        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message) : base(message) { }
    }

    public static class Extensions
    {
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            new XamlLoader(new object[0]).Fill(view, XamlLoader.Find(callingType));
            return view;
        }
    }

    internal class XamlLoader
    {
        const string X = "http://schemas.microsoft.com/winfx/2009/xaml";
        readonly Stack<object> _parents;

        public XamlLoader(IEnumerable<object> parents) { _parents = new Stack<object>(parents); }

        public static XElement Find(Type type)
        {
            foreach (var name in type.Assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml")))
            {
                var root = XDocument.Load(type.Assembly.GetManifestResourceStream(name)).Root;
                if ((string)root.Attribute(XName.Get("Class", X)) == type.FullName) return root;
            }
            throw new XamlParseException("No XAML found for " + type.FullName);
        }

        public void Fill(object target, XElement element)
        {
            _parents.Push(target);
            // Every attribute in the x namespace is skipped, so x:Name registers no name in this
            // stub, unlike Xamarin.Forms, where FindByName then finds the element.
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.NamespaceName != X))
            {
                var name = attribute.Name.LocalName;
                var value = Value(element, attribute.Value);
                if (name.Contains("."))
                {
                    var setter = ResolveType(attribute.Name.NamespaceName, name.Split('.')[0]).GetMethod("Set" + name.Split('.')[1]);
                    setter.Invoke(null, new[] { target, ConvertTo(value, setter.GetParameters()[1].ParameterType) });
                }
                else if (value is Binding binding) ((BindableObject)target).SetBinding(name, binding);
                else SetValue(target, name, value);
            }
            foreach (var child in element.Elements())
            {
                var name = child.Name.LocalName;
                if (name.Contains("."))
                    foreach (var item in child.Elements()) Add(target, target.GetType().GetProperty(name.Split('.')[1]), item);
                else
                    Add(target, target.GetType().GetProperty(target.GetType().GetCustomAttribute<ContentPropertyAttribute>()?.Name ?? ""), child);
            }
            _parents.Pop();
        }

        void Add(object target, PropertyInfo property, XElement item)
        {
            var value = Create(item);
            if (target is ResourceDictionary dictionary) dictionary[(string)item.Attribute(XName.Get("Key", X))] = value;
            else if (property.GetValue(target) is IList list) list.Add(value);
            else SetValue(target, property.Name, value);
        }

        object Create(XElement element)
        {
            var type = ResolveType(element.Name.NamespaceName, element.Name.LocalName, (string)element.Attribute(XName.Get("TypeArguments", X)));
            if (type == typeof(DataTemplate))
            {
                var parents = _parents.Reverse().ToArray();
                var content = element.Elements().Single();
                return new DataTemplate(() => new XamlLoader(parents).Create(content));
            }
            if (!element.HasElements && element.Value.Trim() != "") return ConvertTo(element.Value.Trim(), type);
            var target = Activator.CreateInstance(type);
            Fill(target, element);
            return target;
        }

        object Value(XElement element, string text)
        {
            if (!text.StartsWith("{")) return text;
            var body = text.Substring(1, text.Length - 2).Trim();
            var space = body.IndexOf(' ');
            var kind = space < 0 ? body : body.Substring(0, space);
            string positional = null;
            var named = new Dictionary<string, object>();
            foreach (var part in SplitArguments(space < 0 ? "" : body.Substring(space + 1)))
            {
                var equals = part.IndexOf('=');
                if (equals > 0 && (part.IndexOf('{') < 0 || equals < part.IndexOf('{')))
                    named[part.Substring(0, equals).Trim()] = Value(element, part.Substring(equals + 1).Trim());
                else positional = part;
            }
            // This stub knows only these four markup extensions and throws for any other,
            // including custom IMarkupExtension classes, which Xamarin.Forms supports.
            switch (kind)
            {
                case "Binding":
                    // Only Path and Mode are read; other named arguments such as Converter or
                    // Source are dropped in this stub, unlike Xamarin.Forms.
                    return new Binding
                    {
                        Path = (string)(named.TryGetValue("Path", out var path) ? path : positional) ?? "",
                        Mode = named.TryGetValue("Mode", out var mode) ? (BindingMode)Enum.Parse(typeof(BindingMode), (string)mode) : BindingMode.Default,
                    };
                case "StaticResource":
                    return FindResource(positional) ?? throw new XamlParseException($"StaticResource not found for key {positional}");
                case "DynamicResource":
                    // The resource is looked up once at load and never updated in this stub,
                    // unlike Xamarin.Forms, which follows later changes to the key.
                    return FindResource(positional);
                case "AppThemeBinding":
                    // Light, else Default, is taken whatever the current theme in this stub,
                    // unlike Xamarin.Forms, which picks by the requested theme.
                    return named.TryGetValue("Light", out var light) ? light : named["Default"];
            }
            throw new XamlParseException("Unknown markup extension " + kind);
        }

        static IEnumerable<string> SplitArguments(string text)
        {
            int depth = 0, start = 0;
            for (var i = 0; i <= text.Length; i++)
            {
                if (i == text.Length || text[i] == ',' && depth == 0)
                {
                    if (text.Substring(start, i - start).Trim() != "") yield return text.Substring(start, i - start).Trim();
                    start = i + 1;
                }
                else if (text[i] == '{') depth++;
                else if (text[i] == '}') depth--;
            }
        }

        object FindResource(string key)
        {
            var dictionaries = _parents.Select(p => p as ResourceDictionary ?? (p as VisualElement)?.Resources ?? (p as Application)?.Resources)
                .Append(Application.Current?.Resources);
            foreach (var dictionary in dictionaries)
                if (dictionary != null && dictionary.TryGetValue(key, out var value)) return value;
            return null;
        }

        static Type ResolveType(string xmlns, string name, string typeArguments = null)
        {
            if (typeArguments != null) return ResolveType(xmlns, name + "`1").MakeGenericType(ResolveType(xmlns, typeArguments));
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            var namespaces = xmlns.StartsWith("clr-namespace:")
                ? new[] { xmlns.Substring("clr-namespace:".Length).Split(';')[0] }
                : assemblies.SelectMany(a => a.GetCustomAttributes<XmlnsDefinitionAttribute>()).Where(d => d.XmlNamespace == xmlns).Select(d => d.ClrNamespace);
            return (from clr in namespaces from a in assemblies let type = a.GetType(clr + "." + name) where type != null select type).FirstOrDefault()
                ?? throw new XamlParseException($"Type {name} not found in {xmlns}");
        }

        internal static void SetValue(object target, string name, object value)
        {
            var property = target?.GetType().GetProperty(name);
            // A name with no writable property is ignored in this stub, unlike Xamarin.Forms,
            // which throws a XamlParseException.
            if (property != null && property.CanWrite) property.SetValue(target, ConvertTo(value, property.PropertyType));
        }

        static object ConvertTo(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            if (type == typeof(string)) return value.ToString();
            if (type == typeof(Type)) return ResolveType("http://xamarin.com/schemas/2014/forms", (string)value);
            if (value is string text) return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
