<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="MeasureLabelPrintReportMaster.aspx.cs" Inherits="SelteRia.Report.MeasureLabelPrintReportMaster" %>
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
                <asp:Label ID="lblStartDate" runat="server" Text="开始日期"></asp:Label>
                <asp:TextBox ID="txtStartDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtStartDate" Format="yyyy/MM/dd" />
                <asp:Label ID="lblEndDate" runat="server" Text="结束日期"></asp:Label>
                <asp:TextBox ID="txtEndDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtEndDate" Format="yyyy/MM/dd" />
                <asp:Label ID="lblMeasureType" runat="server" Text="量测类型"></asp:Label>
                <asp:DropDownList ID="ddlMeasureType" runat="server">
                    <asp:ListItem Value="">全部</asp:ListItem>
                    <asp:ListItem Value="P*">P*</asp:ListItem>
                    <asp:ListItem Value="P1">P1</asp:ListItem>
                    <asp:ListItem Value="P2">P2</asp:ListItem>
                    <asp:ListItem Value="Q1">Q1</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblAreaName" runat="server" Text="车间"></asp:Label>
                <asp:DropDownList ID="ddlAreaName" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAreaName_onSelectedChanged"></asp:DropDownList>
                <asp:Label ID="lblEqpNo" runat="server" Text="机台"></asp:Label>
                <asp:DropDownList ID="ddlEqpNo" runat="server"></asp:DropDownList>
                <asp:Label ID="lblPartNo" runat="server" Text="料号"></asp:Label>
                <asp:DropDownList ID="ddlPartNo" runat="server"></asp:DropDownList>
                <asp:Label ID="lblPNo" runat="server" Text="P条码"></asp:Label>
                <asp:TextBox ID="txtPNo" runat="server"></asp:TextBox>
                <asp:Label ID="lblMoldType" runat="server" Text="模穴"></asp:Label>
                <asp:TextBox ID="txtMoldType" runat="server"></asp:TextBox>
                <asp:Label ID="lblCreateUser" runat="server" Text="打印人员"></asp:Label>
                <asp:TextBox ID="txtCreateUser" runat="server"></asp:TextBox>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="MEASURE_TYPE" HeaderText="量测类型" SortExpression="MEASURE_TYPE" />
                                        <asp:BoundField DataField="LABEL_NO" HeaderText="标签号" SortExpression="LABEL_NO" />
                                        <asp:BoundField DataField="AREA_NAME" HeaderText="车间" SortExpression="AREA_NAME" />
                                        <asp:BoundField DataField="EQP_NO" HeaderText="机台" SortExpression="EQP_NO" />
                                        <asp:BoundField DataField="PART_NO" HeaderText="料号" SortExpression="PART_NO" />
                                        <asp:BoundField DataField="P_NO" HeaderText="P条码" SortExpression="P_NO" />
                                        <asp:BoundField DataField="MOLD_TYPE" HeaderText="模穴" SortExpression="MOLD_TYPE" />
                                        <asp:BoundField DataField="CREATE_USER" HeaderText="打印人员" SortExpression="CREATE_USER" />
                                        <asp:BoundField DataField="SHOOT_DATE" HeaderText="射出时间" SortExpression="SHOOT_DATE" />
                                        <asp:BoundField DataField="CREATE_DATE" HeaderText="打印时间" SortExpression="CREATE_DATE" />
                                        <asp:BoundField DataField="REMARK" HeaderText="备注" SortExpression="REMARK" />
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
