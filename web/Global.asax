<%@ Application Inherits="FileManage.Global" Language="C#" %>
