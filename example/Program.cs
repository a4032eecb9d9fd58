/*
 * Runs the sample as a console program: it starts App, prints the tree's rows, then reads standard
 * input to its end, turns each line into a drag of one visible row onto another, and prints the
 * rows again after each drag.
 */
using System;
using System.Linq;
using System.Windows;
using RadTreeListViewDragAndDropSample;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Example
{
    /// <summary>
    /// Starts the application and drags a row for each line of input, SOURCE POSITION TARGET.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            App app = new App();
            Plugin.Start(app);
            Console.Write(Plugin.Show(app));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // Each step runs only if the one before it succeeded, so a wrong word count, an
                // unknown row or an unknown position all leave position null and print the usage
                // line.
                TreeListViewRow source = words.Length == 3 ? Plugin.Row(app, words[0]) : null;
                TreeListViewRow target = source != null ? Plugin.Row(app, words[2]) : null;
                // Matching the names instead of parsing words[1] directly refuses numbers: "after"
                // gives After, but "1" is rejected.
                string position = target != null ? Enum.GetNames<TreeListViewDropPosition>().FirstOrDefault(name => name.Equals(words[1], StringComparison.OrdinalIgnoreCase)) : null;
                if (position == null)
                {
                    Console.WriteLine("Type SOURCE POSITION TARGET: two visible rows and Before, After or Inside.");
                    continue;
                }

                Plugin.Drag(app, source, Enum.Parse<TreeListViewDropPosition>(position), target);
                Console.Write(Plugin.Show(app));
            }
        }
    }
}
