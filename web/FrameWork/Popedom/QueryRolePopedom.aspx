<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.QueryRolePopedom" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.ChooseDbGrid" Assembly="NormeZa.Web.ChooseDbGrid" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.Pagination" Assembly="NormeZa.Web.Pagination" %>
<html>
<head>
<title>角色管理</title>
<script type="text/javascript">
// Shows tab n of tab group m (elements tab_m_1, tab_m_2, ...) and hides the others.
function showtab(m, n, count) {
	for (var i = 1, tab; (tab = document.getElementById('tab_' + m + '_' + i)); i++) tab.style.display = i == n ? '' : 'none';
}
</script>
</head>
<body style="font-size:12px">
<form id="FrmQueryRolePopedom" runat="server">
<p>角色管理 (角色: <asp:Label ID="Lab_IDValue" runat="server" />)</p>
<asp:Panel ID="Pnl_RoleList" runat="server">
	<p>
		<asp:DropDownList ID="DdR_QueryIf" runat="server">
			<asp:ListItem Value="RoleName">角色名称</asp:ListItem>
			<asp:ListItem Value="RoleCode">角色编号</asp:ListItem>
		</asp:DropDownList>
		<asp:DropDownList ID="DbR_QueryType" runat="server">
			<asp:ListItem Value="like">包含</asp:ListItem>
			<asp:ListItem Value="=">等于</asp:ListItem>
		</asp:DropDownList>
		<asp:TextBox ID="TbR_Query" runat="server" />
		<asp:Button ID="BtnR_Quy" runat="server" Text="查询" OnClick="BtnR_Quy_Click" />
		<asp:Button ID="Btn_AddRole" runat="server" Text="增加角色" CommandArgument="1" OnClick="Btn_AddRole_Click" />
		<asp:Button ID="Btn_DelRole" runat="server" Text="删除角色" CommandArgument="2" OnClick="Btn_DelRole_Click" />
		<asp:Button ID="Btn_ModRole" runat="server" Text="修改角色" CommandArgument="3" OnClick="Btn_ModRole_Click" />
	</p>
	<gc:GcChooseDbGrid ID="Gcg_RoleList" runat="server" CheckBoxType="ChkOne" AutoGenerateColumns="False" Width="100%">
		<Columns>
			<asp:BoundColumn DataField="RoleCode" HeaderText="角色编号" />
			<asp:BoundColumn DataField="RoleName" HeaderText="角色名称" />
			<asp:BoundColumn DataField="Remarks" HeaderText="备注" />
		</Columns>
	</gc:GcChooseDbGrid>
</asp:Panel>
<asp:Panel ID="Pnl_PdmList" runat="server">
	<p>
		<a href="javascript:showtab(1,1,3)">角色信息</a> |
		<a href="javascript:showtab(1,2,3)">角色权限</a> |
		<a href="javascript:showtab(1,3,3)">角色菜单</a>
	</p>
	<div id="tab_1_1">
		<table cellpadding="2">
			<tr><td>角色编号:</td><td><asp:TextBox ID="Tb_RoleCode" runat="server" ReadOnly="true" /></td></tr>
			<tr><td>角色名称:</td><td><asp:TextBox ID="Tb_RoleName" runat="server" ReadOnly="true" /></td></tr>
			<tr><td>备注:</td><td><asp:TextBox ID="Tb_Remarks" runat="server" ReadOnly="true" Width="400" /></td></tr>
		</table>
		<asp:Button ID="Btn_DelRole1" runat="server" Text="删除角色" CommandArgument="2" OnClick="Btn_DelRole1_Click" />
		<asp:Button ID="Btn_ModRole1" runat="server" Text="修改角色" CommandArgument="3" OnClick="Btn_ModRole1_Click" />
	</div>
	<div id="tab_1_2" style="display:none">
		<p>
			<asp:DropDownList ID="DdP_QueryIf" runat="server">
				<asp:ListItem Value="FormCaption">屏幕名称</asp:ListItem>
				<asp:ListItem Value="FormName">功能代码</asp:ListItem>
			</asp:DropDownList>
			<asp:DropDownList ID="DbP_QueryType" runat="server">
				<asp:ListItem Value="like">包含</asp:ListItem>
				<asp:ListItem Value="=">等于</asp:ListItem>
			</asp:DropDownList>
			<asp:TextBox ID="TbP_Query" runat="server" />
			<asp:Button ID="BtnP_Quy" runat="server" Text="查询" OnClick="BtnP_Quy_Click" />
			<asp:Button ID="Btn_AddPdm" runat="server" Text="增加权限" CommandArgument="4" OnClick="Btn_AddPdm_Click" />
			<asp:Button ID="Btn_DelPdm" runat="server" Text="删除权限" CommandArgument="5" OnClick="Btn_DelPdm_Click" />
			<asp:Button ID="Btn_ModPdm" runat="server" Text="修改权限" CommandArgument="6" OnClick="Btn_ModPdm_Click" />
		</p>
		<gc:GcChooseDbGrid ID="Gcg_RolePdmList" runat="server" CheckBoxType="ChkOne" AutoGenerateColumns="False" Width="100%">
			<Columns>
				<asp:BoundColumn DataField="RoleCode" HeaderText="角色编号" />
				<asp:BoundColumn DataField="RoleName" HeaderText="角色名称" />
				<asp:BoundColumn DataField="FormName" HeaderText="功能代码" />
				<asp:BoundColumn DataField="FormCaption" HeaderText="屏幕名称" />
				<asp:BoundColumn DataField="Property" HeaderText="权限" />
			</Columns>
		</gc:GcChooseDbGrid>
		<gc:GcPagination ID="Gpn_RolePdmList" runat="server" PageSize="10" />
	</div>
	<div id="tab_1_3" style="display:none">
		<p>
			<asp:DropDownList ID="DdM_QueryIf" runat="server">
				<asp:ListItem Value="MenuID">菜单编号</asp:ListItem>
				<asp:ListItem Value="URL">URL</asp:ListItem>
				<asp:ListItem Value="FormName">功能代码</asp:ListItem>
			</asp:DropDownList>
			<asp:DropDownList ID="DbM_QueryType" runat="server">
				<asp:ListItem Value="like">包含</asp:ListItem>
				<asp:ListItem Value="=">等于</asp:ListItem>
			</asp:DropDownList>
			<asp:TextBox ID="TbM_Query" runat="server" />
			<asp:Button ID="BtnM_Quy" runat="server" Text="查询" OnClick="BtnM_Quy_Click" />
			<asp:Button ID="Btn_AddMenu" runat="server" Text="增加菜单" CommandArgument="7" OnClick="Btn_AddMenu_Click" />
			<asp:Button ID="Btn_DelMenu" runat="server" Text="删除菜单" CommandArgument="8" OnClick="Btn_DelMenu_Click" />
			<asp:Button ID="Btn_ModMenu" runat="server" Text="修改菜单" CommandArgument="9" OnClick="Btn_ModMenu_Click" />
		</p>
		<gc:GcChooseDbGrid ID="Gcg_UserTree" runat="server" CheckBoxType="ChkOne" AutoGenerateColumns="False" Width="100%">
			<Columns>
				<asp:BoundColumn DataField="RoleCode" HeaderText="角色编号" />
				<asp:BoundColumn DataField="RoleName" HeaderText="角色名称" />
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
