<%@ Page Language="C#" %>
<%-- Sign-in stand-in for page A's administrator login: no password and no table; a non-empty
     user name goes into Session["UserName"], then AdministratorHome.aspx. Served in web/. --%>
<script runat="server">
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        if (txtUserName.Text != "")
        {
            Session["UserName"] = txtUserName.Text;
            Response.Redirect("AdministratorHome.aspx");
        }
    }
</script>
<html>
<head><title>Administrator login (stand-in)</title></head>
<body>
<form id="form1" runat="server">
User name: <asp:TextBox ID="txtUserName" runat="server" />
<asp:Button ID="btnLogin" runat="server" Text="Login" OnClick="btnLogin_Click" />
</form>
</body>
</html>
