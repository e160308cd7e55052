/*
 * Looks up a hotel by the id typed into txtHotelSrch and, on a match, stores its rows in session
 * and redirects to ShowHotel.aspx. The id saved in Session["txtHotelSrch"] before the redirect is
 * put back into the box by Page_Load when the user returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;

public partial class AdminFrm : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // ShowHotel.aspx clears Session["txtHotelSrch"] once the hotel is deleted.
        if (IsPostBack == false && Session["txtHotelSrch"] != null)
        {
            txtHotelSrch.Text = Session["txtHotelSrch"].ToString();
        }
    }
    /// <summary>
    /// Hands the hotel's Hotel_Master rows (Session["frs"]) and its owner's Owner_Master rows
    /// (Session["latestOwner"]) on to ShowHotel.aspx; an unknown id is reported and the page stays.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        SqlConnection sqlCon = new SqlConnection(CommonConnection.Connection());
        SqlDataAdapter da = new SqlDataAdapter("select * from Hotel_Master where Hotel_Id=@HotelID", sqlCon);
        try
        {
            // The typed id is passed as a parameter, so it is never spliced into the SQL text.
            da.SelectCommand.Parameters.AddWithValue("@HotelID", txtHotelSrch.Text);
            DataSet frs = new DataSet();
            da.Fill(frs);
            // Zero matching rows leads to the message below instead of a redirect.
            if (frs.Tables[0].Rows.Count > 0)
            {
                da = new SqlDataAdapter("select * from Owner_Master where Hotel_ID=@HotelID", sqlCon);
                da.SelectCommand.Parameters.AddWithValue("@HotelID", txtHotelSrch.Text);
                DataSet latestOwner = new DataSet();
                da.Fill(latestOwner);
                // The session is written only after both fills succeed, so ShowHotel.aspx never
                // sees half the data.
                Session["frs"] = frs;
                Session["latestOwner"] = latestOwner;
                Session["txtHotelSrch"] = txtHotelSrch.Text;
                Response.Redirect("ShowHotel.aspx");
            }
            else
            {
                // HtmlEncode makes the typed id display as text rather than markup.
                lblMessage.Text = "No hotel with the ID " + Server.HtmlEncode(txtHotelSrch.Text) + " was found.";
            }
        }
        finally
        {
            // This finally block also runs when Response.Redirect ends the request.
            sqlCon.Dispose();
            da.Dispose();
        }
    }
}
