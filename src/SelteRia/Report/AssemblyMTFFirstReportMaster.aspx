<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="AssemblyMTFFirstReportMaster.aspx.cs" Inherits="SelteRia.Report.AssemblyMTFFirstReportMaster" %>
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
                <asp:Label ID="lblDate" runat="server" Text="日期"></asp:Label>
                <asp:TextBox ID="txtQueryDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtQueryDate" Format="yyyy/MM/dd" />
                <asp:Label ID="lblShift" runat="server" Text="班别"></asp:Label>
                <asp:DropDownList ID="ddlWorkType" runat="server">
                    <asp:ListItem Value="0">全部</asp:ListItem>
                    <asp:ListItem Value="1">日班</asp:ListItem>
                    <asp:ListItem Value="2">夜班</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblTeam" runat="server" Text="班组"></asp:Label>
                <asp:TextBox ID="txtTeam" runat="server"></asp:TextBox>
                <asp:Label ID="lblProduct" runat="server" Text="产品"></asp:Label>
                <asp:DropDownList ID="ddlProduct" runat="server"></asp:DropDownList>
                <asp:Label ID="lblEqpNO" runat="server" Text="机台"></asp:Label>
                <asp:TextBox ID="txtEqpNO" runat="server"></asp:TextBox>
                <asp:Label ID="lblMatchNO" runat="server" Text="配对条码"></asp:Label>
                <asp:TextBox ID="txtMatchNO" runat="server"></asp:TextBox>
                <asp:Label ID="lblMatchCode" runat="server" Text="配对码"></asp:Label>
                <asp:TextBox ID="txtMatchCode" runat="server"></asp:TextBox>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="CREATE_DATE" HeaderText="检查时间" SortExpression="CREATE_DATE" />
                                        <asp:BoundField DataField="SHIFT" HeaderText="班别" SortExpression="SHIFT" />
                                        <asp:BoundField DataField="MATCHNO" HeaderText="配对条码" SortExpression="MATCHNO" />
                                        <asp:BoundField DataField="MATCHCODE" HeaderText="配对码" SortExpression="MATCHCODE" />
                                        <asp:BoundField DataField="PRODUCT" HeaderText="产品" SortExpression="PRODUCT" />
                                        <asp:BoundField DataField="EQPNO" HeaderText="机台" SortExpression="EQPNO" />
                                        <asp:BoundField DataField="QUANTITY" HeaderText="数量" SortExpression="QUANTITY" />
                                        <asp:BoundField DataField="OKQTY" HeaderText="良品数" SortExpression="OKQTY" />
                                        <asp:BoundField DataField="NGQTY" HeaderText="不良数" SortExpression="NGQTY" />
                                        <asp:BoundField DataField="YIELD" HeaderText="良率" SortExpression="YIELD" />
                                        <asp:BoundField DataField="QCRESULT" HeaderText="检查结果" SortExpression="QCRESULT" />
                                        <asp:BoundField DataField="CREATE_USER" HeaderText="检查人员" SortExpression="CREATE_USER" />
                                        <asp:BoundField DataField="DEPARTMENT" HeaderText="班组" SortExpression="DEPARTMENT" />
                                    </Columns>
                                </asp:GridView>
                                总数量：<asp:Label ID="lblQuantity" runat="server"></asp:Label>
                                良品数：<asp:Label ID="lblOKQTY" runat="server"></asp:Label>
                                不良数：<asp:Label ID="lblNGQTY" runat="server"></asp:Label>
                                良率：<asp:Label ID="lblYield" runat="server"></asp:Label>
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
