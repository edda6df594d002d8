/*
 * Runs the search form: Enter clears the list and starts a Daum or Flickr search by the checked
 * radio button, remembering that search object. When its PhotosLoaded arrives, the handler fills
 * the list with strings and a dictionary keyed by those same strings, and choosing an entry looks
 * the string up to show its photo.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace DaumNFlickr
{
    public partial class Page : UserControl
    {
        List<DCApi> _listDaum;
        Dictionary<string, DCApi> _dicImage;
        /// <summary>
        /// Holds the latest search started, a Daum or a Flickr instance, so replies from older
        /// searches can be told apart.
        /// </summary>
        object _search;

        public Page()
        {
            InitializeComponent();

            this.txtInput.KeyUp += txtInput_KeyUp;
        }

        private void txtInput_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                this.listImage.Items.Clear();

                if (radioDaum.IsChecked == true)
                {
                    Daum daum = new Daum();
                    _search = daum;
                    // Only the Daum term is URL-encoded; with neither button checked the list is
                    // just cleared.
                    daum.GetPhotosAsync(HttpUtility.UrlEncode(txtInput.Text));
                    daum.PhotosLoaded += daum_PhotosLoaded;
                }
                else if (radioFlickr.IsChecked == true)
                {
                    Flickr flickr = new Flickr();
                    _search = flickr;
                    flickr.GetPhotosAsync(txtInput.Text);
                    flickr.PhotosLoaded += flickr_PhotosLoaded;
                }
            }
        }

        void daum_PhotosLoaded(object sender, System.EventArgs e)
        {
            // A search that a later Enter replaced lists nothing.
            if (sender != _search) return;
            _listDaum = (sender as Daum).GetList();
            _dicImage = (sender as Daum).GetDic();

            foreach (DCApi item in _listDaum)
            {
                this.listImage.Items.Add(item.Title);
            }
        }

        void flickr_PhotosLoaded(object sender, System.EventArgs e)
        {
            if (sender != _search) return;
            // Flickr's photos have no title, so each is listed and looked up by its address.
            _dicImage = new Dictionary<string, DCApi>();

            foreach (DCApi item in (sender as Flickr).GetList())
            {
                _dicImage[item.UrlPath] = item;
                this.listImage.Items.Add(item.UrlPath);
            }
        }

        private void listImage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the list on Enter raises a change with nothing added, which this skips.
            if (e.AddedItems.Count == 0) return;

            // Daum entries are titles and Flickr entries addresses, matching the keys each handler
            // stored.
            this.imageResult.Source = _dicImage[e.AddedItems[0].ToString()].PhotoSource;
        }
    }
}
