<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.DictTree" %>
<html>
<head>
<title>字典树</title>
<script type="text/javascript" src="../SubTreeView/TreeView.js"></script>
</head>
<body style="margin:2px;font-size:12px">
<form id="FrmDictTree" runat="server">
<table cellpadding="2">
	<tr><td>
		<asp:ImageButton ID="ImgBtn_refresh" runat="server" ImageUrl="../ComForm/CommImage/refresh.gif" AlternateText="刷新" ToolTip="刷新" />
		<label for="ImgBtn_refresh" style="cursor:pointer;color:blue">刷新</label>
	</td></tr>
	<tr><td id="Td_DictTree" runat="server"></td></tr>
</table>
</form>
</body>
</html>
