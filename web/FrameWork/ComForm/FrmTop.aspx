<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.ComForm.FrmTop" %>
<html>
<head><title>FrmTop</title></head>
<body style="margin:0">
<table width="100%" cellpadding="2" cellspacing="0" bgcolor="#e3e8f2">
	<tr>
		<td id="Td_Logo" runat="server" width="160" rowspan="2"></td>
		<td id="Td_Top" runat="server"></td>
	</tr>
	<tr>
		<td><asp:Label ID="Lab_LogINF" runat="server" /></td>
	</tr>
</table>
</body>
</html>
