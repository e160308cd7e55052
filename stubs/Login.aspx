<%@ Page Language="C#" %>
<%-- Sign-in stand-in for page B's login: no password and no table; a non-empty
     user name goes into Session["username"], then AdminFrm.aspx. Served in web2/. --%>
<script runat="server">
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        if (txtUserName.Text != "")
        {
            Session["username"] = txtUserName.Text;
            Response.Redirect("AdminFrm.aspx");
        }
    }
</script>
<html>
<head><title>Login (stand-in)</title></head>
<body>
<form id="form1" runat="server">
User name: <asp:TextBox ID="txtUserName" runat="server" />
<asp:Button ID="btnLogin" runat="server" Text="Login" OnClick="btnLogin_Click" />
</form>
</body>
</html>
