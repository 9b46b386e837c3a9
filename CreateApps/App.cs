using System;
using System.Security.Principal;
using RENRITIA.Util;

class App
{
    static void Main(string[] args)
    {
        Console.WriteLine("Creating applications listed in file vdirs.xml");
        // Runs first, so the applications named in vdirs.xml are handled before the script map
        // entry below is added.
        VdirUtil.CreateOrDeleteApps(VdirUtil.GetAssemblyLocationDir(),
                                    "vdirs.xml", true);

        // Associates the ".src" extension under "EssentialAsp.Net-CS" with the path returned by
        // GetAspnetIsapiPath.
        VdirUtil.CreateScriptMapEntry("EssentialAsp.Net-CS",
                                      ".src", VdirUtil.GetAspnetIsapiPath(), false);
    }
}
