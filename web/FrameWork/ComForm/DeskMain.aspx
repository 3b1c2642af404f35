<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.ComForm.DeskMain" %>
<html>
<head>
<title>DeskMain</title>
<script type="text/javascript" src="../../Script/FileManage.js"></script>
</head>
<body style="font-size:12px">
<form id="DeskMain" runat="server">
<table width="100%" cellpadding="4" cellspacing="0" bgcolor="#e3e8f2">
	<tr>
		<td><b><asp:Label ID="Lab_ProgramName" runat="server" /></b></td>
		<td><asp:Label ID="Lab_Version" runat="server" /></td>
		<td align="right"><asp:Label ID="Lab_Copyright" runat="server" /></td>
	</tr>
</table>
<table width="100%" cellpadding="4" cellspacing="6">
	<tr>
		<td width="50%" valign="top"><b>最新企业文档</b></td>
		<td width="50%" valign="top"><b>我的文件</b></td>
	</tr>
	<tr>
		<td id="Td_DocFile" runat="server" valign="top"></td>
		<td id="Td_UserFile" runat="server" valign="top"></td>
	</tr>
	<tr>
		<td valign="top"><b>共享给我的文件</b></td>
		<td valign="top"><b>我的文件阅读与下载</b></td>
	</tr>
	<tr>
		<td id="Td_ShareFile" runat="server" valign="top"></td>
		<td id="Td_UserFileStat" runat="server" valign="top"></td>
	</tr>
</table>
<asp:Panel ID="Pnl_analyse" runat="server">
<table width="100%" cellpadding="4" cellspacing="6">
	<tr>
		<td width="50%" valign="top"><b>阅读最多的企业文档</b></td>
		<td width="50%" valign="top"><b>下载最多的企业文档</b></td>
	</tr>
	<tr>
		<td id="Td_DocRead" runat="server" valign="top"></td>
		<td id="Td_DocDown" runat="server" valign="top"></td>
	</tr>
</table>
</asp:Panel>
</form>
</body>
</html>
