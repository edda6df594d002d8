/*
 * Holds one photo's title and address and turns the address into a bitmap; both search classes
 * fill it and the page shows it.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DaumNFlickr
{
    public class DCApi
    {
        string _urlPath;
        public string UrlPath
        {
            get { return _urlPath; }
            set { _urlPath = value; }
        }

        string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public ImageSource PhotoSource
        {
            get
            {
                // An unset or empty address gives no image rather than a failing Uri.
                if (string.IsNullOrEmpty(_urlPath))
                    return null;
                return new BitmapImage(new Uri(_urlPath, UriKind.RelativeOrAbsolute));
            }
        }
    }
}
