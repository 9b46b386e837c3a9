/*
 * Wraps the text of the first literal child control in an h1 heading; with no children, nothing
 * renders.
 */
using System.Web.UI;

namespace GarraLor.CustomControls
{
    public class InnerContentControl : Control
    {
        protected override void Render(HtmlTextWriter output)
        {
            if (this.HasControls())
            {
                output.RenderBeginTag(HtmlTextWriterTag.H1);
                // A non-literal first child leaves the h1 empty.
                LiteralControl ctl = Controls[0] as LiteralControl;
                if (ctl != null) output.Write(ctl.Text);
                output.RenderEndTag();
            }
        }
    }
}
