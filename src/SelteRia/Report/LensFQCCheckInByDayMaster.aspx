<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="LensFQCCheckInByDayMaster.aspx.cs" Inherits="SelteRia.Report.LensFQCCheckInByDayMaster" %>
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
                    <asp:ListItem>15</asp:ListItem>
                    <asp:ListItem>30</asp:ListItem>
                    <asp:ListItem>50</asp:ListItem>
                    <asp:ListItem>100</asp:ListItem>
                </asp:DropDownList>
            </div>
            <div id="div_condition" runat="server" class="condition">
                <asp:Label ID="lblDate" runat="server" Text="日期"></asp:Label>
                <asp:TextBox ID="txtDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtDate" Format="yyyy/MM/dd" />
                <asp:Label ID="lblShift" runat="server" Text="班别"></asp:Label>
                <asp:DropDownList ID="ddlShift" runat="server">
                    <asp:ListItem Value="0">全部</asp:ListItem>
                    <asp:ListItem Value="1">日班</asp:ListItem>
                    <asp:ListItem Value="2">夜班</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblProduct" runat="server" Text="产品"></asp:Label>
                <asp:DropDownList ID="ddlProduct" runat="server"></asp:DropDownList>
                <asp:Label ID="lblSummons" runat="server" Text="客户"></asp:Label>
                <asp:DropDownList ID="ddlCustomer" runat="server"></asp:DropDownList>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="TOTALQTY" HeaderText="进站数量" SortExpression="TOTALQTY" />
                                        <asp:BoundField DataField="SHIFT" HeaderText="班别" SortExpression="SHIFT" />
                                        <asp:BoundField DataField="CUSTOMER" HeaderText="客户" SortExpression="CUSTOMER" />
                                        <asp:BoundField DataField="PRODUCT" HeaderText="产品" SortExpression="PRODUCT" />
                                        <asp:BoundField DataField="CREATE_DATE" HeaderText="日期" SortExpression="CREATE_DATE" />
                                    </Columns>
                                </asp:GridView>
                                进站总数量：<asp:Label ID="lblTotalCount" runat="server"></asp:Label>
                            </div>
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
