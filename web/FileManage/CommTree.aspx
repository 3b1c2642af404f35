<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.CommTree" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>企业文档库</title>
<script type="text/javascript" src="../FrameWork/SubTreeView/TreeView.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<table width="100%" cellspacing="0" cellpadding="2">
	<tr>
		<td>企业文档库</td>
		<td align="right"><label><asp:ImageButton ID="ImgBtn_refresh" runat="server" ImageUrl="FileImage/refresh.gif" AlternateText="刷新" BorderWidth="1" Width="16" Height="16" />刷新</label></td>
	</tr>
	<tr>
		<td id="Td_CommTree" runat="server" colspan="2" valign="top"></td>
	</tr>
</table>
</form>
</body>
</html>
