<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="AssemblyLVtoQReportMaster.aspx.cs" Inherits="SelteRia.Report_AssemblyLV.AssemblyLVtoQReportMaster" %>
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
                <asp:Label ID="Label1" runat="server" Text="查询方式"></asp:Label>
                <asp:RadioButtonList ID="rbtnQueryType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rbtnQueryType_SelectedIndexChanged">
                    <asp:ListItem Value="F" Selected="True">FQC单号</asp:ListItem>
                    <asp:ListItem Value="P">盘号</asp:ListItem>
                </asp:RadioButtonList>
                <asp:Label ID="lblLOTNO" runat="server" Text="FQC单号"></asp:Label>
                <asp:TextBox ID="txtLOT" runat="server"></asp:TextBox>
                <asp:Label ID="lblQueryDate" runat="server" Text="日期"></asp:Label>
                <asp:TextBox ID="txtQueryDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtQueryDate" Format="yyyy/MM/dd" />
                <asp:Label ID="lblWO" runat="server" Text="工单"></asp:Label>
                <asp:TextBox ID="txtWO" runat="server"></asp:TextBox>
                <asp:Label ID="lblProduct" runat="server" Text="机种"></asp:Label>
                <asp:DropDownList ID="ddlProduct" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProduct_SelectedIndexChanged"></asp:DropDownList>
                <asp:Label ID="lblCustomer" runat="server" Text="客户"></asp:Label>
                <asp:DropDownList ID="ddlCustomer" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCustomer_SelectedIndexChanged"></asp:DropDownList>
                <asp:Label ID="Label2" runat="server" Text="GSEO料号"></asp:Label>
                <asp:DropDownList ID="ddlGSEOPN" runat="server"></asp:DropDownList>
                <asp:Label ID="lblTeam" runat="server" Text="班组"></asp:Label>
                <asp:TextBox ID="txtTeam" runat="server"></asp:TextBox>
                <asp:Label ID="lblWorkType" runat="server" Text="班别"></asp:Label>
                <asp:DropDownList ID="ddlWorkType" runat="server">
                    <asp:ListItem>全天</asp:ListItem>
                    <asp:ListItem>日班</asp:ListItem>
                    <asp:ListItem>夜班</asp:ListItem>
                </asp:DropDownList>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="LOT" HeaderText="FQC单号" SortExpression="LOT" />
                                        <asp:BoundField DataField="WO" HeaderText="工单" SortExpression="WO" />
                                        <asp:BoundField DataField="PRODUCT" HeaderText="机种" SortExpression="PRODUCT" />
                                        <asp:BoundField DataField="GSEOPN" HeaderText="GSEO料号" SortExpression="GSEOPN" />
                                        <asp:BoundField DataField="CUSTOMER" HeaderText="客户" SortExpression="CUSTOMER" />
                                        <asp:BoundField DataField="SHIFTCODE" HeaderText="班组" SortExpression="SHIFTCODE" />
                                        <asp:BoundField DataField="LVTOQCOUNT" HeaderText="送Q盘数" SortExpression="LVTOQCOUNT" />
                                        <asp:BoundField DataField="LVTOQQTY" HeaderText="送Q数量" SortExpression="LVTOQQTY" />
                                        <asp:BoundField DataField="SHIFT" HeaderText="班别" SortExpression="SHIFT" />
                                        <asp:BoundField DataField="CREATE_DATE" HeaderText="送Q时间" SortExpression="CREATE_DATE" />
                                    </Columns>
                                </asp:GridView>
                            </div>
                            总数量：<asp:Label ID="lblCount" runat="server" Text="0"></asp:Label>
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
