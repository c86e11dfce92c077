<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MasterFunctionControlBar.ascx.cs" Inherits="SelteRia.UserControl.MasterFunctionControlBar1" %>
<asp:Panel ID="panel" runat="server">
    <asp:Label ID="lblFunctionTitle" runat="server"></asp:Label>
    <asp:Label ID="Label1" runat="server" Text="显示笔数"></asp:Label>
    <asp:DropDownList ID="ddlTopN" runat="server">
        <asp:ListItem>10</asp:ListItem>
        <asp:ListItem>15</asp:ListItem>
        <asp:ListItem>50</asp:ListItem>
        <asp:ListItem>100</asp:ListItem>
    </asp:DropDownList>
    <asp:ImageButton ID="btnQuery" runat="server" ImageUrl="~/Images/Toolbar-Query_Enable.png" ToolTip="查询" />
    <asp:ImageButton ID="btnAdd" runat="server" ImageUrl="~/Images/Toolbar-Add_Enable.png" ToolTip="新增" />
    <asp:ImageButton ID="btnOK" runat="server" ImageUrl="~/Images/Toolbar-Excute_Enable.png" ToolTip="执行" />
    <asp:ImageButton ID="btnHideShow" runat="server" ImageUrl="~/Image/Toolbar-HideShow.png" ToolTip="隐藏/显示条件" />
    <asp:ImageButton ID="btnEdit" runat="server" ImageUrl="~/Images/Toolbar-Edit_Enable.png" ToolTip="编辑" />
    <asp:ImageButton ID="btnSave" runat="server" ImageUrl="~/Image/Toolbar-Save_Enable.png" ToolTip="保存" />
    <asp:ImageButton ID="btnExcel" runat="server" ImageUrl="~/Image/Toolbar-Excel.png" ToolTip="导出Excel" />
    <asp:ImageButton ID="btnDisable" runat="server" ImageUrl="~/Images/Toolbar-Disable_Enable.png" ToolTip="停用" />
    <asp:ImageButton ID="btnDelete" runat="server" ImageUrl="~/Images/Toolbar-Del_Enable.png" ToolTip="删除" />
    <asp:ImageButton ID="btnPrint" runat="server" ImageUrl="~/Image/Toolbar-Print_Enable.png" ToolTip="打印" />
    <asp:ImageButton ID="btnExit" runat="server" ImageUrl="~/Image/Toolbar-Exit.png" ToolTip="退出" />
    <asp:ImageButton ID="btnHelp" runat="server" ImageUrl="~/Image/Toolbar-Help_Enable.png" ToolTip="帮助" />
</asp:Panel>
