<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="ProStorageReport.aspx.cs" Inherits="SelteRia.Report.ProStorageReport" %>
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
                <asp:Label ID="lbstartdate" runat="server" Text="开始日期"></asp:Label>
                <asp:TextBox ID="txtStartDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtStartDate" Format="yyyy/MM/dd" />
                <asp:Label ID="lbenddate" runat="server" Text="结束日期"></asp:Label>
                <asp:TextBox ID="txtEndDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtEndDate" Format="yyyy/MM/dd" />
                <asp:Label ID="lblShift" runat="server" Text="班别"></asp:Label>
                <asp:DropDownList ID="ddlShift" runat="server">
                    <asp:ListItem Value="%">全部</asp:ListItem>
                    <asp:ListItem Value="D">白班</asp:ListItem>
                    <asp:ListItem Value="N">夜班</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lbProducts" runat="server" Text="机种"></asp:Label>
                <asp:DropDownList ID="ddlType" runat="server"></asp:DropDownList>
                <asp:Label ID="lbCustomer" runat="server" Text="客户"></asp:Label>
                <asp:DropDownList ID="ddlCustomer" runat="server"></asp:DropDownList>
                <asp:Label ID="lblDrameria_Pn" runat="server" Text="厂内品名"></asp:Label>
                <asp:DropDownList ID="ddlDrameria_Pn" runat="server"></asp:DropDownList>
                <asp:Label ID="lblInnerBox" runat="server" Text="内盒条码"></asp:Label>
                <asp:TextBox ID="txtInnerBox" runat="server"></asp:TextBox>
                <asp:Label ID="lblBox_NO" runat="server" Text="外箱条码"></asp:Label>
                <asp:TextBox ID="txtBox_NO" runat="server"></asp:TextBox>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true" ShowFooter="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="littlebox_barcode" HeaderText="内盒条码" SortExpression="littlebox_barcode" />
                                        <asp:BoundField DataField="lot_no" HeaderText="批号" SortExpression="lot_no" />
                                        <asp:BoundField DataField="littlepkg_num" HeaderText="内盒数量" SortExpression="littlepkg_num" />
                                        <asp:BoundField DataField="gkind" HeaderText="机种" SortExpression="gkind" />
                                        <asp:BoundField DataField="cust" HeaderText="客户" SortExpression="cust" />
                                        <asp:BoundField DataField="drameria_pin" HeaderText="厂内品名" SortExpression="drameria_pin" />
                                        <asp:BoundField DataField="pkgplate_barcode" HeaderText="外箱条码" SortExpression="pkgplate_barcode" />
                                        <asp:BoundField DataField="pkgplate_num" HeaderText="外箱数量" SortExpression="pkgplate_num" />
                                        <asp:BoundField DataField="cust_liaono" HeaderText="客户料号" SortExpression="cust_liaono" />
                                        <asp:BoundField DataField="create_user" HeaderText="入库人员" SortExpression="create_user" />
                                        <asp:BoundField DataField="create_date" HeaderText="入库时间" SortExpression="create_date" />
                                        <asp:BoundField DataField="period_endtime" HeaderText="时段" SortExpression="period_endtime" />
                                        <asp:BoundField DataField="Shift" HeaderText="班别" SortExpression="Shift" />
                                    </Columns>
                                </asp:GridView>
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
