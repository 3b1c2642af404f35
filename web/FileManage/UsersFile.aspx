<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.UsersFile" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>个人文档</title></head>
<frameset cols="200,*" frameborder="1">
	<frame name="treeframe" src="UserTree.aspx">
	<frame name="mainframe" src="QueryUserFile.aspx?pID=0">
</frameset>
</html>
