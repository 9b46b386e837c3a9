/*
 * Runs the CreateApps and DeleteApps programs as child processes and checks the metabase XML they
 * leave behind. Each test points IIS_METABASE at a new temp file, which the child inherits.
 * Because that file does not exist yet, the programs start from the bare W3SVC/1/Root tree, and
 * CommitChanges saves the result to the file.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

/// <summary>The create and delete programs, each run on a metabase file of its own.</summary>
public class AppsTests
{
    static XmlDocument Metabase(string file)
    {
        var metabase = new XmlDocument();
        metabase.Load(file);
        return metabase;
    }

    /// <summary>
    /// The path is appended under Root, so an empty path selects Root itself; the result is null
    /// when no entry matches.
    /// </summary>
    static XmlElement App(XmlDocument metabase, string path) =>
        (XmlElement)metabase.SelectSingleNode("/metabase/entry[@name='W3SVC']/entry[@name='1']/entry[@name='Root']" + path);

    /// <summary>
    /// Values are stored as text, so bools read back as "True" or "False"; a missing property
    /// throws here.
    /// </summary>
    static string Property(XmlElement app, string name) => app.SelectSingleNode("property[@name='" + name + "']").InnerText;

    static string UseNewMetabase()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        Environment.SetEnvironmentVariable("IIS_METABASE", file);
        return file;
    }

    [Fact]
    public void CreateAppsCreatesEachApplicationOnce()
    {
        string file = UseNewMetabase();
        string output = Programs.Run("CreateApps.exe");
        Assert.Contains("Created application: EssentialAsp.Net-CS", output);
        Assert.Contains("Created application: Controls under EssentialAsp.Net-CS", output);

        XmlDocument metabase = Metabase(file);
        XmlElement parent = App(metabase, "/entry[@name='EssentialAsp.Net-CS']");
        XmlElement child = App(metabase, "/entry[@name='EssentialAsp.Net-CS']/entry[@name='Controls']");
        foreach (XmlElement app in new[] { parent, child })
        {
            Assert.Equal("True", Property(app, "AccessRead"));
            Assert.Equal("False", Property(app, "AccessExecute"));
            Assert.Equal("True", Property(app, "AccessScript"));
            Assert.Equal("foo", Property(app, "AppFriendlyName"));
            // "0" means AppCreate was invoked with true, since Invoke stores 0 for in-process and
            // 1 otherwise.
            Assert.Equal("0", Property(app, "AppIsolated"));
        }
        string dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        Assert.Equal(dir + "\\EssentialAsp.Net", Property(parent, "Path"));
        Assert.Equal(dir + "\\EssentialAsp.Net\\Controls", Property(child, "Path"));
        Assert.Equal("/LM/W3SVC/1/Root/EssentialAsp.Net-CS", Property(parent, "AppRoot"));
        Assert.Equal("/LM/W3SVC/1/Root/EssentialAsp.Net-CS/Controls", Property(child, "AppRoot"));
        Assert.Equal(@".src,\Microsoft.NET\Framework\v1.0.3705\aspnet_isapi.dll,1,GET, HEAD, POST", Property(parent, "ScriptMaps"));

        // A second run finds both applications already there and must leave the saved XML exactly
        // as the first run wrote it.
        Assert.DoesNotContain("Created application", Programs.Run("CreateApps.exe"));
        Assert.Equal(metabase.OuterXml, Metabase(file).OuterXml);
    }

    [Fact]
    public void DeleteAppsDeletesTheTopLevelApplicationWithItsChildren()
    {
        string file = UseNewMetabase();
        Programs.Run("CreateApps.exe");
        Assert.Contains("Deleted application: EssentialAsp.Net-CS", Programs.Run("DeleteApps.exe"));
        // Removing the top entry takes its Controls child with it, so Root is left with no entry
        // children.
        Assert.Empty(App(Metabase(file), "").SelectNodes("entry"));
        // With nothing left to delete, the output ends with the path-not-found message.
        Assert.EndsWith("Deleting applications listed in file vdirs.xml\nThe system cannot find the path specified.\n", Programs.Run("DeleteApps.exe"));
    }
}
