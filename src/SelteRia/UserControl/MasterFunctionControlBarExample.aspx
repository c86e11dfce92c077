<%@ Page Title="工具栏示例" Language="C#" MasterPageFile="~/SiteMaster.Master" %>
<%@ Register Src="~/UserControl/MasterFunctionControlBar.ascx" TagPrefix="uc" TagName="MasterFunctionControlBar" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <uc:MasterFunctionControlBar ID="toolbar" runat="server" FunctionTitleText="工具栏示例：保存按钮停用" SaveButtonEnable="false" />
</asp:Content>
