/*
 * Shows a logged-in admin a selected hotel owner's details and lets them delete that hotel and its
 * owner after a confirm step. Page_Load checks Session["username"], then fillForm copies the first
 * owner row from Session["latestOwner"] into read-only text boxes. DELETE reveals Yes/No. Yes runs
 * deleteHotel, which reads the hotel id from Session["frs"], removes its rows from thirteen tables
 * and leaves the id in txt_hid for Button2_Click's fallback. No returns to AdminFrm.aspx.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ShowHotel : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing or empty user name sends the visitor to Login.aspx; Redirect(string) ends the
        // response, so fillForm does not run for them.
        if (Session["username"] == null || Session["username"].ToString() == "")
        {
            Response.Redirect("Login.aspx");
        }

        // Runs on every request, postbacks included, so the boxes are refilled from the session
        // each time.
        fillForm();
    }

    private void fillForm()
    {
        // Both tables are created hidden, so they appear only once this runs.
        Tbl_Hotel.Visible = true;
        Tbl_Owner.Visible = true;

        // owner
        // Session["latestOwner"] must hold a DataSet with at least one table. An empty table
        // leaves the text boxes unchanged.
        DataSet ds1 = (DataSet)Session["latestOwner"];
        if (ds1.Tables[0].Rows.Count > 0)
        {
            txtFName.Text = ds1.Tables[0].Rows[0]["FirstName"].ToString();
            txtMName.Text = ds1.Tables[0].Rows[0]["MiddleName"].ToString();
            txtLName.Text = ds1.Tables[0].Rows[0]["LastName"].ToString();
            txtAddress.Text = ds1.Tables[0].Rows[0]["Address"].ToString();
            txtcountry.Text = ds1.Tables[0].Rows[0]["Country"].ToString();
            txtstate.Text = ds1.Tables[0].Rows[0]["State"].ToString();
            txtEmail.Text = ds1.Tables[0].Rows[0]["Email"].ToString();
            txtdistrict.Text = ds1.Tables[0].Rows[0]["District"].ToString();
            txtContactNo.Text = ds1.Tables[0].Rows[0]["ContactNo"].ToString();
        }
        ds1.Dispose();
        ds1 = null;
    }
    /// <summary>
    /// Only swaps DELETE for the Yes/No pair; nothing is deleted until Yes is clicked.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        Button2.Visible = true;
        Button3.Visible = true;
        Button1.Visible = false;
    }
    /// <summary>
    /// Doubles each single quote so the value can sit inside a SQL string literal, e.g. a'b becomes
    /// a''b.
    /// </summary>
    private static string Quote(string value)
    {
        return value.Replace("'", "''");
    }
    /// <summary>
    /// Every delete is keyed by Hotel_ID from the first row of the first table in Session["frs"];
    /// the result is true only when none of the thirteen Update results is negative.
    /// </summary>
    private bool deleteHotel()
    {
        bool ret = false;
        Database Dtb = new Database();
        DataSet ds = (DataSet)Session["frs"];

        // delete entry from master table
        int s1 = Dtb.Update("delete from Hotel_Master where Hotel_Id='" + Quote(ds.Tables[0].Rows[0]["Hotel_ID"].ToString()) + "'");

        // delete entry from star table
        int s2 = Dtb.Update("delete from Star where Hotel_ID='" + Quote(ds.Tables[0].Rows[0]["Hotel_ID"].ToString()) + "'");

        // delete entry from security deposit
        int s3 = Dtb.Update("delete from SecurityDeposite where Hotel_ID='" + Quote(ds.Tables[0].Rows[0]["Hotel_ID"].ToString()) + "'");

        // delete entry from check list
        int s4 = Dtb.Update("delete from checklist where Hotel_ID='" + Quote(ds.Tables[0].Rows[0]["Hotel_ID"].ToString()) + "'");

        // delete entry from Contract Start date
        int s5 = Dtb.Update("delete from ContractStartDate where Hotel_ID='" + Quote(ds.Tables[0].Rows[0]["Hotel_ID"].ToString()) + "'");

        // delete entry from Contract End date
        int s6 = Dtb.Update("delete from ContractEndDate where Hotel_ID='" + Quote(ds.Tables[0].Rows[0]["Hotel_ID"].ToString()) + "'");

        // delete entry from Address
        int s7 = Dtb.Update("delete from Hotel_Address where Hotel_ID='" + Quote(ds.Tables[0].Rows[0]["Hotel_ID"].ToString()) + "'");

        // delete entry from country
        int s8 = Dtb.Update("delete from Country where Hotel_Id='" + Quote(ds.Tables[0].Rows[0]["Hotel_ID"].ToString()) + "'");

        // delete entry from district
        int s9 = Dtb.Update("delete from District where Hotel_Id='" + Quote(ds.Tables[0].Rows[0]["Hotel_ID"].ToString()) + "'");

        // delete entry from email
        int s10 = Dtb.Update("delete from Email where Hotel_ID='" + Quote(ds.Tables[0].Rows[0]["Hotel_ID"].ToString()) + "'");

        // delete entry from mname
        int s11 = Dtb.Update("delete from Mname where Hotel_ID='" + Quote(ds.Tables[0].Rows[0]["Hotel_ID"].ToString()) + "'");

        //State
        int s12 = Dtb.Update("delete from State where Hotel_ID='" + Quote(ds.Tables[0].Rows[0]["Hotel_ID"].ToString()) + "'");


        // Copies the id into txt_hid before the DataSet is released, so the Owner_Master delete
        // and Button2_Click's else branch can still read it.
        txt_hid.Text = ds.Tables[0].Rows[0]["Hotel_ID"].ToString();
        ds.Dispose();
        ds = null;
        int s13 = Dtb.Update("delete from Owner_Master where Hotel_ID='" + Quote(txt_hid.Text) + "'");

        Dtb.Dispose();
        Dtb = null;

        // if all are >= 0 then hotel delete otherwise it is not deleted
        if ((s1 >= 0) && (s2 >= 0) && (s3 >= 0) && (s4 >= 0) && (s5 >= 0) && (s6 >= 0) && (s7 >= 0) && (s8 >= 0) && (s9 >= 0) && (s10 >= 0) && (s11 >= 0) && (s12 >= 0) && (s13 >= 0))
        {
            // A result of 0, meaning no matching rows, still counts as success here.
            ret = true;
        }
        else
        {
            ret = false;
        }
        return ret;
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        //'Deleting Hotels ,Owner and The Other Table For that selected Hotel
        if (deleteHotel())
        {
            // Clears the stored search so the admin page does not reuse it for the deleted hotel.
            Session["txtHotelSrch"] = null;
            Session["rblSearch"] = null;
            txtAddress.Text = "";
            txtcountry.Text = "";
            txtdistrict.Text = "";
            txtContactNo.Text = "";
            txtstate.Text = "";
            txtFName.Text = "";
            txtMName.Text = "";
            txtLName.Text = "";
            txtEmail.Text = "";

            Tbl_Hotel.Visible = false;
            // The script alerts and then navigates the browser to AdminFrm.aspx; Response.End
            // stops any further page output from being sent.
            Response.Write("<script language='javascript'> { javascript: alert('Selected Hotel and Respective Owner is Succesfuly Deleted...........'); location.href='AdminFrm.aspx'; }</script>"); 
            Response.End();
        }
        else
        {
            // Runs when any delete reported a negative result, and repeats only the Hotel_Master
            // delete, using the id deleteHotel left in txt_hid.
            Database Dtb = new Database();
            Dtb.Update("delete from Hotel_Master where Hotel_Id='" + Quote(txt_hid.Text) + "'");
            Dtb.Dispose();
            Dtb = null;
        } 

    }
    /// <summary>
    /// The No choice leaves everything in place and returns to the admin page.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        Response.Redirect("AdminFrm.aspx");
    }
}
