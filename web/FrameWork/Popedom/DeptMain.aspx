<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.DeptMain" %>
<html>
<head><title>组织机构</title></head>
<frameset cols="200,*">
	<frame name="treeframe" src="DeptTree.aspx">
	<frame name="mainframe" src="QueryDepts.aspx?pID=0">
</frameset>
</html>
