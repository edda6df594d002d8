/*
 * Fetches Flickr's most recent photos and turns the XML reply into photo records with built image
 * addresses. GetPhotosAsync starts the download, the handler parses the photos and raises
 * PhotosLoaded, and GetList then returns them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace DaumNFlickr
{
    public class Flickr
    {
        List<DCApi> _listPhoto;

        public event EventHandler PhotosLoaded;

        /// <summary>
        /// The argument is sent as the per_page count, not as a search term.
        /// </summary>
        public void GetPhotosAsync(string perPage)
        {
            string reqURL = string.Format("http://api.flickr.com/services/rest/?method=flickr.photos.getRecent&api_key=YOUR_FLICKR_API_KEY&per_page={0}", perPage);
            Uri uri = new Uri(reqURL);
            WebClient webClient = new WebClient();
            webClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(webClient_DownloadStringCompleted);
            webClient.DownloadStringAsync(uri);
        }

        void webClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // A failed download raises nothing, leaving GetList null.
            if (e.Error != null) return;

            XDocument xDoc = XDocument.Parse(e.Result);

            var listPhoto = xDoc.Element("rsp").Element("photos")
                .Elements("photo")
                .Select(v => new DCApi
                {
                    UrlPath = string.Format("http://farm{0}.static.flickr.com/{1}/{2}_{3}.jpg",
                        v.Attribute("farm").Value,
                        v.Attribute("server").Value,
                        v.Attribute("id").Value,
                        v.Attribute("secret").Value)
                });

            _listPhoto = listPhoto.ToList();
            OnPhotosLoaded();
        }

        private void OnPhotosLoaded()
        {
            if (PhotosLoaded != null)
            {
                PhotosLoaded(this, null);
            }
        }

        public List<DCApi> GetList()
        {
            return _listPhoto;
        }
    }
}
