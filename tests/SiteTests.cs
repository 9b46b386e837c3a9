/*
 * Starts the site once for all SiteTests through the start script and checks the served pages over
 * HTTP. The Site fixture launches the server on fixed web and FastCGI ports, polls SamplePage.aspx
 * until it answers, and on disposal runs the script with stop. Tests fetch pages with WebClient,
 * post the view state back for the postback case, and run the page's own JavaScript under node.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>Serves site/ through the README's start script, on ports of its own, for the tests.</summary>
public class Site : IDisposable
{
    public const string Url = "http://127.0.0.1:18080/";
    /// <summary>
    /// The script sits three directories above the test binaries.
    /// </summary>
    readonly string start = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../start"));
    readonly Process server;

    public Site()
    {
        server = Start("");
        // Connection failures are retried up to 61 times with a second between tries; any other
        // failure, or the last one, stops the server before rethrowing.
        for (int tries = 0; ; tries++)
        {
            try { new WebClient().DownloadString(Url + "SamplePage.aspx"); return; }
            catch (WebException) when (tries < 60) { Thread.Sleep(1000); }
            catch { Dispose(); throw; }
        }
    }

    Process Start(string argument)
    {
        var info = new ProcessStartInfo("bash", "\"" + start + "\" " + argument) { UseShellExecute = false };
        info.EnvironmentVariables["WEB_PORT"] = "18080";
        info.EnvironmentVariables["FASTCGI_PORT"] = "19000";
        return Process.Start(info);
    }

    public void Dispose()
    {
        // The stop run is waited for before the server process is given ten seconds to exit.
        Start("stop").WaitForExit();
        server.WaitForExit(10000);
    }
}

public class SiteTests : IClassFixture<Site>
{
    /// <summary>
    /// Gives the value attribute of the element with that id, or an empty string when none matches.
    /// </summary>
    static string ValueOf(string page, string field) =>
        Regex.Match(page, "id=\"" + field + "\" value=\"([^\"]*)\"").Groups[1].Value;

    static void AssertControlsRendered(string page)
    {
        Assert.Contains("<strong>North</strong></td><td><span style=\"width:45%;", page);
        Assert.Contains("<strong>South</strong></td><td><span style=\"width:90%;", page);
        Assert.Contains("<li>Tom &amp; Jerry</li><li>&lt;Spike&gt;</li>", page);
        Assert.Contains("<li>alpha</li><li>beta</li><li>gamma</li>", page);
        Assert.Matches(@"<h1>\s*Inner content\s*</h1>", page);
        Assert.Contains("<b>Name: </b>Rex<br><b>Age:  </b>3<br><b>Breed:</b>Mutt", page);
        Assert.Contains("Mon</td><td><span style=\"width:120;", page);
        Assert.Contains("Tue</td><td><span style=\"width:80;", page);
        Assert.Matches(@"</table><strong><center>\s*Visits per day\s*</center></strong>", page);
        // Nine clickable cells must share a single OnClickCell function, rendered once.
        Assert.Equal(9, Regex.Matches(page, Regex.Escape("onclick=\"OnClickCell(this)\"")).Count);
        Assert.Single(Regex.Matches(page, "function OnClickCell"));
        Assert.Contains("212 F = 100 C, 100 C = 212 F", page);
    }

    [Fact]
    public void SamplePageListsItsValuesAndIsTimed()
    {
        var client = new WebClient();
        string page = client.DownloadString(Site.Url + "SamplePage.aspx");
        Assert.Contains("<li>v1</li><li>v2</li><li>v3</li><li>v4</li>", page);
        // The ElapsedTime response header must hold hours, minutes, seconds and seven fractional
        // digits.
        Assert.Matches(@"^\d\d:\d\d:\d\d\.\d{7}$", client.ResponseHeaders["ElapsedTime"]);
    }

    [Fact]
    public void ExamplePageRendersEveryControl()
    {
        AssertControlsRendered(new WebClient().DownloadString(Site.Url + "Example.aspx"));
    }

    [Fact]
    public void ExamplePageKeepsItsControlsAcrossAPostback()
    {
        string page = new WebClient().DownloadString(Site.Url + "Example.aspx");
        // Posting back the hidden view state and event validation from the first response makes
        // this a postback, and the controls must render the same from them.
        var form = new NameValueCollection
        {
            { "__VIEWSTATE", ValueOf(page, "__VIEWSTATE") },
            { "__EVENTVALIDATION", ValueOf(page, "__EVENTVALIDATION") },
        };
        byte[] reply = new WebClient().UploadValues(Site.Url + "Example.aspx", form);
        AssertControlsRendered(Encoding.UTF8.GetString(reply));
    }

    [Fact]
    public void TicTacToeMarksAnUntouchedCellOnTheFirstClickAndClearsItOnTheNext()
    {
        string page = new WebClient().DownloadString(Site.Url + "Example.aspx");
        string script = Regex.Match(page, "<script language=javascript>(.*?)</script>", RegexOptions.Singleline).Groups[1].Value;
        string cell = Regex.Match(page, "<span onclick=\"OnClickCell\\(this\\)\" style=\"cursor:hand\">\\s*(.*?)</span>").Groups[1].Value;
        // node runs the page's own script on a cell whose innerText is what a browser reads from the rendered span.
        var node = new ProcessStartInfo("node") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
        // The span text is HTML-decoded before node sees it, as innerText would be.
        node.EnvironmentVariables["CELL"] = WebUtility.HtmlDecode(cell);
        using (Process process = Process.Start(node))
        {
            process.StandardInput.Write(script + "var cell = { innerText: process.env.CELL }, seen = [];" +
                "for (var i = 0; i < 3; i++) { OnClickCell(cell); seen.push(cell.innerText.trim() || 'empty'); }" +
                "console.log(seen.join());");
            // Closing stdin ends the program text, so node runs it.
            process.StandardInput.Close();
            // Three clicks: the first marks X, the second clears the cell, which trims to empty,
            // and the third marks O.
            Assert.Equal("X,empty,O", process.StandardOutput.ReadToEnd().Trim());
        }
    }
}
