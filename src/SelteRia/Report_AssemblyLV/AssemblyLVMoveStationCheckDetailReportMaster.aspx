<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="AssemblyLVMoveStationCheckDetailReportMaster.aspx.cs" Inherits="SelteRia.Report_AssemblyLV.AssemblyLVMoveStationCheckDetailReportMaster" %>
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
                    <asp:ListItem>10</asp:ListItem>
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
                    <asp:ListItem Value="0">全天</asp:ListItem>
                    <asp:ListItem Value="1">白班</asp:ListItem>
                    <asp:ListItem Value="2">夜班</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblTeam" runat="server" Text="班组"></asp:Label>
                <asp:TextBox ID="txtTeam" runat="server"></asp:TextBox>
                <asp:Label ID="lblProduct" runat="server" Text="机种"></asp:Label>
                <asp:DropDownList ID="ddlProduct" runat="server"></asp:DropDownList>
                <asp:Label ID="lblLVBarCode" runat="server" Text="LV条码"></asp:Label>
                <asp:TextBox ID="txtLVBarCode" runat="server"></asp:TextBox>
                <asp:Label ID="lblEqpNO" runat="server" Text="作业人员"></asp:Label>
                <asp:TextBox ID="txtUserName" runat="server"></asp:TextBox>
                <asp:Label ID="lblResult" runat="server" Text="结果"></asp:Label>
                <asp:RadioButtonList ID="rbtResult" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Selected="True">OK</asp:ListItem>
                    <asp:ListItem>NG</asp:ListItem>
                </asp:RadioButtonList>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="gvTab" runat="server" HeaderText="OK明细">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="LVBarCode" HeaderText="LV条码" SortExpression="LVBarCode" />
                                        <asp:BoundField DataField="userName" HeaderText="作业人员" SortExpression="userName" />
                                        <asp:BoundField DataField="create_date" HeaderText="时间" SortExpression="create_date" />
                                        <asp:BoundField DataField="product" HeaderText="机种" SortExpression="product" />
                                        <asp:BoundField DataField="shift" HeaderText="班别" SortExpression="shift" />
                                        <asp:BoundField DataField="department" HeaderText="班组" SortExpression="department" />
                                        <asp:BoundField DataField="qty" HeaderText="数量" SortExpression="qty" />
                                    </Columns>
                                </asp:GridView>
                            </div>
                        </ContentTemplate>
                    </ajaxToolkit:TabPanel>
                </ajaxToolkit:TabContainer>
                <ajaxToolkit:TabContainer ID="TabContainer2" runat="server">
                    <ajaxToolkit:TabPanel ID="gvNGTab" runat="server" HeaderText="NG明细">
                        <ContentTemplate>
                            <div id="Div2" runat="server">
                                <asp:GridView ID="gvNGData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvNGData_RowCreated" OnRowDataBound="gvNGData_RowDataBound" OnSorting="gvNGData_Sorting" OnPageIndexChanging="gvNGData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="LVBarCode" HeaderText="LV条码" SortExpression="LVBarCode" />
                                        <asp:BoundField DataField="userName" HeaderText="作业人员" SortExpression="userName" />
                                        <asp:BoundField DataField="create_date" HeaderText="时间" SortExpression="create_date" />
                                        <asp:BoundField DataField="Qty" HeaderText="数量" SortExpression="Qty" />
                                        <asp:BoundField DataField="product" HeaderText="机种" SortExpression="product" />
                                        <asp:BoundField DataField="shift" HeaderText="班别" SortExpression="shift" />
                                        <asp:BoundField DataField="department" HeaderText="班组" SortExpression="department" />
                                        <asp:BoundField DataField="NGBarCode" HeaderText="NG条码" SortExpression="NGBarCode" />
                                        <asp:BoundField DataField="titleQty" HeaderText="Tilt不良" SortExpression="titleQty" />
                                        <asp:BoundField DataField="charcterQty" HeaderText="特性不良" SortExpression="charcterQty" />
                                        <asp:BoundField DataField="supeiQty" HeaderText="锁配不良" SortExpression="supeiQty" />
                                        <asp:BoundField DataField="appearQty" HeaderText="外觀不良" SortExpression="appearQty" />
                                        <asp:BoundField DataField="NGQty" HeaderText="不良数量" SortExpression="NGQty" />
                                    </Columns>
                                </asp:GridView>
                            </div>
                        </ContentTemplate>
                    </ajaxToolkit:TabPanel>
                </ajaxToolkit:TabContainer>
                数量：<asp:Label ID="lblQuantity" runat="server" Text="0"></asp:Label>
                <asp:Label ID="lblTiltQty" runat="server"></asp:Label>
                <asp:Label ID="lblCharacterQty" runat="server"></asp:Label>
                <asp:Label ID="lblSuPiQty" runat="server"></asp:Label>
                <asp:Label ID="lblAppearQty" runat="server"></asp:Label>
                <uc1:GridPagingControl ID="ucPaging" runat="server" OnonDataTableMovePaged="UpdatePanel1_AJAXRefresh" />
            </div>
        </ContentTemplate>
        <Triggers>
            <asp:PostBackTrigger ControlID="ImgBtnExport" />
        </Triggers>
    </asp:UpdatePanel>
    <syncfusion:WaitingPopup ID="WaitingPopup1" runat="server" />
</asp:Content>
