// Stand-in for the grid control library behind the namespaces Telerik.Windows.*: it cannot be had here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows
{
    /// <summary>
    /// An event raised on an element that bubbles up through its parents.
    /// </summary>
    public class RoutedEvent
    {
        private readonly Dictionary<UIElement, Delegate> handlers = new Dictionary<UIElement, Delegate>();

        internal void AddHandler(UIElement element, Delegate handler)
        {
            this.handlers[element] = Delegate.Combine(this.handlers.GetValueOrDefault(element), handler);
        }

        internal void Raise<T>(FrameworkElement source, T args)
        {
            for (FrameworkElement element = source; element != null; element = element.Parent)
            {
                if (this.handlers.TryGetValue(element, out Delegate handler))
                {
                    ((EventHandler<T>)handler)(element, args);
                }
            }
        }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Where a dragged row is dropped relative to the target row.
    /// </summary>
    public enum TreeListViewDropPosition
    {
        Before,
        After,
        Inside,
    }

    /// <summary>
    /// A grid whose rows are the items of a hierarchy, each expanded item followed by its children.
    /// </summary>
    public class RadTreeListView : FrameworkElement
    {
        public static readonly DependencyProperty DropPositionProperty = new DependencyProperty(typeof(TreeListViewDropPosition));

        private readonly HashSet<object> expanded = new HashSet<object>();
        private IEnumerable itemsSource;

        public event EventHandler<EventArgs> DataLoaded;

        public IEnumerable ItemsSource
        {
            get
            {
                return this.itemsSource;
            }

            // Set when the plug-in binds the loaded page, and again on each later change.
            set
            {
                this.itemsSource = value;
                this.ListRows();
                this.DataLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool AutoGenerateColumns { get; set; }

        public Collection<TreeListViewTableDefinition> ChildTableDefinitions { get; } = new Collection<TreeListViewTableDefinition>();

        public Style RowStyle { get; set; }

        public Collection<GridViewDataColumn> Columns { get; } = new Collection<GridViewDataColumn>();

        internal List<TreeListViewRow> Rows { get; } = new List<TreeListViewRow>();

        public void AddHandler(RoutedEvent routedEvent, Delegate handler)
        {
            routedEvent.AddHandler(this, handler);
        }

        public void ExpandAllHierarchyItems()
        {
            this.Expand(this.itemsSource);
            this.ListRows();
        }

        private IEnumerable ChildrenOf(object item)
        {
            return (IEnumerable)this.ChildTableDefinitions[0].ItemsSource.Evaluate(item);
        }

        private void Expand(IEnumerable items)
        {
            foreach (object item in items)
            {
                this.expanded.Add(item);
                this.Expand(this.ChildrenOf(item));
            }
        }

        private void ListRows()
        {
            this.Rows.Clear();
            this.AddRows(this.itemsSource, 0);
        }

        private void AddRows(IEnumerable items, int level)
        {
            if (items is INotifyCollectionChanged collection)
            {
                // Once a collection: the rows are listed anew on every change.
                collection.CollectionChanged -= this.OnCollectionChanged;
                collection.CollectionChanged += this.OnCollectionChanged;
            }

            foreach (object item in items)
            {
                TreeListViewRow row = new TreeListViewRow { DataContext = item, Parent = this, Level = level };
                this.RowStyle?.Apply(row);
                this.Rows.Add(row);
                if (this.expanded.Contains(item))
                {
                    this.AddRows(this.ChildrenOf(item), level + 1);
                }
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.ListRows();
        }
    }

    /// <summary>
    /// Gives each item's children through a binding evaluated against the item.
    /// </summary>
    public class TreeListViewTableDefinition
    {
        public Binding ItemsSource { get; set; }
    }

    /// <summary>
    /// A column whose cells show a bound member of each row's item.
    /// </summary>
    public class GridViewDataColumn
    {
        public Binding DataMemberBinding { get; set; }

        public object Header { get; set; }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// A row of a grid; its data context is its item.
    /// </summary>
    public class GridViewRow : FrameworkElement
    {
    }

    /// <summary>
    /// A row of a tree-list grid at a level of the hierarchy.
    /// </summary>
    public class TreeListViewRow : GridViewRow
    {
        internal int Level { get; set; }
    }
}

namespace Telerik.Windows.Controls.DragDrop
{
    /// <summary>
    /// The state of a drag.
    /// </summary>
    public enum DragStatus
    {
        DropPossible,
        DropComplete,
    }

    /// <summary>
    /// The attached properties and the event of drag and drop.
    /// </summary>
    public static class RadDragAndDropManager
    {
        public static readonly DependencyProperty AllowDragProperty = new DependencyProperty(typeof(bool));

        public static readonly DependencyProperty AllowDropProperty = new DependencyProperty(typeof(bool));

        public static readonly RoutedEvent DropInfoEvent = new RoutedEvent();
    }

    /// <summary>
    /// Data of a drag and drop event.
    /// </summary>
    public class DragDropEventArgs : EventArgs
    {
        public DragDropOptions Options { get; } = new DragDropOptions();
    }

    /// <summary>
    /// What is dragged, where to, and how far the drag is.
    /// </summary>
    public class DragDropOptions
    {
        public DragStatus Status { get; set; }

        public object Payload { get; set; }

        public FrameworkElement Destination { get; set; }
    }
}
