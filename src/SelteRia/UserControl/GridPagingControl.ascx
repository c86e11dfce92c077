<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="GridPagingControl.ascx.cs" Inherits="SelteRia.UserControl.GridPagingControl" %>
<asp:Panel ID="panel" runat="server" CssClass="paging">
    <asp:ImageButton ID="btnMoveFirst" runat="server" CommandArgument="first" ImageUrl="../images/First_Disabled.gif" ToolTip="第一页" Enabled="false" OnClick="MoveButton_Click" />
    <asp:ImageButton ID="btnMovePrevious" runat="server" CommandArgument="previous" ImageUrl="../images/Previous_Disabled.gif" ToolTip="上一页" Enabled="false" OnClick="MoveButton_Click" />
    <asp:DropDownList ID="dpdnPagaIndex" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dpdnPagaIndex_SelectedIndexChanged">
    </asp:DropDownList>
    <asp:Label ID="lbSeperator" runat="server" Text="/"></asp:Label>
    <asp:Label ID="lblCurrentPageValue" runat="server" Text="0"></asp:Label>
    <asp:Label ID="lblCurrentPageText" runat="server" Text="页"></asp:Label>
    <asp:ImageButton ID="btnMoveNext" runat="server" CommandArgument="next" ImageUrl="../images/Next_Disabled.gif" ToolTip="下一页" Enabled="false" OnClick="MoveButton_Click" />
    <asp:ImageButton ID="btnMoveLast" runat="server" CommandArgument="last" ImageUrl="../images/Last_Disabled.gif" ToolTip="最后一页" Enabled="false" OnClick="MoveButton_Click" />
    <asp:Label ID="lbTotalRecordCountText" runat="server" Text="共"></asp:Label>
    <asp:Label ID="lbTotalRecordCountValue" runat="server" Text="0"></asp:Label>
    <asp:Label ID="lblRecords" runat="server" Text="笔"></asp:Label>
</asp:Panel>
