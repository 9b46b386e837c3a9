/*
 * Gives a graph control a fixed preview for the visual designer: a table of six labelled blue
 * bars, 100 to 600 wide, with the control's horizontal label centred in bold beneath them. Only
 * the label comes from the component being designed; the bar values and widths never change.
 */
using System.Web.UI;
using System.Web.UI.Design;

namespace RENRITIA.AspDotNet.CS.Design
{
	public class GraphDesigner : ControlDesigner
	{
		public override string GetDesignTimeHtml()
		{
			// Component is cast to GraphControl here, so attaching this designer to any other
			// component type throws InvalidCastException when the preview is requested.
			return "<table width='100%'>\r\n" +
			   "\t<tr>\r\n\t\t<td align='right' width='10%'>Val 1</td><td><span style='width:100;background-color:#0000ff;'></span></td>\r\n\t</tr>" +
			   "<tr>\r\n\t\t<td align='right' width='10%'>Val 2</td><td><span style='width:200;background-color:#0000ff;'></span></td>\r\n\t</tr>" +
			   "<tr>\r\n\t\t<td align='right' width='10%'>Val 3</td><td><span style='width:300;background-color:#0000ff;'></span></td>\r\n\t</tr>" +
			   "<tr>\r\n\t\t<td align='right' width='10%'>Val 4</td><td><span style='width:400;background-color:#0000ff;'></span></td>\r\n\t</tr>" +
			   "<tr>\r\n\t\t<td align='right' width='10%'>Val 5</td><td><span style='width:500;background-color:#0000ff;'></span></td>\r\n\t</tr>" +
			   "<tr>\r\n\t\t<td align='right' width='10%'>Val 6</td><td><span style='width:600;background-color:#0000ff;'></span></td>\r\n\t</tr>\r\n</table>" +
			   "<strong><center>" + ((GraphControl)Component).HorizontalLabel + "</center></strong>";
		}
	}
}
