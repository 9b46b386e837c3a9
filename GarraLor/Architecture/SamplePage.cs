/*
 * Fills a list with four fixed strings when the page is constructed, then writes each one as an
 * HTML list item to the response.
 */
using System.Collections;
using System.Web;

namespace GarraLor.Architecture
{
   public partial class SamplePage : System.Web.UI.Page
   {
      private ArrayList _values;
      public SamplePage()
      {
         _values = new ArrayList();
         _values.Add("v1");
         _values.Add("v2");
         _values.Add("v3");
         _values.Add("v4");
      }
      protected void WriteArray()
      {
         // Items come out in insertion order, v1 through v4.
         for (int i = 0; i < _values.Count; i++)
            Response.Output.Write("<li>{0}</li>", _values[i]);
      }
   }
}
