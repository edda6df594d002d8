using System;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DaumNFlickr;
using Xunit;

public class Tests
{
    readonly StringWriter browser = new StringWriter();
    Plugin plugin;
    Page page;

    /// <summary>
    /// Runs once for the class: one server on 8081, used as proxy for every WebRequest, so requests
    /// to the services' hosts reach PhotoServer, where only the path and query choose the answer.
    /// </summary>
    static Tests()
    {
        PhotoServer.Program.Start(8081);
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:8081");
    }

    // Called in each test, not in the constructor: the Plugin becomes the thread's
    // SynchronizationContext, which xunit keeps only for the test method itself.
    void Start()
    {
        App app = new App();
        plugin = new Plugin(app);
        page = (Page)app.RootVisual;
        Console.SetError(browser);
    }

    ListBox Search(RadioButton source, string text, Key key = Key.Enter)
    {
        if (source != null)
            source.IsChecked = true;
        page.txtInput.Text = text;
        page.txtInput.Press(key);
        // Posted download callbacks run only here, on the test's thread, so the list stays empty
        // until this returns.
        plugin.DoEvents();
        return page.listImage;
    }

    string Shown()
    {
        return ((BitmapImage)page.imageResult.Source).UriSource.ToString();
    }

    [Fact]
    public void UnhandledErrorIsReportedToTheBrowser()
    {
        Start();
        plugin.Post(state => { throw new InvalidOperationException("a \"b\"\r\nc"); }, null);

        plugin.DoEvents();

        // The message's double quotes become single ones and its CRLF an escaped \n, keeping it
        // inside the script's string literal.
        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight 2 Application a 'b'\\nc", browser.ToString());
        Assert.EndsWith("\");" + Environment.NewLine, browser.ToString());
    }

    [Fact]
    public void DaumSearchListsTitlesHoldingTheWordsAndShowsThePicked()
    {
        Start();
        ListBox list = Search(page.radioDaum, "flower");
        // Matches come in photos.txt order, oldest first, compared without case.
        Assert.Equal(new object[] { "Red flower in the rain", "Field of Flowers" }, list.Items);

        list.SelectedItem = "Field of Flowers";
        Assert.Equal("http://farm3.static.flickr.com/103/5003_a7b8c9.jpg", Shown());

        Assert.Equal(new object[] { "Old stone bridge" }, Search(page.radioDaum, "stone bridge").Items);
    }

    [Fact]
    public void OnlyEnterWithASourceCheckedStartsASearch()
    {
        Start();
        Assert.Empty(Search(null, "2").Items);
        Assert.Empty(Search(page.radioDaum, "flower", Key.A).Items);
    }

    [Fact]
    public void BlankWordsListNothingAndReportNothing()
    {
        Start();
        Assert.Empty(Search(page.radioDaum, " ").Items);
        Assert.Equal("", browser.ToString());
    }

    [Fact]
    public void FlickrListsTheNewestPhotosAndShowsThePicked()
    {
        Start();
        ListBox list = Search(page.radioFlickr, "2");
        // A count of 2 gives the last two photos, newest first, each listed as its built picture
        // address.
        Assert.Equal(new object[] { "http://farm5.static.flickr.com/105/5005_a4b5c6.jpg", "http://farm4.static.flickr.com/104/5004_d1e2f3.jpg" }, list.Items);

        list.SelectedItem = list.Items[1];
        Assert.Equal(list.Items[1], Shown());
    }

    [Fact]
    public void FlickrWithNoNumberListsNothing()
    {
        Start();
        Assert.Empty(Search(page.radioFlickr, "two").Items);
    }
}
