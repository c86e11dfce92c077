<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="MatchSingleWIP.aspx.cs" Inherits="SelteRia.Report.MatchSingleWIP" %>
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
                    <asp:ListItem>15</asp:ListItem>
                    <asp:ListItem>30</asp:ListItem>
                    <asp:ListItem>50</asp:ListItem>
                    <asp:ListItem>100</asp:ListItem>
                </asp:DropDownList>
            </div>
            <div id="div_condition" runat="server" class="condition">
                <asp:Label ID="lbProducts" runat="server" Text="机种"></asp:Label>
                <asp:DropDownList ID="ddlType" runat="server"></asp:DropDownList>
                <asp:Label ID="lblFAN_NO" runat="server" Text="番号"></asp:Label>
                <asp:TextBox ID="txtFAN_NO" runat="server"></asp:TextBox>
                <asp:Label ID="lblMouldType" runat="server" Text="模别"></asp:Label>
                <asp:TextBox ID="txtMouldType" runat="server"></asp:TextBox>
                <asp:Label ID="lblXUENUM" runat="server" Text="穴号"></asp:Label>
                <asp:TextBox ID="txtXueNum" runat="server"></asp:TextBox>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true" ShowFooter="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="day" HeaderText="日期" SortExpression="day" />
                                        <asp:BoundField DataField="time" HeaderText="时间" SortExpression="time" />
                                        <asp:BoundField DataField="shift" HeaderText="班别" SortExpression="shift" />
                                        <asp:BoundField DataField="gkind" HeaderText="种类" SortExpression="gkind" />
                                        <asp:BoundField DataField="gtai_no" HeaderText="机种" SortExpression="gtai_no" />
                                        <asp:BoundField DataField="phan_no" HeaderText="番号" SortExpression="phan_no" />
                                        <asp:BoundField DataField="mode_type" HeaderText="模别" SortExpression="mode_type" />
                                        <asp:BoundField DataField="hole_num" HeaderText="穴数" SortExpression="hole_num" />
                                        <asp:BoundField DataField="hole_no" HeaderText="穴号" SortExpression="hole_no" />
                                        <asp:BoundField DataField="b_quantity" HeaderText="盘数" SortExpression="b_quantity" />
                                        <asp:BoundField DataField="pcs_num" HeaderText="片数" SortExpression="pcs_num" />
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
