// Stand-in for Xamarin.Forms' run-time XAML loading, which the generated InitializeComponent calls: every
// element, attribute and property element of the page's XAML is applied, and one that can't be placed is an
// error naming the file and line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace Xamarin.Forms
{
    /// <summary>
    /// A name missing from the page's XAML throws KeyNotFoundException here, and an element not
    /// loaded from XAML has no Names, whereas Xamarin.Forms gives null for a name it can't find.
    /// </summary>
    public static class NameScopeExtensions
    {
        // Finds an element by its x:Name in the XAML of the page that holds it.
        public static T FindByName<T>(this Element element, string name) => (T)element.Names[name];
    }
}

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions { Compile = 2 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { }
    }

    public static class Extensions
    {
        public static void LoadFromXaml(Element view, string xaml, string file)
        {
            view.Names = new Dictionary<string, object>();
            var root = XDocument.Parse(xaml, LoadOptions.SetLineInfo).Root;
            new XamlLoader(view, file, view.Names, null).Apply(view, root);
        }
    }

    class XamlLoader
    {
        const string X = "http://schemas.microsoft.com/winfx/2009/xaml";
        const string Forms = "http://xamarin.com/schemas/2014/forms";
        /// <summary>
        /// Fixed sizes, whereas Xamarin.Forms gets named sizes from the platform for each control,
        /// so they differ by device.
        /// </summary>
        static readonly Dictionary<string, double> FontSizes = new Dictionary<string, double> { { "Small", 14 }, { "Medium", 17 }, { "Large", 22 } };

        readonly Element root;
        readonly string file;
        readonly Dictionary<string, object> names;
        readonly object item;

        public XamlLoader(Element root, string file, Dictionary<string, object> names, object item)
        {
            this.root = root;
            this.file = file;
            this.names = names;
            this.item = item;
        }

        public void Apply(object target, XElement element)
        {
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
                At(attribute, () => Set(target, attribute));
            foreach (var child in element.Elements())
            {
                var dot = child.Name.LocalName.IndexOf('.');
                if (dot > 0)
                    At(child, () => Add(target, child.Name.LocalName.Substring(dot + 1), child.Elements().Select(Create).ToList()));
                else
                    At(child, () => Add(target, target.GetType().GetCustomAttribute<ContentPropertyAttribute>()?.Name
                        ?? throw new XamlException("it takes no content"), new List<object> { Create(child) }));
            }
        }

        object Create(XElement element)
        {
            if (element.Name == XName.Get("String", X))
                return element.Value;
            if (element.Name == XName.Get("DataTemplate", Forms))
            {
                var content = element.Elements().Single();
                return new DataTemplate(i => (Element)new XamlLoader(root, file, new Dictionary<string, object>(), i).Create(content));
            }
            object created = null;
            At(element, () =>
            {
                created = Activator.CreateInstance(Resolve(element.Name));
                Apply(created, element);
            });
            return created;
        }

        void Set(object target, XAttribute attribute)
        {
            var name = attribute.Name.LocalName;
            // Only x:Name and x:Class are taken here, whereas Xamarin.Forms also accepts others
            // such as x:Key.
            if (attribute.Name.NamespaceName == X)
            {
                if (name == "Name")
                    names[attribute.Value] = target;
                else if (name != "Class")
                    throw new XamlException("unknown x:" + name);
            }
            else if (name.Contains("."))
            {
                // An attached property (Grid.Row, StackLayout.Orientation) is kept on the element.
                Resolve(XName.Get(name.Split('.')[0], Forms));
                ((Element)target).Attached[name] = attribute.Value;
            }
            else if (target.GetType().GetEvent(name) is EventInfo handled)
            {
                var method = root.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?? throw new XamlException("no method " + attribute.Value);
                handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType, root, method));
            }
            else
            {
                var property = target.GetType().GetProperty(name) ?? throw new XamlException("no property " + name);
                property.SetValue(target, attribute.Value.StartsWith("{Binding ") ? Bind(attribute.Value) : Convert(attribute.Value, property.PropertyType));
            }
        }

        /// <summary>
        /// Reads the item's property once, by a bare path, inside a DataTemplate only, whereas
        /// Xamarin.Forms bindings follow BindingContext, update on change and take options such as
        /// Mode and Converter.
        /// </summary>
        object Bind(string binding)
        {
            if (item == null)
                throw new XamlException("a binding outside a DataTemplate");
            return item.GetType().GetProperty(binding.Substring("{Binding ".Length).TrimEnd('}').Trim()).GetValue(item);
        }

        // Into the property: added to it when it is a list, else set.
        static void Add(object target, string propertyName, List<object> values)
        {
            var property = target.GetType().GetProperty(propertyName) ?? throw new XamlException("no property " + propertyName);
            if (property.GetValue(target) is IList list)
                values.ForEach(value => list.Add(value));
            else if (values.Count == 1)
                property.SetValue(target, values[0]);
            else
                throw new XamlException(propertyName + " takes one element");
        }

        Type Resolve(XName name)
        {
            var ns = name.NamespaceName;
            Type type = null;
            if (ns == Forms)
                type = typeof(Element).Assembly.GetType("Xamarin.Forms." + name.LocalName);
            else if (ns.StartsWith("clr-namespace:"))
            {
                var parts = ns.Substring("clr-namespace:".Length).Split(';');
                var assembly = parts.Length > 1 ? Assembly.Load(parts[1].Substring("assembly=".Length)) : root.GetType().Assembly;
                type = assembly.GetType(parts[0] + "." + name.LocalName);
            }
            return type ?? throw new XamlException("unknown element " + name.LocalName);
        }

        static object Convert(string value, Type type)
        {
            var invariant = CultureInfo.InvariantCulture;
            if (type == typeof(string) || type == typeof(object))
                return value;
            if (type.IsEnum)
                return Enum.Parse(type, value, true);
            if (type == typeof(double) && FontSizes.TryGetValue(value, out var size))
                return size;
            if (type.IsPrimitive)
                return System.Convert.ChangeType(value, type, invariant);
            if (type == typeof(Color) && value.StartsWith("#"))
                return Color.FromHex(value);
            if (type == typeof(Thickness))
            {
                var n = value.Split(',').Select(s => double.Parse(s, invariant)).ToArray();
                return n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
            }
            if (type == typeof(GridLength))
                return value == "Auto" ? GridLength.Auto
                    : value.EndsWith("*") ? new GridLength(value == "*" ? 1 : double.Parse(value.TrimEnd('*'), invariant), GridUnitType.Star)
                    : new GridLength(double.Parse(value, invariant), GridUnitType.Absolute);
            // Named values: Color.Green, LayoutOptions.FillAndExpand, Keyboard.Numeric
            var named = (object)type.GetField(value, BindingFlags.Public | BindingFlags.Static)?.GetValue(null)
                ?? type.GetProperty(value, BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
            return named ?? throw new XamlException("no " + type.Name + " " + value);
        }

        // Runs one step of the loading; what fails there is an error naming the file and line.
        void At(IXmlLineInfo place, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e) when (!(e is XamlException located && located.Located))
            {
                var inner = e is TargetInvocationException invoked ? invoked.InnerException : e;
                throw new XamlException(file + "(" + place.LineNumber + "): can't place " + Describe(place) + ": " + inner.Message) { Located = true };
            }
        }

        static string Describe(IXmlLineInfo place) => place is XAttribute a ? a.Name.LocalName : ((XElement)place).Name.LocalName;
    }

    class XamlException : Exception
    {
        public XamlException(string message) : base(message) { }

        public bool Located { get; set; }
    }
}
