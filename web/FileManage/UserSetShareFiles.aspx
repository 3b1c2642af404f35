<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.UserSetShareFiles" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.ChooseDbGrid" Assembly="NormeZa.Web.ChooseDbGrid" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>共享个人文档</title>
<script type="text/javascript">
function Field(id) { return document.getElementById(id); }
// Opens a picker for a pair of fields; the picker hands back the chosen ids and names (comma lists)
// through pickBack(ids, names) of this window.
var pickFields = null;
function pickBack(ids, names) {
	if (!pickFields) return;
	Field(pickFields[0]).value = ids;
	Field(pickFields[1]).value = names;
}
function Choose(url, name, idField, nameField) {
	pickFields = [idField, nameField];
	var win = window.open(url, name, 'width=400,height=500,resizable=yes,scrollbars=yes');
	if (win) win.focus();
}
function ChooseDept() {
	Choose('../FrameWork/CommForm/CheCheckDept.aspx?pGetType=more&pChooseDept=' + encodeURIComponent(Field('Hd_DeptID').value),
		'ChooseDeptWin', 'Hd_DeptID', 'Tb_DeptName');
}
function ChooseRole() { Choose('chooseRole.aspx', 'ChooseRoleWin', 'Hd_RoleCode', 'Tb_RoleName'); }
function ChooseUser() {
	Choose('../FrameWork/CommForm/checheckuser.aspx?pGetType=more&pChooseUser=' + encodeURIComponent(Field('Hd_SysID').value),
		'ChooseUserWin', 'Hd_SysID', 'Tb_UserName');
}
function Clear(idField, nameField) { Field(idField).value = ''; Field(nameField).value = ''; }
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="Hd_IDValue" runat="server" />
<h3>共享个人文档</h3>
<gc:GcChooseDbGrid ID="Gcg_UserFiles" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="2">
	<Columns>
		<asp:BoundColumn DataField="SysID" HeaderText="编号" />
		<asp:BoundColumn DataField="FileImage" HeaderText="类型" />
		<asp:TemplateColumn HeaderText="文档名称">
			<ItemTemplate><%# Server.HtmlEncode(Convert.ToString(Eval("FileName"))) %></ItemTemplate>
		</asp:TemplateColumn>
		<asp:BoundColumn DataField="FileSize" HeaderText="大小(字节)" />
		<asp:BoundColumn DataField="CreateDate" HeaderText="上传时间" />
	</Columns>
</gc:GcChooseDbGrid>
<p>共享给(部门、角色、人员, 任一符合即可看到):</p>
<table cellspacing="0" cellpadding="3">
	<tr>
		<td>部门</td>
		<td><asp:TextBox ID="Tb_DeptName" runat="server" Columns="40" /><input type="hidden" id="Hd_DeptID" runat="server" /></td>
		<td><input type="button" value="选择..." onclick="ChooseDept()"> <input type="button" value="清除" onclick="Clear('Hd_DeptID', 'Tb_DeptName')"></td>
	</tr>
	<tr>
		<td>角色</td>
		<td><asp:TextBox ID="Tb_RoleName" runat="server" Columns="40" /><input type="hidden" id="Hd_RoleCode" runat="server" /></td>
		<td><input type="button" value="选择..." onclick="ChooseRole()"> <input type="button" value="清除" onclick="Clear('Hd_RoleCode', 'Tb_RoleName')"></td>
	</tr>
	<tr>
		<td>人员</td>
		<td><asp:TextBox ID="Tb_UserName" runat="server" Columns="40" /><input type="hidden" id="Hd_SysID" runat="server" /></td>
		<td><input type="button" value="选择..." onclick="ChooseUser()"> <input type="button" value="清除" onclick="Clear('Hd_SysID', 'Tb_UserName')"></td>
	</tr>
	<tr>
		<td></td>
		<td colspan="2"><asp:Button ID="Btn_Save" runat="server" Text="保存共享" OnClick="Btn_Save_Click" />
			<input type="button" value="关闭" onclick="window.close()"></td>
	</tr>
</table>
</form>
</body>
</html>
