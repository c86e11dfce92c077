<%@ Page Title="无权限" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="ErrorPage.aspx.cs" Inherits="SelteRia.Report.ErrorPage" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>您没有访问该报表的权限，请联系系统管理员。</h2>
</asp:Content>
