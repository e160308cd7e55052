<%@ Page Language="C#" CodeFile="AdminFrm.aspx.cs" Inherits="AdminFrm" %>
<html>
<head>
<title>Administrator</title>
<link href="style/newstyle.css" rel="stylesheet" type="text/css" />
</head>
<body>
<form id="form1" runat="server">
Hotel ID: <asp:TextBox ID="txtHotelSrch" runat="server" />
<asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
<asp:Label ID="lblMessage" runat="server" />
</form>
</body>
</html>
