<%@ Page Title="登录" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="SelteRia.Account.Login" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>登录</h2>
    <p>请输入用户名和密码。没有帐户请先<asp:HyperLink ID="RegisterHyperLink" runat="server" EnableViewState="false">注册</asp:HyperLink>。</p>
    <asp:Login ID="LoginUser" runat="server" EnableViewState="false">
    </asp:Login>
</asp:Content>
