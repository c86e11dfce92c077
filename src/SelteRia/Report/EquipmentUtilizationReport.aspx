<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="EquipmentUtilizationReport.aspx.cs" Inherits="SelteRia.Report.EquipmentUtilizationReport" %>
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
                <asp:Label ID="lblEqpNo" runat="server" Text="机台编号"></asp:Label>
                <asp:TextBox ID="txtEqpNo" runat="server"></asp:TextBox>
                <asp:Label ID="lblProcessType" runat="server" Text="制程"></asp:Label>
                <asp:CheckBoxList ID="cblProcessType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="黑料射出机">黑料射出机</asp:ListItem>
                    <asp:ListItem Value="白料射出机">白料射出机</asp:ListItem>
                    <asp:ListItem Value="MTF">MTF</asp:ListItem>
                    <asp:ListItem Value="自动组">自动组</asp:ListItem>
                    <asp:ListItem Value="镀镆机">镀镆机</asp:ListItem>
                    <asp:ListItem Value="其它">其它</asp:ListItem>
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
                                        <asp:BoundField DataField="totaltime" HeaderText="运行时间(小时)" SortExpression="totaltime" />
                                        <asp:BoundField DataField="utilization" HeaderText="稼动率" SortExpression="utilization" />
                                        <asp:BoundField DataField="shift" HeaderText="班别" SortExpression="shift" />
                                        <asp:BoundField DataField="eqp_no" HeaderText="机台编号" SortExpression="eqp_no" />
                                        <asp:BoundField DataField="eqp_name" HeaderText="机台名称" SortExpression="eqp_name" />
                                        <asp:BoundField DataField="utilization_date" HeaderText="日期" SortExpression="utilization_date" />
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
