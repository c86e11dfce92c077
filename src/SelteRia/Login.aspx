<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="SelteRia.Login" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>SelteRia 生产报表 登录</title>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr>
            <td id="tdMain" runat="server">
                <table>
                    <tr>
                        <td><asp:Label ID="lblUserName" runat="server" Text="用户名" AssociatedControlID="UserName"></asp:Label></td>
                        <td><asp:TextBox ID="UserName" runat="server"></asp:TextBox></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblPassword" runat="server" Text="密码" AssociatedControlID="Password"></asp:Label></td>
                        <td><asp:TextBox ID="Password" runat="server" TextMode="Password"></asp:TextBox></td>
                    </tr>
                    <tr>
                        <td>语言</td>
                        <td>
                            <asp:DropDownList ID="ddlLanguage" runat="server">
                                <asp:ListItem Value="zh-CN">中文</asp:ListItem>
                                <asp:ListItem Value="en-us">English</asp:ListItem>
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td colspan="2">
                            <asp:Button ID="btnLoginIn" runat="server" Text="登录" OnClick="btnLoginIn_Click" />
                            <asp:Label ID="FailureText" runat="server" ForeColor="Red"></asp:Label>
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
    </table>
    </form>
</body>
</html>
