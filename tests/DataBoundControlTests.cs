/*
 * Binds a DataBoundControl to tables, data sets, readers, arrays and null, then compares the
 * rendered list with CR, LF and tabs removed, so markup layout does not matter.
 */
using System.Data;
using System.IO;
using System.Web.UI;
using GarraLor.CustomControls;
using Xunit;

public class DataBoundControlTests
{
    static string Bind(object dataSource, string valueField = null) =>
        BindAndRender(new DataBoundControl { DataSource = dataSource, DataValueField = valueField });

    static string BindAndRender(DataBoundControl control)
    {
        control.DataBind();
        var output = new StringWriter();
        control.RenderControl(new HtmlTextWriter(output));
        return output.ToString().Replace("\r", "").Replace("\n", "").Replace("\t", "");
    }

    [Fact]
    public void ListsTheValueFieldOfEachRowEncoded()
    {
        var table = new DataTable();
        table.Columns.Add("id");
        table.Columns.Add("name");
        table.Rows.Add("1", "<b>Ann</b>");
        table.Rows.Add("2", "Bob & Co");
        // Field values are HTML-encoded inside each li.
        Assert.Equal("<ul><li>&lt;b&gt;Ann&lt;/b&gt;</li><li>Bob &amp; Co</li></ul>", Bind(table, "name"));
        var set = new DataSet();
        set.Tables.Add(table);
        // A DataSet holds list collections, so its first table is the one listed.
        Assert.Equal("<ul><li>1</li><li>2</li></ul>", Bind(set, "id"));
        using (IDataReader reader = table.CreateDataReader())
            Assert.Equal("<ul><li>1</li><li>2</li></ul>", Bind(reader, "id"));
    }

    [Fact]
    public void ListsStringsAsTheyAre()
    {
        Assert.Equal("<ul><li>a</li><li>b</li></ul>", Bind(new[] { "a", "b" }));
        // A null source renders an empty list.
        Assert.Equal("<ul></ul>", Bind(null));
    }

    [Fact]
    public void BindingAgainListsEachItemOnce()
    {
        var control = new DataBoundControl { DataSource = new[] { "a", "b" } };
        // This explicit bind plus the one in BindAndRender must not add the items twice.
        control.DataBind();
        Assert.Equal("<ul><li>a</li><li>b</li></ul>", BindAndRender(control));
    }
}
