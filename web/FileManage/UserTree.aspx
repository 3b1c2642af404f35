<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.UserTree" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>个人文档库</title>
<script type="text/javascript" src="../FrameWork/SubTreeView/TreeView.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<table width="100%" cellspacing="0" cellpadding="2">
	<tr>
		<td>个人文档库</td>
		<td align="right"><asp:ImageButton ID="ImgBtn_refresh" runat="server" ImageUrl="FileImage/refresh.gif" AlternateText="刷新" ToolTip="刷新" BorderWidth="1" Width="16" Height="16" /></td>
	</tr>
	<tr>
		<td id="Td_UserTree" runat="server" colspan="2" valign="top"></td>
	</tr>
</table>
</form>
</body>
</html>
