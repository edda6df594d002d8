// Stand-in for the Silverlight 2 runtime and its browser plug-in, which can't be had here: only the
// members that src/ calls, enough for the application's own code to run under .NET.
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;

namespace System.Windows
{
    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }
        public bool Handled { get; set; }
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public object FindName(string name)
        {
            return Names.GetValueOrDefault(name);
        }
    }

    public class Application
    {
        static readonly XName XamlName = XName.Get("Name", "http://schemas.microsoft.com/winfx/2006/xaml");

        public event EventHandler<StartupEventArgs> Startup;
        // Nothing here unloads the plug-in, so Exit is never raised.
#pragma warning disable CS0067
        public event EventHandler Exit;
#pragma warning restore CS0067
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        /// <summary>
        /// Builds the component from the XAML that the address names, embedded in the component's
        /// assembly: elements become the System.Windows.Controls types of their names, x:Name is
        /// recorded for FindName and event attributes are joined to the component's methods.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            using (Stream stream = component.GetType().Assembly.GetManifestResourceStream(parts[0] + "." + parts[1].Replace('/', '.')))
            {
                Load(XElement.Load(stream), component, component);
            }
        }

        static void Load(XElement xaml, object element, object component)
        {
            foreach (XAttribute attribute in xaml.Attributes())
            {
                EventInfo joined = element.GetType().GetEvent(attribute.Name.LocalName);
                if (attribute.Name == XamlName)
                    ((FrameworkElement)component).Names[attribute.Value] = element;
                else if (joined != null)
                    joined.AddEventHandler(element, Delegate.CreateDelegate(joined.EventHandlerType, component, attribute.Value));
            }
            foreach (XElement child in xaml.Elements())
            {
                // Property elements such as Grid.RowDefinitions are passed over.
                if (child.Name.LocalName.Contains('.'))
                    continue;
                UIElement created = (UIElement)Activator.CreateInstance(typeof(UIElement).Assembly.GetType("System.Windows.Controls." + child.Name.LocalName));
                if (element is Panel)
                    ((Panel)element).Children.Add(created);
                else
                    ((UserControl)element).Content = created;
                Load(child, created, component);
            }
        }

        internal void OnStartup()
        {
            if (Startup != null)
                Startup(this, new StartupEventArgs());
        }

        internal bool OnUnhandledException(Exception exception)
        {
            ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
            if (UnhandledException != null)
                UnhandledException(this, args);
            return args.Handled;
        }
    }

    /// <summary>
    /// The plug-in's part: the calling thread's SynchronizationContext, which runs posted work as
    /// Silverlight's UI thread does, and hands what it throws to the application.
    /// </summary>
    public class Plugin : SynchronizationContext
    {
        readonly Application _application;
        readonly BlockingCollection<Action> _posted = new BlockingCollection<Action>();
        int _running;

        public Plugin(Application application)
        {
            _application = application;
            SetSynchronizationContext(this);
            application.OnStartup();
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _posted.Add(() => d(state));
        }

        public override void OperationStarted()
        {
            Interlocked.Increment(ref _running);
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref _running);
            // Wakes DoEvents, which may be waiting for this download.
            _posted.Add(() => { });
        }

        /// <summary>
        /// Runs what was posted, on the caller's thread, until every download started has finished.
        /// </summary>
        public void DoEvents()
        {
            while (_posted.Count > 0 || Volatile.Read(ref _running) > 0)
            {
                try
                {
                    _posted.Take()();
                }
                catch (Exception e)
                {
                    if (!_application.OnUnhandledException(e))
                        throw;
                }
            }
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public readonly List<UIElement> Children = new List<UIElement>();
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";
        public event EventHandler<KeyEventArgs> KeyUp;

        /// <summary>
        /// The host's key press: raises KeyUp for that key.
        /// </summary>
        public void Press(Key key)
        {
            if (KeyUp != null)
                KeyUp(this, new KeyEventArgs { Key = key });
        }
    }

    public class RadioButton : FrameworkElement
    {
        public bool? IsChecked { get; set; }
    }

    public class ListBox : FrameworkElement
    {
        public readonly List<object> Items = new List<object>();
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public object SelectedItem
        {
            get;
            set
            {
                field = value;
                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionChangedEventArgs { AddedItems = new List<object> { value } });
            }
        }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public IList AddedItems { get; internal set; }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }
}

namespace System.Windows.Input
{
    public enum Key
    {
        A,
        Enter
    }

    public class KeyEventArgs : EventArgs
    {
        public Key Key { get; internal set; }
    }
}

namespace System.Windows.Media
{
    public class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    /// <summary>
    /// Keeps the address it is given; the stand-in draws nothing.
    /// </summary>
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; private set; }
    }
}

namespace System.Windows.Browser
{
    public static class HttpUtility
    {
        public static string UrlEncode(string s)
        {
            return System.Web.HttpUtility.UrlEncode(s);
        }
    }

    public static class HtmlPage
    {
        public static readonly HtmlWindow Window = new HtmlWindow();
    }

    public class HtmlWindow
    {
        /// <summary>
        /// A browser would run the script; the stand-in writes it to standard error.
        /// </summary>
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}

namespace System.Windows.Documents
{
}

namespace System.Windows.Ink
{
}

namespace System.Windows.Media.Animation
{
}
