// Stand-in for the Silverlight plug-in's element, style and binding classes: no Silverlight runs here.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace System.Windows
{
    /// <summary>
    /// An object whose dependency properties hold values.
    /// </summary>
    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty property)
        {
            Type type = property.PropertyType;
            return this.values.TryGetValue(property, out object value) || !type.IsValueType ? value : Activator.CreateInstance(type);
        }

        public void SetValue(DependencyProperty property, object value)
        {
            this.values[property] = value;
        }
    }

    /// <summary>
    /// A property whose values a DependencyObject holds.
    /// </summary>
    public class DependencyProperty
    {
        internal DependencyProperty(Type propertyType)
        {
            this.PropertyType = propertyType;
        }

        internal Type PropertyType { get; private set; }
    }

    /// <summary>
    /// A visual element.
    /// </summary>
    public class UIElement : DependencyObject
    {
    }

    /// <summary>
    /// An element with a parent, a data context inherited from it unless set, and named elements.
    /// </summary>
    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();
        private object dataContext;

        public FrameworkElement Parent { get; internal set; }

        public object DataContext
        {
            get
            {
                return this.dataContext ?? this.Parent?.DataContext;
            }

            set
            {
                this.dataContext = value;
            }
        }

        public object FindName(string name)
        {
            return this.Names.GetValueOrDefault(name);
        }
    }

    /// <summary>
    /// A style whose setters are applied to an element.
    /// </summary>
    public class Style
    {
        public Type TargetType { get; set; }

        public Collection<Setter> Setters { get; } = new Collection<Setter>();

        internal void Apply(DependencyObject element)
        {
            foreach (Setter setter in this.Setters)
            {
                TypeConverter converter = TypeDescriptor.GetConverter(setter.Property.PropertyType);
                element.SetValue(setter.Property, converter.ConvertFromInvariantString((string)setter.Value));
            }
        }
    }

    /// <summary>
    /// Sets a dependency property in a style.
    /// </summary>
    public class Setter
    {
        public DependencyProperty Property { get; set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// A binding to a property of a source object, or to the source itself when the path is empty.
    /// </summary>
    public class Binding
    {
        public string Path { get; set; }

        internal object Evaluate(object source)
        {
            return this.Path.Length == 0 ? source : source.GetType().GetProperty(this.Path).GetValue(source);
        }
    }
}

namespace System.Windows.Controls
{
    /// <summary>
    /// An element with one content element.
    /// </summary>
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    /// <summary>
    /// An element that holds child elements.
    /// </summary>
    public class Grid : FrameworkElement
    {
        public Collection<UIElement> Children { get; } = new Collection<UIElement>();

        public string Background { get; set; }
    }
}
