using System;
using System.Windows;
using System.Windows.Controls;

namespace DaumNFlickr
{
    public partial class Page
    {
        internal Grid LayoutRoot;
        internal TextBox txtInput;
        internal RadioButton radioDaum;
        internal RadioButton radioFlickr;
        internal ListBox listImage;
        internal Image imageResult;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/Program;component/Page.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
            this.txtInput = (TextBox)this.FindName("txtInput");
            this.radioDaum = (RadioButton)this.FindName("radioDaum");
            this.radioFlickr = (RadioButton)this.FindName("radioFlickr");
            this.listImage = (ListBox)this.FindName("listImage");
            this.imageResult = (Image)this.FindName("imageResult");
        }
    }
}
