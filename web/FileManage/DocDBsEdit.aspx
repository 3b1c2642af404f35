<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.DocDBsEdit" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>企业文档库</title>
<script type="text/javascript">
// The pickers hand their choice back through pickBack(ids, names) and close.
function OpenPicker(url, name, onChosen) {
	window.pickBack = onChosen;
	window.open(url, name, 'width=320,height=480,resizable=yes,scrollbars=yes');
}
function ChooseAuditer() {
	OpenPicker('../FrameWork/CommForm/checheckuser.aspx?pGetType=more&pChooseUser=' + encodeURIComponent(document.getElementById('Hd_Auditer').value), 'ChooseUserWin',
		function (ids, names) { document.getElementById('Hd_Auditer').value = ids; document.getElementById('Tb_Auditer').value = names; });
}
function ChooseReadDept() {
	OpenPicker('../FrameWork/CommForm/CheCheckDept.aspx?pGetType=more&pChooseDept=' + encodeURIComponent(document.getElementById('Hd_ReadDept').value), 'ChooseDeptWin',
		function (ids, names) { document.getElementById('Hd_ReadDept').value = ids; document.getElementById('Tb_ReadDept').value = names; });
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<span style="display:none"><asp:Label ID="Lab_DocID" runat="server" /><asp:Label ID="Lab_DisplayType" runat="server" /></span>
<input type="hidden" id="Hd_Auditer" runat="server" />
<input type="hidden" id="Hd_ReadDept" runat="server" />
<h3>企业文档库</h3>
<table cellpadding="3">
	<tr>
		<td>编号</td>
		<td><asp:TextBox ID="Tb_DocID" runat="server" MaxLength="3" Columns="6" />
			<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="Tb_DocID" ErrorMessage="编号不能为空" Display="Dynamic" /></td>
	</tr>
	<tr>
		<td>类型</td>
		<td><asp:DropDownList ID="Dd_DocType" runat="server">
				<asp:ListItem Value="11">需审核文档</asp:ListItem>
				<asp:ListItem Value="12">公开文档</asp:ListItem>
			</asp:DropDownList></td>
	</tr>
	<tr>
		<td>名称</td>
		<td><asp:TextBox ID="Tb_Title" runat="server" MaxLength="100" Columns="40" />
			<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Tb_Title" ErrorMessage="名称不能为空" Display="Dynamic" /></td>
	</tr>
	<tr>
		<td>审核人</td>
		<td><asp:TextBox ID="Tb_Auditer" runat="server" Columns="40" />
			<input type="button" value="选择..." onclick="ChooseAuditer()" />
			<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="Tb_Auditer" ErrorMessage="请选择审核人" Display="Dynamic" /></td>
	</tr>
	<tr>
		<td>阅读部门</td>
		<td><asp:TextBox ID="Tb_ReadDept" runat="server" Columns="40" />
			<input type="button" value="选择..." onclick="ChooseReadDept()" />
			<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="Tb_ReadDept" ErrorMessage="请选择阅读部门" Display="Dynamic" /></td>
	</tr>
	<tr>
		<td>说明</td>
		<td><asp:TextBox ID="Tb_Remark" runat="server" MaxLength="200" Columns="40" /></td>
	</tr>
	<tr>
		<td>创建人</td>
		<td><asp:TextBox ID="Tb_Creater" runat="server" ReadOnly="true" /> <asp:TextBox ID="Tb_CreateDate" runat="server" ReadOnly="true" /></td>
	</tr>
	<tr>
		<td>修改人</td>
		<td><asp:TextBox ID="Tb_Modifyer" runat="server" ReadOnly="true" /> <asp:TextBox ID="Tb_ModifyDate" runat="server" ReadOnly="true" /></td>
	</tr>
	<tr>
		<td></td>
		<td><asp:Button ID="Btn_Save" runat="server" Text="保存" OnClick="Btn_Save_Click" />
			<input type="button" value="返回" onclick="location.href='QueryCommFile.aspx?pType=0&amp;pID=0'" /></td>
	</tr>
</table>
</form>
</body>
</html>
