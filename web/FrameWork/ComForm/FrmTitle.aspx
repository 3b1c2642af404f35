<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.ComForm.FrmTitle" %>
<html>
<head><title>FrmTitle</title></head>
<body style="margin:0;background:#e3e8f2;font-size:12px">
<form id="FrmTitle" runat="server">
<table width="100%" cellpadding="4" cellspacing="0">
	<tr>
		<td><asp:Label ID="Lab_FormTitle" runat="server" /></td>
		<td align="right"><asp:Label ID="Lab_Affiche" runat="server" /><asp:ImageButton ID="ImgBtn_Affiche" runat="server" ImageUrl="CommImage/affiche.gif" AlternateText="公告" Visible="false" /></td>
	</tr>
</table>
</form>
</body>
</html>
