<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.CommForm.CheRadioDept" %>
<html>
<head>
<title>选择部门</title>
<script type="text/javascript" src="../../XmlTree/xmltree.js"></script>
<script type="text/javascript">
// Hands the chosen ids and names (comma lists) to pickBack(ids, names) of the window that opened this picker.
function confirmSelect(ids, names) {
	if (window.opener && window.opener.pickBack) window.opener.pickBack(ids, names);
	window.close();
}
var tree;
function choose() {
	var nodes = tree.getChecked(), ids = [], names = [];
	for (var i = 0; i < nodes.length; i++) { ids.push(nodes[i].id); names.push(nodes[i].text); }
	confirmSelect(ids.join(','), names.join(','));
}
window.onload = function () {
	tree = new XmlTree('Div_Tree', 'radio');
	tree.cascade = document.getElementById('Hd_GetType').value == 'all';
	tree.load('DeptTreeManage.aspx', function () { tree.setChecked(document.getElementById('Hd_DeptID').value); });
};
</script>
</head>
<body style="font-size:12px">
<form id="Form1" runat="server">
	<input type="hidden" id="Hd_GetType" runat="server">
	<input type="hidden" id="Hd_DeptID" runat="server">
	<div id="Div_Tree" style="margin:4px 0">...</div>
	<input type="button" value="确定" onclick="choose()">
	<input type="button" value="取消" onclick="window.close()">
	<asp:Label ID="Lab_OK" runat="server" />
</form>
</body>
</html>
