<%@ Page Title="SelteRia 生产报表" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="SelteRia._Default" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>欢迎使用生产报表系统，请从菜单选择报表。</h2>
</asp:Content>
