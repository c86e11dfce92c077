<%@ Page Title="修改密码" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="ChangePasswordSuccess.aspx.cs" Inherits="SelteRia.Account.ChangePasswordSuccess" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>修改密码</h2>
    <p>您的密码已修改成功。</p>
</asp:Content>
