<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.DocDirsEdit" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>企业文档目录</title>
<script type="text/javascript">
// The department picker hands its choice back through pickBack(ids, names) and closes.
function ChooseReadDept() {
	window.pickBack = function (ids, names) { document.getElementById('Hd_ReadDept').value = ids; document.getElementById('Tb_ReadDept').value = names; };
	window.open('../FrameWork/CommForm/CheCheckDept.aspx?pGetType=more&pChooseDept=' + encodeURIComponent(document.getElementById('Hd_ReadDept').value),
		'ChooseDeptWin', 'width=320,height=480,resizable=yes,scrollbars=yes');
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<span style="display:none"><asp:Label ID="Lab_DirID" runat="server" /><asp:Label ID="Lab_DocID" runat="server" /><asp:Label ID="Lab_DisplayType" runat="server" /></span>
<input type="hidden" id="Hd_DirID" runat="server" />
<input type="hidden" id="Hd_Type" runat="server" />
<input type="hidden" id="Hd_ReadDept" runat="server" />
<h3>企业文档目录</h3>
<table cellpadding="3">
	<tr>
		<td>文档库</td>
		<td><asp:TextBox ID="Tb_DocName" runat="server" ReadOnly="true" Columns="40" />
			<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="Tb_DocName" ErrorMessage="没有文档库" Display="Dynamic" /></td>
	</tr>
	<tr>
		<td>目录编号</td>
		<td><asp:TextBox ID="Tb_DirID" runat="server" MaxLength="10" Columns="12" />
			<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Tb_DirID" ErrorMessage="没有目录编号" Display="Dynamic" /></td>
	</tr>
	<tr>
		<td>上级目录</td>
		<td><asp:TextBox ID="Tb_ParentName" runat="server" ReadOnly="true" Columns="40" />
			<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="Tb_ParentName" ErrorMessage="没有上级目录" Display="Dynamic" /></td>
	</tr>
	<tr>
		<td>目录名称</td>
		<td><asp:TextBox ID="Tb_DirName" runat="server" MaxLength="50" Columns="40" />
			<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="Tb_DirName" ErrorMessage="目录名称不能为空" Display="Dynamic" /></td>
	</tr>
	<tr>
		<td>阅读部门</td>
		<td><asp:TextBox ID="Tb_ReadDept" runat="server" Columns="40" />
			<input type="button" value="选择..." onclick="ChooseReadDept()" />
			<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="Tb_ReadDept" ErrorMessage="请选择阅读部门" Display="Dynamic" /></td>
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
			<input type="button" value="返回" onclick="history.back()" /></td>
	</tr>
</table>
</form>
</body>
</html>
