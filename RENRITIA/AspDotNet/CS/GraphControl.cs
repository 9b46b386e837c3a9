/*
 * Renders a horizontal bar chart as an HTML table. AddValue stores name/value pairs in view state,
 * and Render writes one row per pair followed by a bold, centered label. Browsers whose tag writer
 * is the HTML 3.2 writer get asterisk bars, and all others get a blue span sized by the value.
 */
using System;
using System.Collections;
using System.Web.UI;

namespace RENRITIA.AspDotNet.CS {
  [System.ComponentModel.Designer(typeof(Design.GraphDesigner))]
  public class GraphControl : Control {

    ArrayList Values {
      get { 
        ArrayList valuesList;
        // On first access this creates the list and stores it in view state, so later Add calls
        // change the list held there.
        if (ViewState["values"] == null) {
          valuesList = new ArrayList();
          ViewState["values"] = valuesList;
        } else {
          valuesList = (ArrayList)ViewState["values"];
        }
        return valuesList;
      }
    }

    public string HorizontalLabel {
      get {
        if (ViewState["horizontalLabel"] == null) {
          // The label defaults to an empty string.
          ViewState["horizontalLabel"] = "";
        }
        return (string)ViewState["horizontalLabel"];
      }
      set {
        ViewState["horizontalLabel"] = value;
      }
    }

    public void AddValue(string name, int val) {
      Values.Add(new Pair(name, val));
    }

    protected override void Render(HtmlTextWriter output) {
      output.AddAttribute(HtmlTextWriterAttribute.Width,"100%");
      output.RenderBeginTag(HtmlTextWriterTag.Table);
      foreach (Pair p in Values) {
        output.RenderBeginTag(HtmlTextWriterTag.Tr);

        output.AddAttribute(HtmlTextWriterAttribute.Align, "right");
        output.AddAttribute(HtmlTextWriterAttribute.Width, "10%");
        output.RenderBeginTag(HtmlTextWriterTag.Td);
        output.Write(p.First.ToString());
        output.RenderEndTag();
        output.RenderBeginTag(HtmlTextWriterTag.Td);
          if (Page.Request.Browser.TagWriter == typeof(Html32TextWriter)) {
            // This draws one asterisk per 10 units using integer division, so 47 gives 4 asterisks
            // and any value below 10 gives none.
            for (int i =0;i < (int)p.Second / 10;i++) {
              output.Write("*");
            }
          } else {
            // The raw value is used as the width with no unit, so 47 becomes a width of 47.
            output.AddStyleAttribute(HtmlTextWriterStyle.Width,p.Second.ToString());
            output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "#0000ff");
            output.RenderBeginTag(HtmlTextWriterTag.Span);
            output.RenderEndTag();
          }
        output.RenderEndTag();
        output.RenderEndTag();
      }
      output.RenderEndTag();
      output.RenderBeginTag(HtmlTextWriterTag.Strong);
      output.RenderBeginTag(HtmlTextWriterTag.Center);
      output.Write(HorizontalLabel);
      output.RenderEndTag();
      output.RenderEndTag();
    }
  }
}
