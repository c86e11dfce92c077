<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="BlackToQDataHistoryMaster.aspx.cs" Inherits="SelteRia.Report.BlackToQDataHistoryMaster" %>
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
                <asp:Label ID="lblDate" runat="server" Text="日期"></asp:Label>
                <asp:TextBox ID="txtDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtDate" Format="yyyy/MM/dd" />
                <asp:Label ID="lblNumber" runat="server" Text="班别"></asp:Label>
                <asp:DropDownList ID="ddlCoatedClass" runat="server">
                    <asp:ListItem Value="全天">全天</asp:ListItem>
                    <asp:ListItem Value="日班">日班</asp:ListItem>
                    <asp:ListItem Value="夜班">夜班</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblEQP" runat="server" Text="机台"></asp:Label>
                <asp:TextBox ID="txtEQP" runat="server"></asp:TextBox>
                <asp:Label ID="lblLOT" runat="server" Text="批号"></asp:Label>
                <asp:TextBox ID="txtLOT" runat="server"></asp:TextBox>
                <asp:Label ID="lblDESCRIPTION" runat="server" Text="类别"></asp:Label>
                <asp:DropDownList ID="ddlDESCRIPTION" runat="server"></asp:DropDownList>
                <asp:Label ID="lblPARTNO" runat="server" Text="品名"></asp:Label>
                <asp:DropDownList ID="ddlPartNo" runat="server"></asp:DropDownList>
                <asp:Label ID="lblVERSION_SPEC" runat="server" Text="版本"></asp:Label>
                <asp:DropDownList ID="ddlVERSION_SPEC" runat="server"></asp:DropDownList>
                <asp:Label ID="lblMOLD" runat="server" Text="模别"></asp:Label>
                <asp:DropDownList ID="ddlMOLD" runat="server"></asp:DropDownList>
                <asp:Label ID="lblMOLD_NO" runat="server" Text="穴号"></asp:Label>
                <asp:DropDownList ID="ddlMOLD_NO" runat="server"></asp:DropDownList>
                <asp:Label ID="lblCUT_USERID" runat="server" Text="剪片人工号"></asp:Label>
                <asp:TextBox ID="txtCUT_USERID" runat="server"></asp:TextBox>
                <asp:Label ID="lblCUT_USERNAME" runat="server" Text="剪片人姓名"></asp:Label>
                <asp:TextBox ID="txtCUT_USERNAME" runat="server"></asp:TextBox>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="PART_MOLDNO" HeaderText="品名-模穴" SortExpression="PART_MOLDNO" />
                                        <asp:BoundField DataField="VERSION_SPEC" HeaderText="版本" SortExpression="VERSION_SPEC" />
                                        <asp:BoundField DataField="EQP_NO" HeaderText="机台" SortExpression="EQP_NO" />
                                        <asp:BoundField DataField="DESCRIPTION" HeaderText="类别" SortExpression="DESCRIPTION" />
                                        <asp:BoundField DataField="LOT" HeaderText="批号" SortExpression="LOT" />
                                        <asp:BoundField DataField="QUANTITY" HeaderText="数量" SortExpression="QUANTITY" />
                                        <asp:BoundField DataField="DEPARTMENT" HeaderText="部门" SortExpression="DEPARTMENT" />
                                        <asp:BoundField DataField="SHIFT" HeaderText="班别" SortExpression="SHIFT" />
                                        <asp:BoundField DataField="CUTUSER" HeaderText="剪片人工号" SortExpression="CUTUSER" />
                                        <asp:BoundField DataField="CREATE_DATE" HeaderText="送Q时间" SortExpression="CREATE_DATE" />
                                        <asp:BoundField DataField="USER_NAME" HeaderText="剪片人姓名" SortExpression="USER_NAME" />
                                    </Columns>
                                </asp:GridView>
                            </div>
                            合计数量：<asp:Label ID="lblCount" runat="server" Text="0"></asp:Label>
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
