<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.PopedomList" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.ChooseDbGrid" Assembly="NormeZa.Web.ChooseDbGrid" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.Pagination" Assembly="NormeZa.Web.Pagination" %>
<html>
<head>
<title>屏幕按钮</title>
<script type="text/javascript">
// Shows tab n of tab group m (elements tab_m_1, tab_m_2, ...) and hides the others.
function showtab(m, n, count) {
	for (var i = 1, tab; (tab = document.getElementById('tab_' + m + '_' + i)); i++) tab.style.display = i == n ? '' : 'none';
}
</script>
</head>
<body style="font-size:12px">
<form id="FrmPopedomList" runat="server">
<p>屏幕按钮 (<asp:Label ID="Lab_IDValue" runat="server" />)</p>
<asp:Panel ID="Pnl_PdmList" runat="server">
	<p>
		<asp:DropDownList ID="Dd_QueryIf" runat="server">
			<asp:ListItem Value="FormCaption">屏幕名称</asp:ListItem>
			<asp:ListItem Value="FormName">功能代码</asp:ListItem>
			<asp:ListItem Value="ModulName">模块</asp:ListItem>
		</asp:DropDownList>
		<asp:DropDownList ID="Db_QueryType" runat="server">
			<asp:ListItem Value="like">包含</asp:ListItem>
			<asp:ListItem Value="=">等于</asp:ListItem>
		</asp:DropDownList>
		<asp:TextBox ID="Tb_Query" runat="server" />
		<asp:Button ID="Btn_Quy" runat="server" Text="查询" OnClick="Btn_Quy_Click" />
		<asp:Button ID="Btn_AddPdm" runat="server" Text="增加屏幕" CommandArgument="1" OnClick="Btn_AddPdm_Click" />
		<asp:Button ID="Btn_DelPdm" runat="server" Text="删除屏幕" CommandArgument="2" OnClick="Btn_DelPdm_Click" />
		<asp:Button ID="Btn_ModPdm" runat="server" Text="修改屏幕" CommandArgument="3" OnClick="Btn_ModPdm_Click" />
	</p>
	<gc:GcChooseDbGrid ID="Gcg_Popedom" runat="server" CheckBoxType="ChkOne" AutoGenerateColumns="False" Width="100%">
		<Columns>
			<asp:BoundColumn DataField="FormName" HeaderText="功能代码" />
			<asp:BoundColumn DataField="FormCaption" HeaderText="屏幕名称" />
			<asp:BoundColumn DataField="ModulName" HeaderText="模块" />
			<asp:BoundColumn DataField="Remarks" HeaderText="备注" />
		</Columns>
	</gc:GcChooseDbGrid>
	<gc:GcPagination ID="Gpn_Popedom" runat="server" PageSize="10" />
</asp:Panel>
<asp:Panel ID="Pnl_BtnList" runat="server">
	<p>
		<a href="javascript:showtab(1,1,2)">屏幕信息</a> |
		<a href="javascript:showtab(1,2,2)">屏幕按钮</a>
	</p>
	<div id="tab_1_1">
		<table cellpadding="2">
			<tr><td>功能代码:</td><td><asp:TextBox ID="Tb_FormName" runat="server" ReadOnly="true" Width="300" /></td></tr>
			<tr><td>屏幕名称:</td><td><asp:TextBox ID="Tb_FormCaption" runat="server" ReadOnly="true" /></td></tr>
			<tr><td>模块:</td><td><asp:TextBox ID="Tb_ModulName" runat="server" ReadOnly="true" /></td></tr>
			<tr><td>备注:</td><td><asp:TextBox ID="Tb_Remarks" runat="server" ReadOnly="true" Width="300" /></td></tr>
		</table>
		<asp:Button ID="Btn_DelPdm1" runat="server" Text="删除屏幕" CommandArgument="2" OnClick="Btn_DelPdm1_Click" />
		<asp:Button ID="Btn_ModPdm1" runat="server" Text="修改屏幕" CommandArgument="3" OnClick="Btn_ModPdm1_Click" />
	</div>
	<div id="tab_1_2" style="display:none">
		<asp:Button ID="Btn_AddBtn" runat="server" Text="增加按钮" CommandArgument="4" OnClick="Btn_AddBtn_Click" />
		<asp:Button ID="Btn_delBtn" runat="server" Text="删除按钮" CommandArgument="5" OnClick="Btn_delBtn_Click" />
		<asp:Button ID="Btn_ModBtn" runat="server" Text="修改按钮" CommandArgument="6" OnClick="Btn_ModBtn_Click" />
		<gc:GcChooseDbGrid ID="Gcg_Btn" runat="server" CheckBoxType="ChkOne" AutoGenerateColumns="False" Width="100%">
			<Columns>
				<asp:BoundColumn DataField="FormName" HeaderText="功能代码" />
				<asp:BoundColumn DataField="FormCaption" HeaderText="屏幕名称" />
				<asp:BoundColumn DataField="ActionCode" HeaderText="按钮编号" />
				<asp:BoundColumn DataField="ActionCaption" HeaderText="按钮名称" />
				<asp:BoundColumn DataField="Remarks" HeaderText="备注" />
			</Columns>
		</gc:GcChooseDbGrid>
	</div>
</asp:Panel>
<asp:Label ID="Lab_Script" runat="server" EnableViewState="false" />
</form>
</body>
</html>
