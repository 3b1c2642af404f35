<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.ChooseForm" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.ChooseDbGrid" Assembly="NormeZa.Web.ChooseDbGrid" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.Pagination" Assembly="NormeZa.Web.Pagination" %>
<html>
<head>
<title>选择屏幕</title>
<script type="text/javascript">
// Hands the chosen value (cell texts decoded, blank cells empty) to the pickBack function of the window that
// opened this picker, and closes it.
function confirmSelect(v) {
	var t = document.createElement("textarea");
	t.innerHTML = v;
	if (window.opener && window.opener.pickBack) window.opener.pickBack(t.value.replace(/\u00a0/g, ""));
	window.close();
}
</script>
</head>
<body style="font-size:12px">
<form id="FrmChooseForm" runat="server">
	<p>
		<asp:DropDownList ID="Dd_Modul" runat="server" AppendDataBoundItems="true">
			<asp:ListItem Value="">全部模块</asp:ListItem>
		</asp:DropDownList>
		<asp:DropDownList ID="Dd_QueryIf" runat="server">
			<asp:ListItem Value="FormCaption">屏幕名称</asp:ListItem>
			<asp:ListItem Value="FormName">功能代码</asp:ListItem>
		</asp:DropDownList>
		<asp:DropDownList ID="Db_QueryType" runat="server">
			<asp:ListItem Value="like">包含</asp:ListItem>
			<asp:ListItem Value="=">等于</asp:ListItem>
		</asp:DropDownList>
		<asp:TextBox ID="Tb_Query" runat="server" />
		<asp:Button ID="Btn_Quy" runat="server" Text="查询" OnClick="Btn_Quy_Click" />
	</p>
	<gc:GcChooseDbGrid ID="Gcg_Form" runat="server" CheckBoxType="ChkOne" AutoGenerateColumns="False" Width="100%">
		<Columns>
			<asp:BoundColumn DataField="FormName" HeaderText="功能代码" />
			<asp:BoundColumn DataField="FormCaption" HeaderText="屏幕名称" />
			<asp:BoundColumn DataField="ModulName" HeaderText="模块" />
		</Columns>
	</gc:GcChooseDbGrid>
	<gc:GcPagination ID="Gpn_Form" runat="server" PageSize="10" />
	<asp:Button ID="Btn_OK" runat="server" Text="确定" OnClick="Btn_OK_Click" />
	<input type="button" value="取消" onclick="window.close()">
	<asp:Label ID="Lab_OK" runat="server" />
</form>
</body>
</html>
