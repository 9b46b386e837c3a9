/*
 * Creates and removes IIS web applications under the local default site (W3SVC/1) through ADSI
 * DirectoryEntry objects, driven by an XML list of vdir entries. CreateOrDeleteApps walks that
 * list and calls CreateApplication or DeleteApplication for each entry, while the other helpers
 * give the executing assembly's folder, an aspnet_isapi.dll path, and a single script map for an
 * existing application. Most metabase failures are written to the console instead of being thrown.
 */
using System;
using System.Xml;
using System.DirectoryServices;
using System.IO;

namespace RENRITIA.Util
{
    public class VdirUtil
    {

        public static string GetAssemblyLocationDir()
        {
            string asmLoc = System.Reflection.Assembly.GetExecutingAssembly().
                Location;
            // Drops the file name after the last directory separator, so a location like
            // C:\app\tool.exe gives C:\app, and /app/tool.exe under Mono gives /app.
            int pos = asmLoc.LastIndexOf (Path.DirectorySeparatorChar);
            asmLoc = asmLoc.Substring (0, pos);
            return asmLoc;
        }

        public static string GetAspnetIsapiPath()
        {
            string sysDir = System.Environment.SystemDirectory;
            // Removes the last folder of the system directory, so C:\Windows\System32 becomes
            // C:\Windows before the framework path is appended; the empty one under Mono stays empty.
            int pos = Math.Max (sysDir.LastIndexOf ("\\"), 0);
            sysDir = sysDir.Substring (0, pos);
            // The framework folder and DLL name appended here are fixed, so the result does not
            // depend on which runtime is installed.
            sysDir += "\\Microsoft.NET\\Framework\\v1.0.3705\\aspnet_isapi.dll";
            return sysDir;
        }

        public static void CreateOrDeleteApps(string curPath,
            string inputFile, bool create)
        {
            // The input file is resolved by joining with a backslash, so inputFile is taken
            // relative to curPath.
            string fileName = curPath + "\\" + inputFile;
            XmlTextReader reader = new XmlTextReader (fileName);
            // With no resolver, DTDs and external entities referenced by the file are not fetched.
            reader.XmlResolver = null;

            reader.Read();
            reader.ReadStartElement("vdirs");
            // The loop runs while the node reached by each Read is a vdir element; the first other
            // node, normally the closing vdirs tag, ends it.
            while (reader.Read() && reader.LocalName == "vdir")
            {
                reader.ReadStartElement ("vdir");

                // Children must come in the order name, parent, path; any other order makes
                // ReadStartElement throw an XmlException.
                reader.ReadStartElement ("name");
                string appName = reader.ReadString();
                reader.ReadEndElement();

                reader.ReadStartElement ("parent");
                string parentName = reader.ReadString();
                reader.ReadEndElement();

                reader.ReadStartElement ("path");
                string appPath = reader.ReadString();
                reader.ReadEndElement();

                // In delete mode only entries with an empty parent are removed; nested entries are
                // skipped.
                if (create)
                    CreateApplication (appName, parentName, curPath + "\\" +
                        appPath);
                else 
                    if (parentName == "")
                        DeleteApplication (appName);

                reader.ReadEndElement();

            }
            reader.ReadEndElement();
            reader.Close();
            return;
        }
        public static void DeleteApplication (string appName)
        {
            try
            {
                DirectoryEntry root = new DirectoryEntry ("IIS://localhost/W3SVC/1/Root");

                // Find throws if no virtual directory of that name exists, and the catch reports
                // it.
                DirectoryEntry app = root.Children.Find (appName, "IIsWebVirtualDir");

                root.Children.Remove(app);
                root.CommitChanges();
                Console.WriteLine ("Deleted application: {0}", appName);
            }
            catch (Exception e)
            {
                Console.WriteLine (e.Message);
            }
        }
        public static void CreateScriptMapEntry (string appName, string extension,
            string isapi, bool checkIfFileExists)
        {
            try
            {
                DirectoryEntry root = new DirectoryEntry ("IIS://localhost/W3SVC/1/Root");

                DirectoryEntry app = root.Children.Find (appName, "IIsWebVirtualDir");

                // For extension ".aspx" and checkIfFileExists true this gives
                // ".aspx,<isapi>,5,GET, HEAD, POST"; false puts 1 in the flags field.
                string scriptMapEntry = string.Format ("{0},{1},{2},GET, HEAD, POST",
                    extension, isapi, checkIfFileExists ? 5 : 1);

                // Only the first ScriptMaps value is overwritten; any other mappings stay as they
                // are.
                app.Properties["ScriptMaps"][0] = scriptMapEntry;
                app.CommitChanges();
                root.CommitChanges();
            }
            catch (Exception e)
            {
                Console.WriteLine (e.Message);
            }
        }
        public static void CreateApplication (string appName, string parentName,
            string appPath)
        {
            DirectoryEntry root = new DirectoryEntry ("IIS://localhost/W3SVC/1");

            // These lookups are outside any try, so a missing Root or parent throws to the caller.
            DirectoryEntry parent = root.Children.Find ("Root", "IIsWebVirtualDir");


            if (parentName != "")
                parent = parent.Children.Find (parentName, "IIsWebVirtualDir");

            DirectoryEntry app;

            try
            {
                // If Add or AppCreate fails, for example because the application already exists,
                // the empty catch lets the next block still configure it.
                app = parent.Children.Add (appName, "IIsWebVirtualDir");
                app.Invoke ("AppCreate", new object[] {true});
                app.CommitChanges();
                parent.CommitChanges();
                root.CommitChanges();
                Console.WriteLine ("Created application: {0} {1}", appName, parentName != "" ? "under " + parentName : "");
            }
            catch (Exception)
            {}

            try
            {
                // Looking the application up again covers both a newly added entry and one that
                // was already there.
                app = parent.Children.Find (appName, "IIsWebVirtualDir"); 
                app.Properties["AccessRead"][0]=true;
                app.Properties["AccessExecute"][0]=false;
                app.Properties["AccessScript"][0]=true;
                // Every application created here gets the same friendly name.
                app.Properties["AppFriendlyName"][0]="foo";

                app.Properties["Path"][0]=appPath;
                app.CommitChanges();

                app.CommitChanges();
                parent.CommitChanges();
                root.CommitChanges();
            }
            catch (Exception e)
            {
                Console.WriteLine (e.Message);
            }
        }

    }
}
