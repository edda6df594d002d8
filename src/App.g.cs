using System;
using System.Windows;

namespace DaumNFlickr
{
    public partial class App
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/Program;component/App.xaml", UriKind.Relative));
        }
    }
}
