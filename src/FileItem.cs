/*
 * Builds a small in-memory tree: each FileItem holds a description, a folder flag, a last-modified
 * time and its own list of child items, and SampleTreeDataProvider returns two top-level folders
 * with three documents each. Child lists are ObservableCollections, so a bound control sees adds,
 * removes and inserts, while the scalar properties raise no change notification of their own.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace RadTreeListViewDragAndDropSample
{
    /// <summary>
    /// A simple file or folder item with a collection of sub items.
    /// </summary>
    public class FileItem
    {
        /// <summary>
        /// Created once in the constructor and exposed without a setter, so each item keeps the
        /// same child collection for its lifetime and callers change it in place.
        /// </summary>
        private ObservableCollection<FileItem> subItems;
        private string description;
        private bool isFolder;
        private DateTime lastModified;

        public FileItem(bool isFolder, string description)
        {
            this.subItems = new ObservableCollection<FileItem>();
            this.Description = description;
            this.IsFolder = isFolder;
            // Stamped with the local clock at construction, so the sample items all carry nearly
            // the same time.
            this.LastModified = DateTime.Now;
        }

        public string Description
        {
            get
            {
                return this.description;
            }

            set
            {
                this.description = value;
            }
        }

        public bool IsFolder
        {
            get
            {
                return this.isFolder;
            }

            set
            {
                this.isFolder = value;
            }
        }

        /// <summary>
        /// Never null, because the constructor always fills it before anything else runs.
        /// </summary>
        public ObservableCollection<FileItem> SubItems
        {
            get
            {
                return this.subItems;
            }
        }

        public DateTime LastModified
        {
            get
            {
                return this.lastModified;
            }

            set
            {
                this.lastModified = value;
            }
        }
    }

    /// <summary>
    /// This is a very basic data provider for the purpose of the sample.
    /// </summary>
    public static class SampleTreeDataProvider
    {
        /// <summary>
        /// Gets the sample in a simple form.
        /// </summary>
        public static ObservableCollection<FileItem> GetSampleData()
        {
            ObservableCollection<FileItem> items = new ObservableCollection<FileItem>();

            FileItem folder1 = new FileItem(true, "Folder1");
            FileItem folder2 = new FileItem(true, "Folder2");

            // Only the folders sit at the top level; documents are reachable only through their
            // folder's SubItems, so finding an item's collection needs a recursive search.
            items.Add(folder1);
            items.Add(folder2);

            // Documents are created with IsFolder false, but nothing in FileItem stops children
            // from being added to them.
            folder1.SubItems.Add(new FileItem(false, "Document1"));
            folder1.SubItems.Add(new FileItem(false, "Document2"));
            folder1.SubItems.Add(new FileItem(false, "Document3"));

            folder2.SubItems.Add(new FileItem(false, "Document4"));
            folder2.SubItems.Add(new FileItem(false, "Document5"));
            folder2.SubItems.Add(new FileItem(false, "Document6"));

            return items;
        }
    }
}
