<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="BlackPartOnStorageMaster.aspx.cs" Inherits="SelteRia.Report.BlackPartOnStorageMaster" %>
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
                <asp:Label ID="lblStartDate" runat="server" Text="开始时间"></asp:Label>
                <asp:TextBox ID="txtStartDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtStartDate" Format="yyyy/MM/dd" />
                <asp:DropDownList ID="ddlStartTime" runat="server"></asp:DropDownList>
                <asp:Label ID="lblEndDate" runat="server" Text="结束时间"></asp:Label>
                <asp:TextBox ID="txtEndDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtEndDate" Format="yyyy/MM/dd" />
                <asp:DropDownList ID="ddlEndTime" runat="server"></asp:DropDownList>
                <asp:Label ID="lblShift" runat="server" Text="班别" Visible="false"></asp:Label>
                <asp:DropDownList ID="ddlShift" runat="server" Visible="false"></asp:DropDownList>
                <asp:Label ID="lblProduct" runat="server" Text="品名"></asp:Label>
                <asp:DropDownList ID="ddlProduct" runat="server"></asp:DropDownList>
                <asp:Label ID="lblMoldCave" runat="server" Text="模穴"></asp:Label>
                <asp:TextBox ID="txtMoldCave" runat="server"></asp:TextBox>
                <asp:Label ID="lblStorageNO" runat="server" Text="仓位"></asp:Label>
                <asp:DropDownList ID="ddlStorageNO" runat="server">
                    <asp:ListItem Value="">全部</asp:ListItem>
                    <asp:ListItem Value="WH01E04">E04</asp:ListItem>
                    <asp:ListItem Value="WH01G05">G05</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblTargetValue" runat="server" Text="目标值"></asp:Label>
                <asp:TextBox ID="txtTargetValue" runat="server"></asp:TextBox>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="ONSTORAGEDATE" HeaderText="入库时段" SortExpression="ONSTORAGEDATE" />
                                        <asp:BoundField DataField="PRODUCTINFO" HeaderText="品名-模穴" SortExpression="PRODUCTINFO" />
                                        <asp:BoundField DataField="QUANTITY" HeaderText="入库数量" SortExpression="QUANTITY" />
                                        <asp:BoundField DataField="LOTQUANTITY" HeaderText="批数" SortExpression="LOTQUANTITY" />
                                        <asp:BoundField DataField="PARTTYPE" HeaderText="料号" SortExpression="PARTTYPE" />
                                        <asp:BoundField DataField="STORAGENO" HeaderText="仓位" SortExpression="STORAGENO" />
                                    </Columns>
                                </asp:GridView>
                            </div>
                            合计入库数量：<asp:Label ID="lblQuantity" runat="server" Text="0"></asp:Label>
                            <uc1:GridPagingControl ID="ucPaging" runat="server" OnonDataTableMovePaged="UpdatePanel1_AJAXRefresh" />
                        </ContentTemplate>
                    </ajaxToolkit:TabPanel>
                    <ajaxToolkit:TabPanel ID="TabPanel2" runat="server" HeaderText="图表">
                        <ContentTemplate>
                            <div id="Div3" runat="server">
                                <asp:Chart ID="DataChartLot" runat="server" Width="600" Height="300"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
                            </div>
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
