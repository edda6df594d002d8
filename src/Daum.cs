/*
 * Queries the Daum image search for a term and turns the XML reply into photo records.
 * GetPhotosAsync starts the download; the completion handler parses it, fills a title-keyed
 * dictionary and a list, then raises PhotosLoaded, after which GetDic and GetList return the
 * results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace DaumNFlickr
{
    public class Daum
    {
        public event EventHandler PhotosLoaded;

        public void GetPhotosAsync(string question)
        {
            string reqURL = string.Format("http://apis.daum.net/search/image?apikey=YOUR_DAUM_API_KEY&q={0}&output=xml", question);

            Uri uri = new Uri(reqURL);
            WebClient webClient = new WebClient();
            webClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(webClient_DownloadStringCompleted);
            webClient.DownloadStringAsync(uri);
        }

        void webClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // On a failed download PhotosLoaded is never raised and GetList stays null.
            if (e.Error != null) return;

            XDocument xDoc = XDocument.Parse(e.Result);

            // The query is lazy, so the loop and ToList each build their own DCApi objects from
            // the same items.
            var listPhoto = xDoc.Element("channel")
                .Elements("item")
                .Select(v => new DCApi
                {
                    Title = v.Element("title").Value,
                    UrlPath = v.Element("thumbnail").Value
                });

            foreach (DCApi item in listPhoto)
            {
                // Items sharing a title overwrite one another here, the last one kept.
                _dicImage[item.Title] = item;
            }

            _listPhoto = listPhoto.ToList();
            OnPhotosLoaded();
        }

        private Dictionary<string, DCApi> _dicImage = new Dictionary<string, DCApi>();
        private List<DCApi> _listPhoto;

        private void OnPhotosLoaded()
        {
            if (PhotosLoaded != null)
            {
                PhotosLoaded(this, null);
            }
        }

        public Dictionary<string, DCApi> GetDic()
        {
            return _dicImage;
        }

        public List<DCApi> GetList()
        {
            return _listPhoto;
        }
    }
}
