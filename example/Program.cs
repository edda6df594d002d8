using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DaumNFlickr;

namespace Example
{
    /// <summary>
    /// The browser's and the user's part: starts the application, searches with the source and
    /// words given, and prints each line listed with the address of the picture it shows.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            App app = new App();
            Plugin plugin = new Plugin(app);
            Page page = (Page)app.RootVisual;
            ((RadioButton)page.FindName("radio" + args[0])).IsChecked = true;
            TextBox input = (TextBox)page.FindName("txtInput");
            input.Text = args[1];
            input.Press(Key.Enter);
            plugin.DoEvents();

            ListBox list = (ListBox)page.FindName("listImage");
            foreach (object line in list.Items)
            {
                list.SelectedItem = line;
                Console.WriteLine(line + "  " + ((BitmapImage)((Image)page.FindName("imageResult")).Source).UriSource);
            }
        }
    }
}
