<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.ComForm.index" %>
<html>
<head><title>企业电子文档库系统</title></head>
<frameset rows="60,*" frameborder="0" border="0" framespacing="0">
	<frame name="topframe" src="FrmTop.aspx" scrolling="no" noresize>
	<frame name="desktop" src="DeskTop.aspx" scrolling="no">
</frameset>
</html>
