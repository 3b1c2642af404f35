<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage_chooseuserdir" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>移动个人文档到其他目录</title>
<script type="text/javascript" src="../XmlTree/xmltree.js"></script>
<script type="text/javascript">
var tree;
function Field(id) { return document.getElementById(id); }
window.onload = function () {
	tree = new XmlTree('Div_Tree', 'radio');
	tree.load('UserTreeManage.aspx', function () { tree.setChecked(Field('Hd_BDirID').value); });
};
// Posts the chosen folder back; the page then records the move.
function ChooseDir() {
	var chosen = tree ? tree.getChecked() : [];
	if (chosen.length == 0) { alert('请选择要移动到的目录!'); return; }
	if (chosen[0].id == Field('Hd_BDirID').value) { alert('文档已经在这个目录中!'); return; }
	Field('Hd_EDirID').value = chosen[0].id;
	Field('Hd_Type').value = 'choose';
	Field('FrmChooseDir').submit();
}
// Called by the page once the move is recorded ('<SysID>@<from>@<to>'): show the document again.
function confirmClose(value) {
	var url = 'ShowUserFileDetail.aspx?pSysID=' + encodeURIComponent(value.split('@')[0]);
	if (window.opener && !window.opener.closed) { window.opener.location.href = url; window.close(); }
	else location.href = url;
}
</script>
</head>
<body>
<form id="FrmChooseDir" runat="server">
<input type="hidden" id="Hd_SysID" runat="server" />
<input type="hidden" id="Hd_BDirID" runat="server" />
<input type="hidden" id="Hd_EDirID" runat="server" />
<input type="hidden" id="Hd_Type" runat="server" />
<h3>移动文档到其他目录</h3>
<div id="Div_Tree"></div>
<p><input type="button" value="确定" onclick="ChooseDir()" /> <input type="button" value="取消" onclick="window.close()" /></p>
<asp:Label ID="Lab_OK" runat="server" />
</form>
</body>
</html>
