// Stand-in for the two photo web services that Daum.cs and Flickr.cs ask, which can't be reached
// here: an HTTP proxy that answers their image search and recent-photos requests from photos.txt.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Linq;

namespace PhotoServer
{
    public static class Program
    {
        // One photo a line, oldest first: farm, server, id, secret and title.
        static readonly string[][] Photos = new StreamReader(typeof(Program).Assembly.GetManifestResourceStream("PhotoServer.photos.txt"))
            .ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries)
            .Select(line => line.Trim().Split(' ', 5)).ToArray();

        public static void Start(int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://+:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                    Answer(listener.GetContext());
            }) { IsBackground = true }.Start();
        }

        static void Main(string[] args)
        {
            Start(args.Length > 0 ? int.Parse(args[0]) : 8080);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Flickr's real flickr.photos.getRecent needs an api_key and gives more attributes per
        /// photo, such as owner and title; this stub ignores any key and returns only farm, server,
        /// id and secret.
        /// </summary>
        static void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            string words = context.Request.QueryString["q"] ?? "";
            int count;
            XElement answer = null;
            context.Response.StatusCode = 400;
            if (path == "/search/image" && words.Trim() != "")
                answer = new XElement("channel", Photos
                    .Where(photo => photo[4].Contains(words, StringComparison.OrdinalIgnoreCase))
                    .Select(photo => new XElement("item", new XElement("title", photo[4]), new XElement("thumbnail",
                        string.Format("http://farm{0}.static.flickr.com/{1}/{2}_{3}.jpg", photo)))));
            else if (path == "/services/rest/" && context.Request.QueryString["method"] == "flickr.photos.getRecent"
                && int.TryParse(context.Request.QueryString["per_page"], out count) && count > 0)
                answer = new XElement("rsp", new XAttribute("stat", "ok"), new XElement("photos", Photos.Reverse().Take(count)
                    .Select(photo => new XElement("photo", new XAttribute("farm", photo[0]), new XAttribute("server", photo[1]),
                        new XAttribute("id", photo[2]), new XAttribute("secret", photo[3])))));
            if (answer != null)
            {
                context.Response.StatusCode = 200;
                context.Response.ContentType = "text/xml; charset=utf-8";
                using (StreamWriter writer = new StreamWriter(context.Response.OutputStream))
                    writer.Write(answer);
            }
            context.Response.Close();
        }
    }
}
