<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="GarraLor.Architecture" %>
<%@ Register TagPrefix="gl" Namespace="GarraLor.CustomControls" Assembly="BarGraphControl" %>
<%@ Register TagPrefix="gl" Namespace="GarraLor.CustomControls" Assembly="DataBoundControl" %>
<%@ Register TagPrefix="gl" Namespace="GarraLor.CustomControls" Assembly="InnerContentControl" %>
<%@ Register TagPrefix="my" Namespace="MyControls" Assembly="MyControls" %>
<%@ Register TagPrefix="rn" Namespace="RENRITIA.AspDotNet.CS" Assembly="GraphControl" %>
<%@ Register TagPrefix="rn" Namespace="RENRITIA.AspDotNet" Assembly="TicTacToe" %>
<script runat="server">
void Page_Load(object sender, EventArgs e)
{
    if (IsPostBack) return;
    bars.AddValue("North", 30);
    bars.AddValue("South", 60);
    bars.AddValue("East", 45);

    DataTable table = new DataTable();
    table.Columns.Add("id");
    table.Columns.Add("name");
    table.Rows.Add("1", "Tom & Jerry");
    table.Rows.Add("2", "<Spike>");
    names.DataSource = table;
    names.DataValueField = "name";
    names.DataBind();
    words.DataSource = new string[] { "alpha", "beta", "gamma" };
    words.DataBind();

    graph.AddValue("Mon", 120);
    graph.AddValue("Tue", 80);
    graph.HorizontalLabel = "Visits per day";
}
</script>
<html>
<body>
<form runat="server">
<gl:BarGraphControl id="bars" runat="server" />
<asp:Button runat="server" Text="Post back" />
<gl:DataBoundControl id="names" runat="server" />
<gl:DataBoundControl id="words" runat="server" />
<gl:InnerContentControl runat="server">Inner content</gl:InnerContentControl>
<my:DogControl runat="server" dog="Rex,Mutt,3" />
<rn:GraphControl id="graph" runat="server" />
<rn:TicTacToe runat="server" BackgroundColor="#FFFFCC" LineColor="#0000FF" />
<p>212 F = <%= TempConverter.FahrenheitToCentigrade(212) %> C, 100 C = <%= TempConverter.CentigradeToFahrenheit(100) %> F</p>
</form>
</body>
</html>
