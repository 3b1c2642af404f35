<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.QueryFiles" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.Pagination" Assembly="NormeZa.Web.Pagination" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>文档查询</title>
<script type="text/javascript">
// Shows tab <tab> of the <count> tabs of group <group> (tab heads Th_<group>_<n>, panels Tab_<group>_<n>).
function showtab(group, tab, count) {
	for (var i = 1; i <= count; i++) {
		document.getElementById('Tab_' + group + '_' + i).style.display = i == tab ? '' : 'none';
		document.getElementById('Th_' + group + '_' + i).style.fontWeight = i == tab ? 'bold' : 'normal';
	}
}
function ShowFile(type, id) {
	var url = (type == 'Doc' ? 'ShowDocFileDetail.aspx' : 'ShowUserFileDetail.aspx') + '?pSysID=' + id;
	var win = window.open(url, 'FileDetailWin', 'width=680,height=600,resizable=yes,scrollbars=yes');
	if (!win) location.href = url;
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="Hd_Where" runat="server" />
<table cellspacing="0" cellpadding="4">
	<tr>
		<td id="Th_1_1" style="border:1px solid #8FC1E6;cursor:pointer;font-weight:bold" onclick="showtab(1,1,2)">查询条件</td>
		<td id="Th_1_2" style="border:1px solid #8FC1E6;cursor:pointer" onclick="showtab(1,2,2)">查询结果</td>
	</tr>
</table>
<div id="Tab_1_1">
<table cellspacing="0" cellpadding="3">
	<tr><td>查询范围</td><td><asp:RadioButtonList ID="Rb_Type" runat="server" RepeatDirection="Horizontal">
		<asp:ListItem Value="0">企业文档</asp:ListItem>
		<asp:ListItem Value="1">个人文档</asp:ListItem>
		<asp:ListItem Value="2">共享文档</asp:ListItem>
	</asp:RadioButtonList></td></tr>
	<tr><td>文档名称</td><td><asp:TextBox ID="Tb_Title" runat="server" /></td></tr>
	<tr><td>说明</td><td><asp:TextBox ID="Tb_Remarks" runat="server" /></td></tr>
	<tr><td>上传人</td><td><asp:TextBox ID="Tb_Creater" runat="server" /></td></tr>
	<tr><td>上传日期</td><td><asp:TextBox ID="Tb_StartDate" runat="server" Columns="12" /> 至 <asp:TextBox ID="Tb_EndDate" runat="server" Columns="12" /> (如 2024-01-31)</td></tr>
	<tr><td>目录</td><td><asp:TextBox ID="Tb_DirName" runat="server" /></td></tr>
	<tr><td></td><td><asp:Button ID="Btn_Query" runat="server" Text="查询" OnClick="Btn_Query_Click" /></td></tr>
</table>
</div>
<div id="Tab_1_2" style="display:none">
<asp:DataList ID="Dl_QueryFiles" runat="server" Width="100%" CellPadding="3">
	<ItemTemplate>
		<div class="QueryFile">
		<%# Eval("FileImage") %>
		<a href="javascript:ShowFile('<%# Eval("Type") %>', <%# Eval("SysID") %>)"><b><%# Server.HtmlEncode(Convert.ToString(Eval("FileName"))) %></b></a>
		(<%# Server.HtmlEncode(Convert.ToString(Eval("DirName"))) %>)<br>
		上传人: <%# Server.HtmlEncode(Convert.ToString(Eval("Creater"))) %>, 上传时间: <%# Eval("CreateDate") %>, 大小: <%# Eval("FileSize") %> 字节<br>
		<%# Server.HtmlEncode(Convert.ToString(Eval("Remarks"))) %>
		</div>
	</ItemTemplate>
	<SeparatorTemplate><hr size="1"></SeparatorTemplate>
</asp:DataList>
<gc:GcPagination ID="Gpn_QueryFiles" runat="server" PageSize="10" />
</div>
<asp:Label ID="Lab_Script" runat="server" />
<script type="text/javascript">
// A page of results (after paging) shows the results tab.
if (document.getElementsByClassName('QueryFile').length > 0) showtab(1, 2, 2);
</script>
</form>
</body>
</html>
