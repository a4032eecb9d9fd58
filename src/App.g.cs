// What Silverlight's build generates from App.xaml, written by hand: no Silverlight build runs here.
using System;
using System.Windows;

namespace RadTreeListViewDragAndDropSample
{
    public partial class App
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/RadTreeListViewDragAndDropSample;component/App.xaml", UriKind.Relative));
        }
    }
}
