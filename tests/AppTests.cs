/*
 * Checks App through Plugin as the example does: xUnit builds a fresh instance, and so a fresh
 * App, for each test, and the constructor starts it. Outline reduces the shown rows to their first
 * cells with two spaces of indent per level, so one string shows both order and nesting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using RadTreeListViewDragAndDropSample;
using Telerik.Windows.Controls;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts App as the example does and checks the rows that the tree shows.
    /// </summary>
    public class AppTests
    {
        private const string Sample = "Folder1,  Document1,  Document2,  Document3,Folder2,  Document4,  Document5,  Document6";
        private readonly App app = new App();

        public AppTests()
        {
            Plugin.Start(this.app);
        }

        [Fact]
        public void StartShowsEveryItemExpanded()
        {
            Assert.StartsWith("Description | Is Folder | Last Modified\n", Plugin.Show(this.app));
            Assert.Equal(Sample, this.Outline());
        }

        [Fact]
        public void DropsMoveItemsBeforeAfterAndInside()
        {
            this.Drag("Document1", TreeListViewDropPosition.After, "Document3");
            this.Drag("Document6", TreeListViewDropPosition.Before, "Document4");
            this.Drag("Folder2", TreeListViewDropPosition.Inside, "Document1");
            // Document1 ends last in Folder1 and Document6 first in Folder2; Folder2 then moves
            // under Document1, with its documents one level deeper still.
            Assert.Equal("Folder1,  Document2,  Document3,  Document1,    Folder2,      Document6,      Document4,      Document5", this.Outline());
        }

        [Fact]
        public void DropsOntoItselfOrADescendantChangeNothing()
        {
            this.Drag("Document5", TreeListViewDropPosition.Inside, "Document5");
            this.Drag("Folder2", TreeListViewDropPosition.Inside, "Document4");
            Assert.Equal(Sample, this.Outline());
        }

        [Fact]
        public void UnhandledErrorIsReportedToThePageAndTheAppGoesOn()
        {
            RadTreeListView tree = (RadTreeListView)((FrameworkElement)this.app.RootVisual).FindName("treeView");
            // The copy holds the same item objects, so the tree, which records expansion per item,
            // lists the same expanded rows; the drag below is then expected to fail with an
            // InvalidCastException.
            tree.ItemsSource = new List<FileItem>((IEnumerable<FileItem>)tree.ItemsSource);
            Exception escaped = null;
            this.app.UnhandledException += (sender, e) => escaped = e.ExceptionObject;
            TextWriter error = Console.Error;
            // HtmlPage.Window.Eval writes to standard error, so that stream is swapped for a
            // StringWriter during the drag and put back afterwards.
            StringWriter page = new StringWriter();
            Console.SetError(page);
            this.Drag("Document1", TreeListViewDropPosition.After, "Document4");
            Console.SetError(error);
            Assert.IsType<InvalidCastException>(escaped);
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application " + escaped.Message, page.ToString());
            Assert.Equal(Sample, this.Outline());
        }

        private void Drag(string source, TreeListViewDropPosition position, string target)
        {
            Plugin.Drag(this.app, Plugin.Row(this.app, source), position, Plugin.Row(this.app, target));
        }

        private string Outline()
        {
            // Skip drops Show's header line and SkipLast drops the empty piece after the final
            // newline; each row keeps only its first cell.
            return string.Join(",", Plugin.Show(this.app).Split('\n').Skip(1).SkipLast(1).Select(line => line.Split(" | ")[0]));
        }
    }
}
