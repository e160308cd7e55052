using System;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class ShowHotel
{
    private const string HeaderText = "<span style=\"font-size: 11pt; color: #000099\"><strong>---<span style=\"text-decoration: underline\">Owner Personal Information</span>---</strong></span>";
    private const string ColonText = "<strong><span style=\"font-size: 11pt\">:</span></strong>";
    private const string MarkSpanOpen = "<span style=\"font-size: 11pt; color: #dc143c; font-family: Palatino Linotype\">";
    private const string MarkSpan = MarkSpanOpen + "</span>";
    private const string StateHint = "showhint('If You Can\\'t Find Your State In List!!please Enter your <b>[State Name]</b>.', this, event, '150px')";
    private const string DistrictHint = "showhint('If You Can\\'t Find Your District In List!!please Enter your <b>[District Name]</b>.', this, event, '150px')";

    protected HtmlForm form1;
    protected HtmlTable Tbl_Hotel;
    protected TextBox txt_hid;
    protected Button Button1;
    protected Button Button2;
    protected Button Button3;
    protected HtmlTable Tbl_Owner;
    protected TextBox txtFName;
    protected TextBox txtMName;
    protected TextBox txtLName;
    protected TextBox txtAddress;
    protected TextBox txtcountry;
    protected TextBox txtstate;
    protected TextBox txtEmail;
    protected TextBox txtdistrict;
    protected TextBox txtContactNo;

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        BuildPage();
    }

    private void BuildPage()
    {
        AddContent(this, "\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\" >\r\n");

        HtmlHead head = new HtmlHead("head");
        HtmlLink styleLink = new HtmlLink();
        styleLink.Href = "style/newstyle.css";
        styleLink.Attributes["rel"] = "stylesheet";
        styleLink.Attributes["type"] = "text/css";
        styleLink.Attributes["media"] = "screen";
        AddContent(head, new HtmlTitle(), styleLink);
        AddContent(this, head, "\r\n<body style=\"margin-top:0;\" oncontextmenu=\"return false;\">\r\n");

        form1 = new HtmlForm();
        form1.ID = "form1";
        AddContent(form1, BuildHotelTable(), "\r\n", BuildOwnerTable());
        AddContent(this, form1, "\r\n</body>\r\n</html>\r\n");
    }

    private HtmlTable BuildHotelTable()
    {
        txt_hid = new TextBox();
        txt_hid.ID = "txt_hid";
        txt_hid.ReadOnly = true;

        Button1 = NewButton("Button1", "DELETE", true, 0, Button1_Click);
        Button2 = NewButton("Button2", "Yes", false, 115, Button2_Click);
        Button3 = NewButton("Button3", "No", false, 113, Button3_Click);

        Tbl_Hotel = NewTable("Tbl_Hotel");
        Tbl_Hotel.Rows.Add(Row(Cell("center", 1, 0, HeaderText)));
        Tbl_Hotel.Rows.Add(Row(Cell("center", 1, 0, txt_hid, "\r\n", Button1, "<br />\r\n", Button2, "&nbsp;\r\n", Button3)));
        return Tbl_Hotel;
    }

    private HtmlTable BuildOwnerTable()
    {
        txtFName = NewTextBox("txtFName", 8, 154);
        txtFName.Font.Bold = false;
        txtFName.ForeColor = Color.DarkSlateGray;
        txtFName.Attributes["onkeypress"] = "return CheckAlphaNumeric(event);";

        txtMName = NewTextBox("txtMName", 8, 150);
        txtMName.Font.Bold = false;
        txtMName.ForeColor = Color.DarkSlateGray;

        txtLName = NewTextBox("txtLName", 8, 154);
        txtLName.Font.Bold = false;
        txtLName.ForeColor = Color.DarkSlateGray;
        txtLName.Attributes["onkeypress"] = "return CheckAlphaNumeric(event);";

        txtAddress = NewTextBox("txtAddress", 8, 150);
        txtAddress.Font.Bold = false;
        txtAddress.ForeColor = Color.DarkSlateGray;
        txtAddress.Height = Unit.Pixel(40);
        txtAddress.TextMode = TextBoxMode.MultiLine;

        txtcountry = NewTextBox("txtcountry", 9, 155);

        txtstate = NewTextBox("txtstate", 9, 155);
        txtstate.Attributes["onfocus"] = StateHint;
        txtstate.Attributes["onmouseover"] = StateHint;

        txtEmail = NewTextBox("txtEmail", 8, 150);
        txtEmail.Font.Bold = false;
        txtEmail.ForeColor = Color.DarkSlateGray;

        txtdistrict = NewTextBox("txtdistrict", 9, 155);
        txtdistrict.Attributes["onfocus"] = DistrictHint;
        txtdistrict.Attributes["onmouseover"] = DistrictHint;

        txtContactNo = NewTextBox("txtContactNo", 8, 150);
        txtContactNo.Font.Bold = false;

        Tbl_Owner = NewTable("Tbl_Owner");
        Tbl_Owner.Rows.Add(Row(Cell("center", 7, 0, HeaderText)));
        Tbl_Owner.Rows.Add(Row(
            Cell("right", 0, 0, "<span style=\"font-size: 11pt\">First Name</span>"),
            Cell("center", 2, 0, ColonText),
            Cell("left", 0, 0, txtFName, MarkSpan),
            Cell("right", 0, 0, "<span style=\"font-size: 11pt\">Middle Name</span>"),
            Cell("center", 0, 0, ColonText),
            Cell("left", 0, 0, txtMName)));
        Tbl_Owner.Rows.Add(Row(
            Cell("right", 0, 0, "<span style=\"font-size: 11pt\">Last Name</span>"),
            Cell("center", 2, 0, ColonText),
            Cell("left", 0, 0, txtLName, MarkSpan),
            Cell("right", 0, 2, "<span style=\"font-size: 11pt\">Address</span>"),
            Cell("center", 0, 2, ColonText),
            Cell("left", 0, 2, txtAddress, MarkSpan)));
        Tbl_Owner.Rows.Add(Row(
            Cell("right", 0, 0, "<span style=\"font-size: 11pt\">Country</span>"),
            Cell("center", 2, 0, ColonText),
            Cell("left", 0, 0, MarkSpanOpen, txtcountry, "</span>")));
        Tbl_Owner.Rows.Add(Row(
            Cell("right", 0, 0, "<span style=\"font-size: 11pt\">State</span>"),
            Cell("center", 2, 0, ColonText),
            Cell("left", 0, 0, MarkSpanOpen, txtstate, "</span>"),
            Cell("right", 0, 0, "<span style=\"font-size: 11pt\">EMail</span>"),
            Cell("center", 0, 0, ColonText),
            Cell("left", 0, 0, txtEmail, MarkSpan)));
        Tbl_Owner.Rows.Add(Row(
            Cell("right", 0, 0, "<span style=\"font-size: 11pt\">District</span><span></span>"),
            Cell("center", 2, 0, ColonText),
            Cell("left", 0, 0, txtdistrict),
            Cell("right", 0, 0, "<span style=\"font-size: 11pt\">Contact No</span>."),
            Cell("center", 0, 0, ColonText),
            Cell("left", 0, 0, txtContactNo, MarkSpan)));
        return Tbl_Owner;
    }

    private static HtmlTable NewTable(string id)
    {
        HtmlTable table = new HtmlTable();
        table.ID = id;
        table.Visible = false;
        table.Border = 0;
        table.CellPadding = 2;
        table.CellSpacing = 2;
        table.Attributes["style"] = "width: 538px";
        return table;
    }

    private static HtmlTableRow Row(params HtmlTableCell[] cells)
    {
        HtmlTableRow row = new HtmlTableRow();
        foreach (HtmlTableCell cell in cells)
        {
            row.Cells.Add(cell);
        }
        return row;
    }

    private static HtmlTableCell Cell(string align, int colSpan, int rowSpan, params object[] content)
    {
        HtmlTableCell cell = new HtmlTableCell("td");
        cell.Align = align;
        if (colSpan > 0)
        {
            cell.ColSpan = colSpan;
        }
        if (rowSpan > 0)
        {
            cell.RowSpan = rowSpan;
        }
        AddContent(cell, content);
        return cell;
    }

    private static TextBox NewTextBox(string id, int fontPoints, int width)
    {
        TextBox box = new TextBox();
        box.ID = id;
        box.Font.Names = new string[] { "Verdana" };
        box.Font.Size = FontUnit.Point(fontPoints);
        box.Width = Unit.Pixel(width);
        box.ReadOnly = true;
        return box;
    }

    private static Button NewButton(string id, string text, bool visible, int width, EventHandler click)
    {
        Button button = new Button();
        button.ID = id;
        button.Text = text;
        button.Visible = visible;
        if (width > 0)
        {
            button.Width = Unit.Pixel(width);
        }
        button.Click += click;
        return button;
    }

    private static void AddContent(Control parent, params object[] items)
    {
        IParserAccessor accessor = parent;
        foreach (object item in items)
        {
            Control control = item as Control;
            if (control == null)
            {
                control = new LiteralControl((string)item);
            }
            accessor.AddParsedSubObject(control);
        }
    }
}
