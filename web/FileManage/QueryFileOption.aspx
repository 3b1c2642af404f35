<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.QueryFileOption" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.ChooseDbGrid" Assembly="NormeZa.Web.ChooseDbGrid" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.Pagination" Assembly="NormeZa.Web.Pagination" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>文档设置</title>
<script type="text/javascript">
// Checks the new-setting form before it is posted.
function VerifyInput() {
	var space = document.getElementById('Tb_UserSpace').value, size = document.getElementById('Tb_FileSize').value;
	if (!/^\d+$/.test(space)) { alert('个人空间请输入整数(M)!'); return false; }
	if (!/^\d+$/.test(size)) { alert('文件大小请输入整数(M)!'); return false; }
	return true;
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<h3>文档上传设置(按角色)</h3>
<table cellspacing="0" cellpadding="3">
	<tr>
		<td>角色</td>
		<td><asp:DropDownList ID="Dd_Role" runat="server" /></td>
		<td>个人空间(M)</td>
		<td><asp:TextBox ID="Tb_UserSpace" runat="server" Columns="6" />
			<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="Tb_UserSpace" ValidationExpression="\d+" ErrorMessage="请输入整数" Display="Dynamic" /></td>
		<td>文件大小(M)</td>
		<td><asp:TextBox ID="Tb_FileSize" runat="server" Columns="6" />
			<asp:RegularExpressionValidator ID="Regularexpressionvalidator2" runat="server" ControlToValidate="Tb_FileSize" ValidationExpression="\d+" ErrorMessage="请输入整数" Display="Dynamic" /></td>
		<td><asp:CheckBox ID="Cb_UpLoadComm" runat="server" Text="可上传企业文档" /></td>
		<td><asp:CheckBox ID="Cb_UpLoadUser" runat="server" Text="可使用个人文档" /></td>
		<td><asp:Button ID="Btn_Save" runat="server" Text="增加" OnClick="Btn_Save_Click" /></td>
	</tr>
</table>
<p>未注册的软件: 个人空间固定为 100M, 文件大小固定为 2M (上传时每个文件最大 100K)。</p>
<gc:GcChooseDbGrid ID="Gcg_Config" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="2"
	OnEditCommand="Edit" OnUpdateCommand="Update" OnCancelCommand="Cancel" OnDeleteCommand="Delete" OnItemDataBound="Gcg_Config_ItemDataBound">
	<Columns>
		<asp:TemplateColumn HeaderText="角色">
			<ItemTemplate><%# Server.HtmlEncode(Convert.ToString(Eval("RoleName"))) %></ItemTemplate>
			<EditItemTemplate><asp:DropDownList ID="Dd_RoleEdit" runat="server" /></EditItemTemplate>
		</asp:TemplateColumn>
		<asp:TemplateColumn HeaderText="个人空间(M)">
			<ItemTemplate><%# Eval("UserSpace") %></ItemTemplate>
			<EditItemTemplate><asp:TextBox ID="Tb_UserSpace" runat="server" Columns="6" Text='<%# Eval("UserSpace") %>' /></EditItemTemplate>
		</asp:TemplateColumn>
		<asp:TemplateColumn HeaderText="文件大小(M)">
			<ItemTemplate><%# Eval("FileSize") %></ItemTemplate>
			<EditItemTemplate><asp:TextBox ID="Tb_FileSize" runat="server" Columns="6" Text='<%# Eval("FileSize") %>' /></EditItemTemplate>
		</asp:TemplateColumn>
		<asp:TemplateColumn HeaderText="上传企业文档">
			<ItemTemplate><%# Convert.ToString(Eval("UpLoadComm")) == "true" ? "是" : "否" %></ItemTemplate>
			<EditItemTemplate><asp:CheckBox ID="Chk_UpLoadComm" runat="server" Checked='<%# Convert.ToString(Eval("UpLoadComm")) == "true" %>' /></EditItemTemplate>
		</asp:TemplateColumn>
		<asp:TemplateColumn HeaderText="使用个人文档">
			<ItemTemplate><%# Convert.ToString(Eval("UpLoadUser")) == "true" ? "是" : "否" %></ItemTemplate>
			<EditItemTemplate><asp:CheckBox ID="Chk_UpLoadUser" runat="server" Checked='<%# Convert.ToString(Eval("UpLoadUser")) == "true" %>' /></EditItemTemplate>
		</asp:TemplateColumn>
		<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" HeaderText="修改" />
		<asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" />
		<asp:BoundColumn DataField="RoleCode" HeaderText="角色代码" ReadOnly="True" />
	</Columns>
</gc:GcChooseDbGrid>
<gc:GcPagination ID="Gpn_Config" runat="server" PageSize="10" OnPageChanged="Gpn_Config_PageChanged" />
</form>
</body>
</html>
