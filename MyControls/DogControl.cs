/*
 * Renders a Dog as an HTML paragraph of name, age and breed, and adds design-time helpers for it:
 * a converter between a Dog and a "Name,Breed,Age" string or an InstanceDescriptor for the
 * Dog(string, eBreed, int) constructor, and an editor that maps each breed to a bitmap.
 * ConvertFrom reads fields in the same order that ConvertTo writes them.
 */
using System;
using System.Web.UI;
using System.Globalization;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI.WebControls;
using MyControls;

namespace MyControls
{
    [ToolboxData("<{0}:DogControl runat='server' />")]
    public class DogControl : Control
    {

        /// <summary>
        /// Render reads this field directly, so a Dog must be assigned before the control renders.
        /// </summary>
        private Dog m_dog;

        [Browsable(true)]
        public Dog dog
        {
            get { return m_dog; }
            set { m_dog = value; }
        }

        /// <summary>
        /// The padding style is added first because AddStyleAttribute applies to the next tag
        /// opened by RenderBeginTag; br tags separate the three labelled fields.
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            output.AddStyleAttribute("padding", "15,15,15,15");
            output.RenderBeginTag(HtmlTextWriterTag.P);
            output.Write("<b>Name: </b>{0}", m_dog.Name);
            output.WriteFullBeginTag("br");
            output.Write("<b>Age:  </b>{0}", m_dog.Age);
            output.WriteFullBeginTag("br");
            output.Write("<b>Breed:</b>{0}", m_dog.Breed);
            output.RenderEndTag();
        }
    }

    /// <summary>
    /// ConvertFrom matches breeds by these names through Enum.Parse, so renaming a member changes
    /// which strings parse.
    /// </summary>
    public enum eBreed
    {
        Dalmation,
        Labrador,
        GoldenRetriever,
        Mutt,
        BlackLabradorRetriever
    }

    public class DogConverter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)) return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            if (destType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) ||
                destType == typeof(string))
                return true;

            return base.CanConvertTo(context, destType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // There is no escaping, so "Rex,Mutt,3" gives Name "Rex", Breed Mutt and Age 3,
                // and a comma inside the name moves the later fields.
                string[] v = ((string)value).Split(',');
                return new Dog(v[0], (eBreed)Enum.Parse(typeof(eBreed), v[1]), Int32.Parse(v[2]));
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            Dog dog = (Dog)value;

            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                // These types must stay in the same Name, Breed, Age order as ctorValues so that
                // GetConstructor finds the matching constructor.
                System.Type[] ctorParams = new System.Type[]
			{
				typeof(string),
				typeof(eBreed),
				typeof(int)
			};
                object[] ctorValues = new object[] { dog.Name, dog.Breed, dog.Age };

                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(Dog).GetConstructor(ctorParams), ctorValues);
            }

            // Breed is written by its enum name, giving text that ConvertFrom can parse back.
            if (destinationType == typeof(string))
                return string.Format("{0},{1},{2}", dog.Name, dog.Breed, dog.Age);

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public class DogEditor : UITypeEditor
    {
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            // Returning false tells the property grid not to call PaintValue.
            return false;
        }

        public override void PaintValue(PaintValueEventArgs pe)
        {
            string strImgLocation;

            Dog dog = (Dog)pe.Value;

            // The final else handles any value outside the five named breeds.
            if (dog.Breed == eBreed.BlackLabradorRetriever)
                strImgLocation = "Black.bmp";
            else if (dog.Breed == eBreed.Dalmation)
                strImgLocation = "Dal.bmp";
            else if (dog.Breed == eBreed.GoldenRetriever)
                strImgLocation = "Tan.bmp";
            else if (dog.Breed == eBreed.Labrador)
                strImgLocation = "Brown.bmp";
            else if (dog.Breed == eBreed.Mutt)
                strImgLocation = "Spotted.bmp";
            else
                strImgLocation = "Black.bmp";

            // The Bitmap(Type, string) constructor loads an embedded resource named under
            // DogEditor's namespace.
            Bitmap img = new Bitmap(typeof(DogEditor), strImgLocation);

            // Draws a blue diagonal line from the top-left corner of the bounds to the
            // bottom-right corner.
            pe.Graphics.DrawLine(new Pen(Color.Blue), pe.Bounds.X, pe.Bounds.Y,
                                         pe.Bounds.X + pe.Bounds.Width,
                                         pe.Bounds.Y + pe.Bounds.Height);
            img.Dispose();
        }
    }
}
