<%@ Application Codebehind="Global.asax.cs" Inherits="SelteRia.Global" Language="C#" %>
