// Stand-in for the Silverlight browser plug-in.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using Telerik.Windows.Controls.GridView;

namespace System.Windows
{
    /// <summary>
    /// Starts an application, shows its tree's rows as text and delivers the user's drags.
    /// </summary>
    public static class Plugin
    {
        // Raises Startup, then loads the root visual: the bindings give the tree its data.
        public static void Start(Application application)
        {
            application.Run(() =>
            {
                application.RaiseStartup();
                application.Bindings.ForEach(binding => binding());
            });
        }

        // Gets the visible row whose first cell shows the text, or null.
        public static TreeListViewRow Row(Application application, string text)
        {
            RadTreeListView tree = Tree(application);
            return tree.Rows.FirstOrDefault(row => Cells(tree, row).First() == text);
        }

        public static string Show(Application application)
        {
            RadTreeListView tree = Tree(application);
            StringBuilder text = new StringBuilder().AppendLine(string.Join(" | ", tree.Columns.Select(column => column.Header)));
            foreach (TreeListViewRow row in tree.Rows)
            {
                text.AppendLine(new string(' ', 2 * row.Level) + string.Join(" | ", Cells(tree, row)));
            }

            return text.ToString();
        }

        // Drags the source row onto the target row as the mouse would.
        public static void Drag(Application application, TreeListViewRow source, TreeListViewDropPosition position, TreeListViewRow target)
        {
            if (!(bool)source.GetValue(RadDragAndDropManager.AllowDragProperty) || !(bool)target.GetValue(RadDragAndDropManager.AllowDropProperty))
            {
                return;
            }

            application.Run(() =>
            {
                target.SetValue(RadTreeListView.DropPositionProperty, position);
                foreach (DragStatus status in new[] { DragStatus.DropPossible, DragStatus.DropComplete })
                {
                    DragDropEventArgs args = new DragDropEventArgs();
                    args.Options.Status = status;
                    args.Options.Payload = new Collection<object> { source.DataContext };
                    args.Options.Destination = target;
                    RadDragAndDropManager.DropInfoEvent.Raise(target, args);
                }
            });
        }

        private static RadTreeListView Tree(Application application)
        {
            return application.Elements.OfType<RadTreeListView>().First();
        }

        private static IEnumerable<string> Cells(RadTreeListView tree, TreeListViewRow row)
        {
            return tree.Columns.Select(column => Convert.ToString(column.DataMemberBinding.Evaluate(row.DataContext)));
        }
    }
}
