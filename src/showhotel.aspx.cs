/*
 * Serves an administrator's popup that either asks to confirm deleting a hotel or shows a hotel
 * owner's registration details, chosen on first load by the "value" query string. With value 1 the
 * hotel table is shown and the HotelID is kept in a text box, so the later button postbacks read
 * it from there instead of from the query string. Button1 reveals the confirm and cancel buttons.
 * Confirming deletes each image and rules file recorded for the hotel, runs a stored procedure on
 * the hotel's rows and sends the parent window to the administrator home page. Without a session
 * user, the parent is sent to the login page instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web.SessionState;

public partial class ShowHotel : System.Web.UI.Page, IRequiresSessionState
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Turns off caching and keeps the page out of browser history, so every visit fetches the
        // page again rather than showing a stored copy.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        Response.Cache.SetAllowResponseInBrowserHistory(false);

        if (Session["UserName"] != null)
        {
            // Runs only on the first request; on button postbacks the text box keeps its HotelID
            // through view state.
            if (IsPostBack == false)
            {
                // The query string must carry "value"; values other than 1 and 2 leave both tables
                // as the markup sets them.
                if (Request.QueryString["value"].ToString() == "1")
                {
                    this.Tbl_Hotel.Visible = true;
                    // Button2_Click reads the hotel to delete from this box, not from the query
                    // string.
                    this.txt_hid.Text = Request.QueryString["HotelID"].ToString();
                }
                else if (Request.QueryString["value"].ToString() == "2")
                {
                    this.DisplayInformation();
                }
               
            }
        }
        else
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "close", "<script>window.parent.location.href='AdminLogin.aspx';self.close();</script>");
        }


    }
    /// <summary>
    /// Looks up the owner by the UserName in the query string, not the session's user, and shows
    /// only the first matching row; with no match Tbl_Owner stays hidden or shown as before.
    /// </summary>
    private void DisplayInformation()
    {
        SqlConnection sqlCon = new SqlConnection(CommonConnection.Connection());

        SqlDataAdapter da = new SqlDataAdapter("select * from Hot_OwnerRegnDetails where UserName=@UserName", sqlCon);
        da.SelectCommand.Parameters.AddWithValue("@UserName", Request.QueryString["UserName"].ToString());
        DataSet ds = new DataSet();
        // Fill opens and closes the connection itself, so no explicit Open is needed here.
        da.Fill(ds);
        if (ds.Tables[0].Rows.Count > 0)
        {
            this.Tbl_Owner.Visible = true;
            this.txtFName.Text = ds.Tables[0].Rows[0]["FirstName"].ToString();
            this.txtMName.Text = ds.Tables[0].Rows[0]["MiddleName"].ToString();
            this.txtLName.Text = ds.Tables[0].Rows[0]["LastName"].ToString();
            this.txtcountry.Text = ds.Tables[0].Rows[0]["Country"].ToString();
            this.txtstate.Text = ds.Tables[0].Rows[0]["State"].ToString();
            this.txtdistrict.Text = ds.Tables[0].Rows[0]["District"].ToString();
            this.txtAddress.Text = ds.Tables[0].Rows[0]["Address"].ToString();
            this.txtContactNo.Text = ds.Tables[0].Rows[0]["ContactNo"].ToString();
            this.txtEmail.Text = ds.Tables[0].Rows[0]["Email"].ToString();
        }
        sqlCon.Dispose();
        ds.Dispose();
        da.Dispose();
    }
    /// <summary>
    /// First step of a two-step delete: the actual delete waits for Button2.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        this.Button2.Visible = true;
        this.Button3.Visible = true;
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        // Without a session Page_Load only sends the parent to the login page, so nothing is
        // deleted.
        if (Session["UserName"] == null)
        {
            return;
        }
        // Created before the try so the finally block can dispose them whatever path is taken.
        SqlConnection sqlCon = new SqlConnection(CommonConnection.Connection());
        SqlCommand sqlCmd = new SqlCommand();
        SqlDataAdapter da = new SqlDataAdapter();
        DataSet ds = new DataSet();

        try
        {
            string HotelID;
            int RowsCount;
            string ImageName, fileName;

            HotelID = this.txt_hid.Text;

            
            // Each album row may name two image files, stored relative to this page's folder.
            da = new SqlDataAdapter("select ImageUrl,ImageUrl2 from Hot_HotelAlbum where HotelID=@HotelID", sqlCon);
            da.SelectCommand.Parameters.AddWithValue("@HotelID", HotelID);
            ds = new DataSet();
            da.Fill(ds);

            RowsCount = ds.Tables[0].Rows.Count;
            if (RowsCount > 0)
            {
                for (int i = 0; i <= RowsCount - 1; i++)
                {
                    ImageName = ds.Tables[0].Rows[i]["ImageUrl"].ToString();
                    if (ImageName != "")
                    {
                        // The path is the page's own folder joined with the stored name;
                        // File.Delete does not throw when the file is already gone.
                        fileName = Server.MapPath(".") + "//" + ImageName;
                        System.IO.File.Delete(fileName);
                        // The second image is deleted only when both names are non-empty; an
                        // empty name would point at the folder itself.
                        if (ds.Tables[0].Rows[i]["ImageUrl2"].ToString() != "")
                        {
                            System.IO.File.Delete(Server.MapPath(".") + "//" + ds.Tables[0].Rows[i]["ImageUrl2"].ToString());
                        }

                    }
                }
            }

            
            // Room album images follow the same rule as the hotel album.
            da = new SqlDataAdapter("select ImageUrl,ImageUrl2 from Hot_HotelRoomAlbum where HotelID=@HotelID", sqlCon);
            da.SelectCommand.Parameters.AddWithValue("@HotelID", HotelID);
            ds = new DataSet();
            da.Fill(ds);

            RowsCount = ds.Tables[0].Rows.Count;
            if (RowsCount > 0)
            {
                for (int i = 0; i <= RowsCount - 1; i++)
                {
                    ImageName = ds.Tables[0].Rows[i]["ImageUrl"].ToString();
                    if (ImageName != "")
                    {
                        fileName = Server.MapPath(".") + "//" + ImageName;
                        System.IO.File.Delete(fileName);
                        if (ds.Tables[0].Rows[i]["ImageUrl2"].ToString() != "")
                        {
                            System.IO.File.Delete(Server.MapPath(".") + "//" + ds.Tables[0].Rows[i]["ImageUrl2"].ToString());
                        }

                    }
                }
            }
          
            // Only the first hotel details row is read, since a HotelID is expected to match one
            // hotel.
            da = new SqlDataAdapter("select ImageURL,ImageURL2 from Hot_HotelDetails where HotelID=@HotelID", sqlCon);
            da.SelectCommand.Parameters.AddWithValue("@HotelID", HotelID);
            ds = new DataSet();
            da.Fill(ds);
            RowsCount = ds.Tables[0].Rows.Count;
            if (RowsCount > 0)
            {
                ImageName = ds.Tables[0].Rows[0]["ImageURL"].ToString();
                // The shared placeholder picture is skipped so other hotels still using it keep
                // it; as for the albums, empty names are skipped too.
                if (ImageName != "HotelPicture/NoPicture.jpg" && ImageName != "")
                {
                    fileName = Server.MapPath(".") + "//" + ImageName;
                    System.IO.File.Delete(fileName);
                    if (ds.Tables[0].Rows[0]["ImageURL2"].ToString() != "")
                    {
                        System.IO.File.Delete(Server.MapPath(".") + "//" + ds.Tables[0].Rows[0]["ImageURL2"].ToString());
                    }

                }
            }
          
            // Rules holds a file name too, relative to this page's folder, and is removed like the
            // images.
            da = new SqlDataAdapter("select Rules from Hot_HotelRegulation where HotelID=@HotelID", sqlCon);
            da.SelectCommand.Parameters.AddWithValue("@HotelID", HotelID);
            ds = new DataSet();
            da.Fill(ds);
            RowsCount = ds.Tables[0].Rows.Count;
            if (RowsCount > 0)
            {
                ImageName = ds.Tables[0].Rows[0]["Rules"].ToString();
                if (ImageName != "")
                {
                    fileName = Server.MapPath(".") + "//" + ImageName;
                    System.IO.File.Delete(fileName);


                }
            }
            // Files come first because their names are read from the rows this procedure deletes;
            // once those rows are gone, the names can no longer be found.
            sqlCmd = new SqlCommand("Hot_DeleteHotel", sqlCon);
            sqlCmd.CommandType = CommandType.StoredProcedure;

            SqlParameter sParam = sqlCmd.Parameters.Add("@HotelID", SqlDbType.VarChar, 50);
            sParam.Direction = ParameterDirection.Input;
            sParam.Value = HotelID;

            // Unlike Fill, ExecuteNonQuery needs the connection opened by hand.
            sqlCon.Open();
            sqlCmd.ExecuteNonQuery();

            // Registered only when the procedure returns without throwing, so a failure leaves the
            // popup open.
            Page.ClientScript.RegisterStartupScript(this.GetType(), "close", "<script>window.parent.location.href='AdministratorHome.aspx';self.close();</script>");
            

            }
        catch (Exception ex)
        {
            // Any failure stops the sequence where it happens: files already deleted stay deleted
            // and later steps do not run.
            Response.Write(ex.Message);
        }
        finally
        {
            // Close does nothing when Open was never reached.
            sqlCon.Close();
            sqlCon.Dispose();
            da.Dispose();
            ds.Dispose();
            sqlCmd.Dispose();

        }


     

    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        // Cancel hides the parent's message window and leaves the hotel as it is.
        Page.ClientScript.RegisterStartupScript(this.GetType(), "close", "<script>parent.NewMessageWindow.hide();</script>");
    }
}
