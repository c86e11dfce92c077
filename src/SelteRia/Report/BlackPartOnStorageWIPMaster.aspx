<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="BlackPartOnStorageWIPMaster.aspx.cs" Inherits="SelteRia.Report.BlackPartOnStorageWIPMaster" %>
<%@ Register Src="~/UserControl/GridPagingControl.ascx" TagName="GridPagingControl" TagPrefix="uc1" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel4" runat="server">
        <ContentTemplate>
            <div class="toolbar">
                <asp:Label ID="lblFunctionTitle" runat="server" CssClass="title"></asp:Label>
                <asp:ImageButton ID="ImgBtnQuery" runat="server" ImageUrl="~/images/query.gif" ToolTip="查询" OnClick="UpdatePanel1_AJAXRefresh" />
                <asp:ImageButton ID="ImgBtnExport" runat="server" ImageUrl="~/images/excel.gif" ToolTip="导出Excel" OnClick="ImgBtnExportToExcel" />
                <asp:ImageButton ID="ImgBtn_Hide_show" runat="server" ImageUrl="~/images/hide_show.gif" ToolTip="隐藏/显示条件" OnClick="UpdatePanel1_AJAXRefresh" />
                每页
                <asp:DropDownList ID="ddltopN" runat="server" AutoPostBack="true" OnSelectedIndexChanged="UpdatePanel1_AJAXRefresh">
                    <asp:ListItem>10</asp:ListItem>
                    <asp:ListItem>30</asp:ListItem>
                    <asp:ListItem>50</asp:ListItem>
                    <asp:ListItem>100</asp:ListItem>
                </asp:DropDownList>
            </div>
            <div id="div_condition" runat="server" class="condition">
                <asp:Label ID="lblProduct" runat="server" Text="品名"></asp:Label>
                <asp:DropDownList ID="ddlProduct" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProduct_Changed"></asp:DropDownList>
                <asp:Label ID="lblMoldType" runat="server" Text="模具型式"></asp:Label>
                <asp:DropDownList ID="ddlMoldType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlMoldType_Changed"></asp:DropDownList>
                <asp:Label ID="lblMoldCave" runat="server" Text="模穴"></asp:Label>
                <asp:DropDownList ID="ddlMoldCave" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlMoldCave_Onchange"></asp:DropDownList>
                <asp:Label ID="lblStatus" runat="server" Text="状态"></asp:Label>
                <asp:CheckBoxList ID="cblStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="Run">Run</asp:ListItem>
                    <asp:ListItem Value="Hold">Hold</asp:ListItem>
                </asp:CheckBoxList>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="TODAY" HeaderText="日期" SortExpression="TODAY" />
                                        <asp:BoundField DataField="PARTNO" HeaderText="品名" SortExpression="PARTNO" />
                                        <asp:BoundField DataField="MOLDTYPE" HeaderText="模具型式" SortExpression="MOLDTYPE" />
                                        <asp:BoundField DataField="MOLDCAVE" HeaderText="模穴" SortExpression="MOLDCAVE" />
                                        <asp:BoundField DataField="QUANTITY" HeaderText="库存数量" SortExpression="QUANTITY" />
                                        <asp:BoundField DataField="OKMOLDCAVE" HeaderText="QC合格模穴" SortExpression="OKMOLDCAVE" />
                                        <asp:BoundField DataField="STATUS" HeaderText="状态" SortExpression="STATUS" />
                                    </Columns>
                                </asp:GridView>
                            </div>
                            合计库存数量：<asp:Label ID="lblQuantity" runat="server" Text="0"></asp:Label>
                            <uc1:GridPagingControl ID="ucPaging" runat="server" OnonDataTableMovePaged="UpdatePanel1_AJAXRefresh" />
                        </ContentTemplate>
                    </ajaxToolkit:TabPanel>
                </ajaxToolkit:TabContainer>
            </div>
        </ContentTemplate>
        <Triggers>
            <asp:PostBackTrigger ControlID="ImgBtnExport" />
        </Triggers>
    </asp:UpdatePanel>
    <syncfusion:WaitingPopup ID="WaitingPopup1" runat="server" />
</asp:Content>
