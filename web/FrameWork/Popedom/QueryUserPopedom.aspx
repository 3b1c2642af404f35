<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.QueryUserPopedom" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.ChooseDbGrid" Assembly="NormeZa.Web.ChooseDbGrid" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.Pagination" Assembly="NormeZa.Web.Pagination" %>
<html>
<head>
<title>用户管理</title>
<script type="text/javascript">
// Shows tab n of tab group m (elements tab_m_1, tab_m_2, ...) and hides the others.
function showtab(m, n, count) {
	for (var i = 1, tab; (tab = document.getElementById('tab_' + m + '_' + i)); i++) tab.style.display = i == n ? '' : 'none';
}
</script>
</head>
<body style="font-size:12px">
<form id="FrmQueryUserPopedom" runat="server">
<p>用户管理 (用户: <asp:Label ID="Lab_IDValue" runat="server" />)</p>
<asp:Panel ID="Pnl_RoleList" runat="server">
	<p>
		<asp:DropDownList ID="DdR_QueryIf" runat="server">
			<asp:ListItem Value="pu.UserName">用户名称</asp:ListItem>
			<asp:ListItem Value="pu.UserID">用户帐号</asp:ListItem>
			<asp:ListItem Value="pu.DepartName">部门</asp:ListItem>
			<asp:ListItem Value="pr.RoleName">角色</asp:ListItem>
		</asp:DropDownList>
		<asp:DropDownList ID="DbR_QueryType" runat="server">
			<asp:ListItem Value="like">包含</asp:ListItem>
			<asp:ListItem Value="=">等于</asp:ListItem>
		</asp:DropDownList>
		<asp:TextBox ID="TbR_Query" runat="server" />
		<asp:Button ID="Btn_AddUser" runat="server" Text="增加用户" CommandArgument="1" OnClick="Btn_AddUser_Click" />
		<asp:Button ID="Btn_DelUser" runat="server" Text="删除用户" CommandArgument="2" OnClick="Btn_DelUser_Click" />
		<asp:Button ID="Btn_ModUser" runat="server" Text="修改用户" CommandArgument="3" OnClick="Btn_ModUser_Click" />
	</p>
	<gc:GcChooseDbGrid ID="Gcg_UserList" runat="server" CheckBoxType="ChkOne" AutoGenerateColumns="False" Width="100%">
		<Columns>
			<asp:BoundColumn DataField="UserID" HeaderText="用户帐号" />
			<asp:BoundColumn DataField="UserName" HeaderText="用户名称" />
			<asp:BoundColumn DataField="DepartName" HeaderText="部门" />
			<asp:BoundColumn DataField="PositionName" HeaderText="职务" />
			<asp:BoundColumn DataField="RoleName" HeaderText="角色" />
			<asp:BoundColumn DataField="Enable" HeaderText="有效" />
		</Columns>
	</gc:GcChooseDbGrid>
</asp:Panel>
<asp:Panel ID="Pnl_PdmList" runat="server">
	<p>
		<a href="javascript:showtab(1,1,3)">用户信息</a> |
		<a href="javascript:showtab(1,2,3)">附加权限</a> |
		<a href="javascript:showtab(1,3,3)">附加菜单</a>
	</p>
	<div id="tab_1_1">
		<table cellpadding="2">
			<tr><td>用户帐号:</td><td><asp:TextBox ID="Tb_UserID" runat="server" ReadOnly="true" /></td>
				<td>用户名称:</td><td><asp:TextBox ID="Tb_UserName" runat="server" ReadOnly="true" /></td></tr>
			<tr><td>系统编号:</td><td><asp:TextBox ID="Tb_SysID" runat="server" ReadOnly="true" /></td>
				<td>状态:</td><td><asp:TextBox ID="Tb_Enable" runat="server" ReadOnly="true" /></td></tr>
			<tr><td>部门:</td><td><asp:TextBox ID="Tb_DepartNo" runat="server" ReadOnly="true" Width="60" /> <asp:TextBox ID="Tb_DepartName" runat="server" ReadOnly="true" /></td>
				<td>职务:</td><td><asp:TextBox ID="Tb_PositionNo" runat="server" ReadOnly="true" Width="60" /> <asp:TextBox ID="Tb_PositionName" runat="server" ReadOnly="true" /></td></tr>
			<tr><td>角色:</td><td><asp:TextBox ID="Tb_RoleCode" runat="server" ReadOnly="true" Width="60" /> <asp:TextBox ID="Tb_RoleName" runat="server" ReadOnly="true" /></td>
				<td>密码:</td><td><asp:TextBox ID="Tb_Password" runat="server" TextMode="Password" ReadOnly="true" /></td></tr>
			<tr><td>备注:</td><td colspan="3"><asp:TextBox ID="Tb_Remarks" runat="server" ReadOnly="true" Width="400" /></td></tr>
		</table>
		<asp:Button ID="Btn_DelUser1" runat="server" Text="删除用户" CommandArgument="2" OnClick="Btn_DelUser1_Click" />
		<asp:Button ID="Btn_ModUser1" runat="server" Text="修改用户" CommandArgument="3" OnClick="Btn_ModUser1_Click" />
	</div>
	<div id="tab_1_2" style="display:none">
		<asp:Button ID="Btn_AddPdm" runat="server" Text="增加权限" CommandArgument="4" OnClick="Btn_AddPdm_Click" />
		<asp:Button ID="Btn_DelPdm" runat="server" Text="删除权限" CommandArgument="5" OnClick="Btn_DelPdm_Click" />
		<asp:Button ID="Btn_ModPdm" runat="server" Text="修改权限" CommandArgument="6" OnClick="Btn_ModPdm_Click" />
		<gc:GcChooseDbGrid ID="Gcg_UserPdmList" runat="server" CheckBoxType="ChkOne" AutoGenerateColumns="False" Width="100%">
			<Columns>
				<asp:BoundColumn DataField="UserID" HeaderText="用户帐号" />
				<asp:BoundColumn DataField="UserName" HeaderText="用户名称" />
				<asp:BoundColumn DataField="FormName" HeaderText="功能代码" />
				<asp:BoundColumn DataField="FormCaption" HeaderText="屏幕名称" />
				<asp:BoundColumn DataField="Property" HeaderText="权限" />
			</Columns>
		</gc:GcChooseDbGrid>
		<gc:GcPagination ID="Gpn_UserPdmList" runat="server" PageSize="10" />
	</div>
	<div id="tab_1_3" style="display:none">
		<asp:Button ID="Btn_TreeAdd" runat="server" Text="增加菜单" CommandArgument="7" OnClick="Btn_TreeAdd_Click" />
		<asp:Button ID="Btn_TreeDel" runat="server" Text="删除菜单" CommandArgument="8" OnClick="Btn_TreeDel_Click" />
		<asp:Button ID="Btn_TreeMod" runat="server" Text="修改菜单" CommandArgument="9" OnClick="Btn_TreeMod_Click" />
		<gc:GcChooseDbGrid ID="Gcg_UserTree" runat="server" CheckBoxType="ChkOne" AutoGenerateColumns="False" Width="100%">
			<Columns>
				<asp:BoundColumn DataField="UserID" HeaderText="用户帐号" />
				<asp:BoundColumn DataField="UserName" HeaderText="用户名称" />
				<asp:BoundColumn DataField="MenuID" HeaderText="菜单编号" />
				<asp:BoundColumn DataField="URL" HeaderText="URL" />
				<asp:BoundColumn DataField="FormName" HeaderText="功能代码" />
				<asp:BoundColumn DataField="Visible" HeaderText="可见" />
			</Columns>
		</gc:GcChooseDbGrid>
		<gc:GcPagination ID="Gpn_UserTree" runat="server" PageSize="10" />
	</div>
</asp:Panel>
<asp:Label ID="Lab_Script" runat="server" EnableViewState="false" />
</form>
</body>
</html>
