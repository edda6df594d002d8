using System;
using System.IO;
using System.Windows;
using DaumNFlickr;
using Xunit;

public class Tests
{
    [Fact]
    public void UnhandledErrorIsReportedToTheBrowser()
    {
        Plugin plugin = new Plugin(new App());
        StringWriter browser = new StringWriter();
        Console.SetError(browser);
        plugin.Post(state => { throw new InvalidOperationException("a \"b\"\r\nc"); }, null);

        plugin.DoEvents();

        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight 2 Application a 'b'\\nc", browser.ToString());
        Assert.EndsWith("\");" + Environment.NewLine, browser.ToString());
    }
}
