<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="WarehouseSendLVReportMaster.aspx.cs" Inherits="SelteRia.Report.WarehouseSendLVReportMaster" %>
<%@ Register Src="~/UserControl/GridPagingControl.ascx" TagName="GridPagingControl" TagPrefix="uc1" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel4" runat="server">
        <ContentTemplate>
            <div class="toolbar">
                <asp:Label ID="lblFunctionTitle" runat="server" CssClass="title"></asp:Label>
                <asp:ImageButton ID="ImgBtnQuery" runat="server" ImageUrl="~/images/query.gif" ToolTip="查询" OnClick="UpdatePanel1_AJAXRefresh" />
                <asp:ImageButton ID="ImgBtnExport" runat="server" ImageUrl="~/images/excel.gif" ToolTip="导出Excel" OnClick="ImgBtnExportToExcel" />
                <asp:ImageButton ID="ImgBtn_Hide_show" runat="server" ImageUrl="~/images/hide_show.gif" ToolTip="隐藏/显示条件" OnClick="UpdatePanel1_AJAXRefresh" />
                <asp:Localize ID="Localize1" runat="server" Text="每页"></asp:Localize>
                <asp:DropDownList ID="ddltopN" runat="server" AutoPostBack="true" OnSelectedIndexChanged="UpdatePanel1_AJAXRefresh">
                    <asp:ListItem>15</asp:ListItem>
                    <asp:ListItem>30</asp:ListItem>
                    <asp:ListItem>50</asp:ListItem>
                    <asp:ListItem>100</asp:ListItem>
                </asp:DropDownList>
            </div>
            <div id="div_condition" runat="server" class="condition">
                <asp:Label ID="lblDate" runat="server" Text="出货日期"></asp:Label>
                <asp:TextBox ID="txtQueryDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtQueryDate" Format="yyyy/MM/dd" />
                <asp:Label ID="lblShift" runat="server" Text="班别"></asp:Label>
                <asp:DropDownList ID="ddlWorkType" runat="server">
                    <asp:ListItem Value="">全部</asp:ListItem>
                    <asp:ListItem Value="日班">日班</asp:ListItem>
                    <asp:ListItem Value="夜班">夜班</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblTeam" runat="server" Text="班组"></asp:Label>
                <asp:TextBox ID="txtTeam" runat="server"></asp:TextBox>
                <asp:Label ID="lblProduct" runat="server" Text="产品"></asp:Label>
                <asp:DropDownList ID="ddlProduct" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProduct_SelectedIndexChanged"></asp:DropDownList>
                <asp:Label ID="lblCustomer" runat="server" Text="客户"></asp:Label>
                <asp:DropDownList ID="ddlCustomer" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCustomer_SelectedIndexChanged"></asp:DropDownList>
                <asp:Label ID="lblGSEOPN" runat="server" Text="厂内品名"></asp:Label>
                <asp:DropDownList ID="ddlGSEOPN" runat="server"></asp:DropDownList>
                <asp:Label ID="lblCustomerPN" runat="server" Text="客户料号"></asp:Label>
                <asp:TextBox ID="txtCustomerPN" runat="server"></asp:TextBox>
                <asp:Label ID="lblShipCode" runat="server" Text="出货标签"></asp:Label>
                <asp:TextBox ID="txtShipCode" runat="server"></asp:TextBox>
                <asp:Label ID="lblInnerBox" runat="server" Text="外箱条码"></asp:Label>
                <asp:TextBox ID="txtInnerBox" runat="server"></asp:TextBox>
                <asp:Label ID="lblBoxNO" runat="server" Text="批号"></asp:Label>
                <asp:TextBox ID="txtBoxNO" runat="server"></asp:TextBox>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="CREATE_DATE" HeaderText="出货时间" SortExpression="CREATE_DATE" />
                                        <asp:BoundField DataField="BASE_DATE" HeaderText="出货日期" SortExpression="BASE_DATE" />
                                        <asp:BoundField DataField="SHIFTCODE" HeaderText="班组" SortExpression="SHIFTCODE" />
                                        <asp:BoundField DataField="SHIPCODE" HeaderText="出货标签" SortExpression="SHIPCODE" />
                                        <asp:BoundField DataField="SHIFT" HeaderText="班别" SortExpression="SHIFT" />
                                        <asp:BoundField DataField="INNERBOX" HeaderText="外箱条码" SortExpression="INNERBOX" />
                                        <asp:BoundField DataField="PRODUCT" HeaderText="产品" SortExpression="PRODUCT" />
                                        <asp:BoundField DataField="CUSTOMER" HeaderText="客户" SortExpression="CUSTOMER" />
                                        <asp:BoundField DataField="GSEOPN" HeaderText="厂内品名" SortExpression="GSEOPN" />
                                        <asp:BoundField DataField="CUSTPN" HeaderText="客户料号" SortExpression="CUSTPN" />
                                        <asp:BoundField DataField="BOX_NO" HeaderText="批号" SortExpression="BOX_NO" />
                                        <asp:BoundField DataField="QUANTITY" HeaderText="数量" SortExpression="QUANTITY" />
                                        <asp:BoundField DataField="REMARK" HeaderText="备注" SortExpression="REMARK" />
                                    </Columns>
                                </asp:GridView>
                                总数量：<asp:Label ID="lblQuantity" runat="server"></asp:Label>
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
