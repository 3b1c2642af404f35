<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.ChooseRole" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.ChooseDbGrid" Assembly="NormeZa.Web.ChooseDbGrid" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.Pagination" Assembly="NormeZa.Web.Pagination" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>选择角色</title>
<script type="text/javascript">
// The page hands back 'codes|names'; they go to pickBack(codes, names) of the window that opened this picker.
function confirmSelect(value) {
	var parts = String(value).split('|'), o = window.opener;
	if (o && !o.closed && o.pickBack) o.pickBack(parts[0], parts.length > 1 ? parts[1] : parts[0]);
	window.close();
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<h3>选择角色</h3>
<gc:GcChooseDbGrid ID="Gcg_Role" runat="server" CheckBoxType="ChkAll" AutoGenerateColumns="False" Width="100%" CellPadding="2">
	<Columns>
		<asp:BoundColumn DataField="RoleCode" HeaderText="角色代码" />
		<asp:BoundColumn DataField="RoleName" HeaderText="角色名称" />
	</Columns>
</gc:GcChooseDbGrid>
<gc:GcPagination ID="Gpn_Role" runat="server" PageSize="10" />
<p><asp:Button ID="Btn_OK" runat="server" Text="确定" OnClick="Btn_OK_Click" /> <input type="button" value="取消" onclick="window.close()"></p>
<asp:Label ID="Lab_OK" runat="server" />
</form>
</body>
</html>
