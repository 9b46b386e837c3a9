// Example standing in for the design surface, doing its part and no more: it creates a
// GraphControl, sets HorizontalLabel from its argument, gets the control's designer the way the
// designer host does, through TypeDescriptor, and prints the design-time preview.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.Design;
using RENRITIA.AspDotNet.CS;

class DesignSurface
{
    static void Main(string[] args)
    {
        var control = new GraphControl { HorizontalLabel = args.Length > 0 ? args[0] : "" };
        var designer = (ControlDesigner)TypeDescriptor.CreateDesigner(control, typeof(IDesigner));
        designer.Initialize(control);
        Console.WriteLine(designer.GetDesignTimeHtml());
    }
}
