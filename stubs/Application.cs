// Stand-in for the Silverlight plug-in's application classes and page: no Silverlight runs here.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    /// <summary>
    /// The application that the plug-in starts.
    /// </summary>
    public class Application
    {
        internal readonly List<object> Elements = new List<object>();
        internal readonly List<Action> Bindings = new List<Action>();

        public Application()
        {
            Current = this;
        }

        public event EventHandler<StartupEventArgs> Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            // The uri is /ASSEMBLY;component/RESOURCE.
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            using (Stream stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
            {
                XamlLoader.Fill(component, component, XElement.Load(stream));
            }
        }

        internal void RaiseStartup()
        {
            this.Startup?.Invoke(this, new StartupEventArgs());
        }

        // Runs the action, then the work queued on the dispatcher. An exception goes to
        // UnhandledException and is thrown on unless a handler sets Handled.
        internal void Run(Action action)
        {
            Queue<Action> queue = Deployment.Current.Dispatcher.Queue;
            for (Action next = action; next != null; next = queue.Count > 0 ? queue.Dequeue() : null)
            {
                try
                {
                    next();
                }
                catch (Exception exception)
                {
                    ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
                    this.UnhandledException?.Invoke(this, args);
                    if (!args.Handled)
                    {
                        throw;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Data of the Startup event.
    /// </summary>
    public class StartupEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Data of the UnhandledException event.
    /// </summary>
    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }

        public bool Handled { get; set; }
    }

    /// <summary>
    /// The running application's deployment.
    /// </summary>
    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    /// <summary>
    /// Queues work for the plug-in to run after the current call.
    /// </summary>
    public class Dispatcher
    {
        internal readonly Queue<Action> Queue = new Queue<Action>();

        public void BeginInvoke(Action action)
        {
            this.Queue.Enqueue(action);
        }
    }
}

namespace System.Windows.Browser
{
    /// <summary>
    /// The hosting page. There is no browser here: standard error stands in for its script console.
    /// </summary>
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    /// <summary>
    /// The page's window.
    /// </summary>
    public class HtmlWindow
    {
        public void Eval(string code)
        {
            Console.Error.WriteLine(code);
        }
    }
}
