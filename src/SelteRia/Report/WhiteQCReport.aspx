<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="WhiteQCReport.aspx.cs" Inherits="SelteRia.Report.WhiteQCReport" %>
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
                <asp:Label ID="lbstartdate" runat="server" Text="日期"></asp:Label>
                <asp:TextBox ID="txtStartDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtStartDate" Format="yyyy/MM/dd" />
                <asp:Label ID="lblShift" runat="server" Text="班别"></asp:Label>
                <asp:DropDownList ID="ddlShift" runat="server">
                    <asp:ListItem Value="%">全部</asp:ListItem>
                    <asp:ListItem Value="D">白班</asp:ListItem>
                    <asp:ListItem Value="N">夜班</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblShootEqpName" runat="server" Text="机台"></asp:Label>
                <asp:DropDownList ID="ddlShootEqpName" runat="server"></asp:DropDownList>
                <asp:Label ID="lblEqpType" runat="server" Text="机种"></asp:Label>
                <asp:DropDownList ID="ddlEqpType" runat="server"></asp:DropDownList>
                <asp:Label ID="lblEqpNum" runat="server" Text="番号"></asp:Label>
                <asp:DropDownList ID="ddlFan_NO" runat="server"></asp:DropDownList>
                <asp:Label ID="lblMouldNum" runat="server" Text="模别"></asp:Label>
                <asp:TextBox ID="txtMouldNum" runat="server"></asp:TextBox>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true" ShowFooter="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="gtai_no" HeaderText="机台" SortExpression="gtai_no" />
                                        <asp:BoundField DataField="bfmb" HeaderText="机种-番号*穴数模别" SortExpression="bfmb" />
                                        <asp:BoundField DataField="liao_type" HeaderText="料别" SortExpression="liao_type" />
                                        <asp:BoundField DataField="cycle" HeaderText="周期" SortExpression="cycle" />
                                        <asp:BoundField DataField="JDLV" HeaderText="稼动率" SortExpression="JDLV" />
                                        <asp:BoundField DataField="shcut_hole_num" HeaderText="应剪穴数" SortExpression="shcut_hole_num" />
                                        <asp:BoundField DataField="cut_hole_num" HeaderText="实际剪穴数" SortExpression="cut_hole_num" />
                                        <asp:BoundField DataField="shcut_pcs_num" HeaderText="应剪总片量" SortExpression="shcut_pcs_num" />
                                        <asp:BoundField DataField="cut_pcs_num" HeaderText="实剪总片量" SortExpression="cut_pcs_num" />
                                        <asp:BoundField DataField="MX_LV" HeaderText="满穴率" SortExpression="MX_LV" />
                                        <asp:BoundField DataField="ZT_LV" HeaderText="直通率" SortExpression="ZT_LV" />
                                        <asp:BoundField DataField="DC_LV" HeaderText="达成率" SortExpression="DC_LV" />
                                        <asp:BoundField DataField="test_lose" HeaderText="测耗" SortExpression="test_lose" />
                                        <asp:BoundField DataField="SINGLE_LOSE" HeaderText="单测" SortExpression="SINGLE_LOSE" />
                                        <asp:BoundField DataField="real_loss" HeaderText="外观不良品" SortExpression="real_loss" />
                                        <asp:BoundField DataField="cut_person" HeaderText="实剪片人数" SortExpression="cut_person" />
                                        <asp:BoundField DataField="shift" HeaderText="班别" SortExpression="shift" />
                                        <asp:BoundField DataField="new_type" HeaderText="新旧机种" SortExpression="new_type" />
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
