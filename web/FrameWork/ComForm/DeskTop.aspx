<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.ComForm.DeskTop" %>
<html>
<head><title>企业电子文档库系统</title></head>
<frameset id="Fs_Desk" cols="180,10,*" frameborder="0" border="0" framespacing="0">
	<frame name="leftframe" src="MenuTreeManage.aspx">
	<frame name="showhide" src="ShowHide.aspx" scrolling="no" noresize>
	<frameset rows="28,*" frameborder="0" border="0" framespacing="0">
		<frame name="titleframe" src="FrmTitle.aspx?FormName=DeskMain.aspx" scrolling="no" noresize>
		<frame name="mainframe" src="DeskMain.aspx">
	</frameset>
</frameset>
</html>
