// Stand-in for the Silverlight plug-in's XAML loading: fills an object from its XAML.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] ContentProperties = { "Content", "Children", "Setters" };
        private static readonly Dictionary<string, string[]> Namespaces = new Dictionary<string, string[]>
        {
            ["http://schemas.microsoft.com/winfx/2006/xaml/presentation"] = new[] { "System.Windows", "System.Windows.Controls" },
            ["http://schemas.telerik.com/2008/xaml/presentation"] = new[] { "Telerik.Windows.Controls", "Telerik.Windows.Controls.DragDrop", "Telerik.Windows.Controls.GridView" },
        };

        // Bindings that wait for the data context are queued on the current application.
        internal static void Fill(object root, object target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != X + "Class"))
            {
                if (attribute.Name == X + "Name")
                {
                    ((FrameworkElement)root).Names[attribute.Value] = target;
                }
                else
                {
                    Set(element, target, target.GetType().GetProperty(attribute.Name.LocalName), attribute.Value);
                }
            }

            foreach (XElement child in element.Elements())
            {
                // A child goes to the content property unless it is a property element, Owner.Property.
                string[] parts = child.Name.LocalName.Split('.');
                // Only these three names are tried, in this order, whereas Silverlight takes a
                // type's content property from its ContentProperty attribute.
                string name = parts.Length == 2 ? parts[1] : ContentProperties.First(content => target.GetType().GetProperty(content) != null);
                foreach (XElement item in parts.Length == 2 ? child.Elements() : new[] { child })
                {
                    Add(target, target.GetType().GetProperty(name), Create(root, target, item));
                }
            }
        }

        private static object Create(object root, object parent, XElement element)
        {
            object created = Activator.CreateInstance(TypeOf(element.Name));
            if (created is FrameworkElement child)
            {
                child.Parent = parent as FrameworkElement;
            }

            Application.Current.Elements.Add(created);
            Fill(root, created, element);
            return created;
        }

        private static void Add(object target, PropertyInfo property, object value)
        {
            if (property.GetValue(target) is IList list)
            {
                list.Add(value);
            }
            else
            {
                property.SetValue(target, value);
            }
        }

        private static void Set(XElement element, object target, PropertyInfo property, string text)
        {
            Type type = property.PropertyType;
            if (text.StartsWith("{Binding"))
            {
                // Only the bare path form is read, unlike Silverlight's binding markup: "{Binding
                // Path=Name}" gives the path "Path=Name", and Mode, Converter and the like are not
                // understood.
                Binding binding = new Binding { Path = text.Substring(8).TrimEnd('}').Trim() };
                if (type.IsAssignableFrom(typeof(Binding)))
                {
                    property.SetValue(target, binding);
                }
                else
                {
                    // The value is set once, when Plugin.Start runs the queued actions; a
                    // Silverlight binding also updates when the data context changes.
                    Application.Current.Bindings.Add(() => property.SetValue(target, binding.Evaluate(((FrameworkElement)target).DataContext)));
                }
            }
            else if (type == typeof(Type))
            {
                property.SetValue(target, TypeOf(NameOf(element, text)));
            }
            else if (type == typeof(DependencyProperty))
            {
                XName name = NameOf(element, text);
                string[] parts = name.LocalName.Split('.');
                property.SetValue(target, TypeOf(name.Namespace + parts[0]).GetField(parts[1] + "Property").GetValue(null));
            }
            else
            {
                property.SetValue(target, type == typeof(object) ? text : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text));
            }
        }

        private static XName NameOf(XElement element, string text)
        {
            string[] parts = text.Split(':');
            XNamespace ns = parts.Length == 2 ? element.GetNamespaceOfPrefix(parts[0]) : element.GetDefaultNamespace();
            return ns + parts[parts.Length - 1];
        }

        private static Type TypeOf(XName name)
        {
            return Namespaces[name.NamespaceName].Select(ns => typeof(XamlLoader).Assembly.GetType(ns + "." + name.LocalName)).First(type => type != null);
        }
    }
}
