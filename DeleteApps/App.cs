/*
 * Console entry point that announces deletion, then hands vdirs.xml, its directory and false to
 * VdirUtil.CreateOrDeleteApps.
 */
using System;
using RENRITIA.Util;

class App {
    static void Main(string[] args) {
        Console.WriteLine("Deleting applications listed in file vdirs.xml");
        VdirUtil.CreateOrDeleteApps(VdirUtil.GetAssemblyLocationDir(), "vdirs.xml", false);
    }
}
