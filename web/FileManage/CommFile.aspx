<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.CommFile" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>企业文档</title>
</head>
<frameset cols="200,*" frameborder="1">
	<frame name="treeframe" src="CommTree.aspx">
	<frame name="mainframe" src="QueryCommFile.aspx?pID=0">
</frameset>
</html>
