using System.Collections.ObjectModel;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using Telerik.Windows.Controls.GridView;
using System;

namespace RadTreeListViewDragAndDropSample
{
    /// <summary>
    /// This sample illustrates the drag-and-drop capabilities of the RadTreeListView control,
    /// as well as the RadTreeListView.DropPosition property.
    /// </summary>
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();

            // The root collection becomes the DataContext, and ItemsSource="{Binding}" in the XAML
            // turns it into the tree's ItemsSource. MoveItem casts it back from there.
            this.DataContext = SampleTreeDataProvider.GetSampleData();

            this.treeView.DataLoaded += new EventHandler<EventArgs>(this.treeView_DataLoaded);

            // AddHandler is needed because DropInfoEvent is a routed event raised by the
            // drag-and-drop manager on the rows and bubbled up to the tree.
            this.treeView.AddHandler(RadDragAndDropManager.DropInfoEvent, new EventHandler<DragDropEventArgs>(this.treeList_OnDropInfo));
        }

        /// <summary>
        /// When all data is loaded - expand all items - clear handlers.
        /// </summary>
        private void treeView_DataLoaded(object sender, EventArgs e)
        {
            // The handler unsubscribes itself, so expanding all items happens only on the first
            // load and not on any later reload.
            this.treeView.DataLoaded -= this.treeView_DataLoaded;

            this.treeView.ExpandAllHierarchyItems();
        }

        /// <summary>
        /// Handler for the RadTreeListView.DropInfoEvent.
        /// </summary>
        private void treeList_OnDropInfo(object sender, DragDropEventArgs e)
        {
            // Move the dragged item, when the drag operation is completed.
            if (e.Options.Status == DragStatus.DropComplete)
            {
                // Get the dragged (and dropped) items.
                // The payload is a collection, because you can drag and drop multiple elements.
                var draggedItems = e.Options.Payload as Collection<object>;
                // Only the first payload item is moved, even when several rows were dragged.
                FileItem fileItemDragged = (FileItem)draggedItems[0];

                // Get the target item and the position
                // The Destination property is used, because the DropInfo does not contain the DestinationItem.
                GridViewRow targetRow = e.Options.Destination as GridViewRow;
                FileItem fileItemDestination = targetRow.DataContext as FileItem;

                // The DropPosition property exposed by RadTreeListView:
                TreeListViewDropPosition itemDropPosition = (TreeListViewDropPosition)targetRow.GetValue(RadTreeListView.DropPositionProperty);

                // Move the item.
                this.MoveItem(fileItemDragged, fileItemDestination, itemDropPosition);
            }
        }

        /// <summary>
        /// Moves an item to a target item, according to the drop position.
        /// </summary>
        /// <param name="droppedItem">The dragged item.</param>
        /// <param name="targetItem">The target item.</param>
        /// <param name="relativeDropPosition">The position relative to the target item.</param>
        private void MoveItem(FileItem droppedItem, FileItem targetItem, TreeListViewDropPosition relativeDropPosition)
        {
            // This cast only works while ItemsSource stays the ObservableCollection<FileItem> set
            // up in the constructor.
            var itemSource = (ObservableCollection<FileItem>)this.treeView.ItemsSource;

            // An item cannot be moved onto itself or into one of its own descendants.
            if (targetItem == droppedItem || this.GetParentCollection(droppedItem.SubItems, targetItem) != null)
            {
                // Searching the dropped item's own subtree for the target finds drops onto a
                // descendant. Moving a folder there would detach it into its own children and drop
                // the whole branch out of the tree.
                return;
            }

            // getting and removing the item from it's old source collection.
            ObservableCollection<FileItem> oldSourceCollection = this.GetParentCollection(itemSource, droppedItem);
            // The item is removed before the target index is read, so IndexOf already accounts for
            // the removal when both share a collection. For example, with [A,B,C] and A dropped
            // after C, removing A gives [B,C], IndexOf(C) is 1, and inserting at 2 gives [B,C,A].
            oldSourceCollection.Remove(droppedItem);

            // Add the dragged item on the right position.
            if (relativeDropPosition == TreeListViewDropPosition.Inside)
            {
                // If we dragged/dropped an item in a folder:
                //     - add the item as a child of the target folder
                targetItem.SubItems.Add(droppedItem);
            }
            else if (relativeDropPosition == TreeListViewDropPosition.Before)
            {
                // If the item should be added before ( above ) the target item:
                //     - get the collection in which the target item is
                //     - insert it before the target item
                ObservableCollection<FileItem> collection = this.GetParentCollection(itemSource, targetItem);
                collection.Insert(collection.IndexOf(targetItem), droppedItem);
            }
            else if (relativeDropPosition == TreeListViewDropPosition.After)
            {
                // If the item should be added after ( below ) the target item:
                //     - get the collection in which the target item is
                //     - insert the dragged item after the target item
                ObservableCollection<FileItem> collection = this.GetParentCollection(itemSource, targetItem);
                collection.Insert(collection.IndexOf(targetItem) + 1, droppedItem);
            }
        }

        /// <summary>
        /// Recursively finds the parent collection of a certain item.
        /// </summary>
        private ObservableCollection<FileItem> GetParentCollection(ObservableCollection<FileItem> items, FileItem item)
        {
            // FileItem does not override Equals, so Contains compares references. Because of that,
            // identical descriptions never clash.
            if (items.Contains(item))
            {
                return items;
            }

            // The search goes depth-first and returns the first collection that holds the item.
            foreach (FileItem subItem in items)
            {
                ObservableCollection<FileItem> result = this.GetParentCollection(subItem.SubItems, item);
                if (result != null)
                {
                    return result;
                }
            }

            // Null means the item is in neither this level nor any level below it.
            return null;
        }
    }
}
