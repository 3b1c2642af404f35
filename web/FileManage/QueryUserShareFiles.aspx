<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.QueryUserShareFiles" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.ChooseDbGrid" Assembly="NormeZa.Web.ChooseDbGrid" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.Pagination" Assembly="NormeZa.Web.Pagination" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>共享文档</title>
<script type="text/javascript">
function ShowUserFileDetail(id) {
	var win = window.open('ShowUserFileDetail.aspx?pSysID=' + id, 'UserFileDetailWin', 'width=680,height=600,resizable=yes,scrollbars=yes');
	if (!win) location.href = 'ShowUserFileDetail.aspx?pSysID=' + id;
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="Hd_Where" runat="server" />
<h3>共享给我的文档</h3>
<gc:GcChooseDbGrid ID="Gcg_UserFiles" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="2">
	<Columns>
		<asp:BoundColumn DataField="FileImage" HeaderText="类型" />
		<asp:TemplateColumn HeaderText="文档名称">
			<ItemTemplate><a href="javascript:ShowUserFileDetail(<%# Eval("SysID") %>)"><%# Server.HtmlEncode(Convert.ToString(Eval("FileName"))) %></a></ItemTemplate>
		</asp:TemplateColumn>
		<asp:TemplateColumn HeaderText="共享人">
			<ItemTemplate><%# Server.HtmlEncode(Convert.ToString(Eval("Creater"))) %></ItemTemplate>
		</asp:TemplateColumn>
		<asp:BoundColumn DataField="FileSize" HeaderText="大小(字节)" />
		<asp:BoundColumn DataField="CreateDate" HeaderText="上传时间" />
		<asp:TemplateColumn HeaderText="说明">
			<ItemTemplate><%# Server.HtmlEncode(Convert.ToString(Eval("Remarks"))) %></ItemTemplate>
		</asp:TemplateColumn>
	</Columns>
</gc:GcChooseDbGrid>
<gc:GcPagination ID="Gpn_UserFiles" runat="server" PageSize="10" />
</form>
</body>
</html>
