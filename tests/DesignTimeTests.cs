/*
 * Checks the design-time pieces: the designer that TypeDescriptor finds for GraphControl, and the
 * converter and editor registered on Dog.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Text.RegularExpressions;
using System.Web.UI.Design;
using MyControls;
using RENRITIA.AspDotNet.CS;
using Xunit;

public class DesignTimeTests
{
    [Fact]
    public void GraphControlsDesignerPreviewsSixBarsAndTheLabel()
    {
        var control = new GraphControl { HorizontalLabel = "Visits" };
        var designer = (ControlDesigner)TypeDescriptor.CreateDesigner(control, typeof(IDesigner));
        designer.Initialize(control);
        string html = designer.GetDesignTimeHtml();
        // The preview must hold six table rows and end with the horizontal label under the table.
        Assert.Equal(6, Regex.Matches(html, "<tr>").Count);
        Assert.EndsWith("</table><strong><center>Visits</center></strong>", html);
    }

    [Fact]
    public void DogConverterRoundTripsADog()
    {
        TypeConverter converter = TypeDescriptor.GetConverter(typeof(Dog));
        var dog = (Dog)converter.ConvertFromInvariantString("Rex,Mutt,3");
        Assert.Equal("Rex,Mutt,3", converter.ConvertToInvariantString(dog));
        // The InstanceDescriptor that the converter gives must rebuild an equal dog when invoked.
        var built = (Dog)((InstanceDescriptor)converter.ConvertTo(dog, typeof(InstanceDescriptor))).Invoke();
        Assert.Equal(("Rex", eBreed.Mutt, 3), (built.Name, built.Breed, built.Age));
    }

    [Fact]
    public void DogEditorDrawsTheDiagonalForEachBreed()
    {
        var editor = (UITypeEditor)TypeDescriptor.GetEditor(typeof(Dog), typeof(UITypeEditor));
        foreach (eBreed breed in Enum.GetValues(typeof(eBreed)))
            using (var bitmap = new Bitmap(20, 20))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // The rectangle spans pixels 0 to 19 of the 20 by 20 bitmap, whose pixels all
                // start as transparent zero.
                editor.PaintValue(new PaintValueEventArgs(null, new Dog("Rex", breed, 3), graphics, new Rectangle(0, 0, 19, 19)));
                // The centre lies on the diagonal and must be blue for every breed, while the
                // bottom-left corner, which is off the diagonal, stays untouched.
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(10, 10).ToArgb());
                Assert.Equal(0, bitmap.GetPixel(0, 19).ToArgb());
            }
    }
}
