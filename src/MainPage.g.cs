// What Silverlight's build generates from MainPage.xaml, written by hand: no Silverlight build runs here.
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace RadTreeListViewDragAndDropSample
{
    public partial class MainPage
    {
        internal Grid LayoutRoot;
        internal RadTreeListView treeView;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/RadTreeListViewDragAndDropSample;component/MainPage.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
            this.treeView = (RadTreeListView)this.FindName("treeView");
        }
    }
}
