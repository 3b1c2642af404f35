<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.ChooseModul" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.ChooseDbGrid" Assembly="NormeZa.Web.ChooseDbGrid" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.Pagination" Assembly="NormeZa.Web.Pagination" %>
<html>
<head>
<title>选择模块</title>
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
<form id="FrmChooseModul" runat="server">
	<p>选择模块:</p>
	<gc:GcChooseDbGrid ID="Gcg_Modul" runat="server" CheckBoxType="ChkOne" AutoGenerateColumns="False" Width="100%">
		<Columns>
			<asp:BoundColumn DataField="ModulName" HeaderText="模块名称" />
		</Columns>
	</gc:GcChooseDbGrid>
	<gc:GcPagination ID="Gpn_Modul" runat="server" PageSize="10" />
	<asp:Button ID="Btn_OK" runat="server" Text="确定" OnClick="Btn_OK_Click" />
	<input type="button" value="取消" onclick="window.close()">
	<asp:Label ID="Lab_OK" runat="server" />
</form>
</body>
</html>
