<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="MTFCheckOutDetail.aspx.cs" Inherits="SelteRia.Report.MTFCheckOutDetail" %>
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
                <asp:Label ID="lblMachineType" runat="server" Text="机种"></asp:Label>
                <asp:DropDownList ID="ddlType" runat="server"></asp:DropDownList>
                <asp:Label ID="lblEmpNo" runat="server" Text="工号"></asp:Label>
                <asp:TextBox ID="txtEmpNo" runat="server"></asp:TextBox>
                <asp:Label ID="lblMachine" runat="server" Text="机台"></asp:Label>
                <asp:DropDownList ID="ddlMachine" runat="server"></asp:DropDownList>
                <asp:Label ID="lblMatchCode" runat="server" Text="配对+下座"></asp:Label>
                <asp:TextBox ID="txtMatchCode" runat="server"></asp:TextBox>
                <asp:Label ID="lblDCPiaoNo" runat="server" Text="大传票"></asp:Label>
                <asp:TextBox ID="txtDCPiao" runat="server"></asp:TextBox>
                <asp:Label ID="Label3" runat="server" Text="班别"></asp:Label>
                <asp:DropDownList ID="ddlShift" runat="server">
                    <asp:ListItem Value="%">全部</asp:ListItem>
                    <asp:ListItem Value="D">白班</asp:ListItem>
                    <asp:ListItem Value="N">夜班</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="Label5" runat="server" Text="班组"></asp:Label>
                <asp:DropDownList ID="ddlShiftGroup" runat="server"></asp:DropDownList>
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
                                        <asp:BoundField DataField="Dtime" HeaderText="时间" SortExpression="Dtime" />
                                        <asp:BoundField DataField="lot" HeaderText="大传票" SortExpression="lot" />
                                        <asp:BoundField DataField="gtype_no" HeaderText="机种" SortExpression="gtype_no" />
                                        <asp:BoundField DataField="peid_xz" HeaderText="配对+下座" SortExpression="peid_xz" />
                                        <asp:BoundField DataField="Inlot_qty" HeaderText="进站数量" SortExpression="Inlot_qty" />
                                        <asp:BoundField DataField="oklot_qty" HeaderText="良品数量" SortExpression="oklot_qty" />
                                        <asp:BoundField DataField="defectlot_qty" HeaderText="不良数量" SortExpression="defectlot_qty" />
                                        <asp:BoundField DataField="eqp_no" HeaderText="机台编号" SortExpression="eqp_no" />
                                        <asp:BoundField DataField="shift" HeaderText="班别" SortExpression="shift" />
                                        <asp:BoundField DataField="deptname" HeaderText="班组" SortExpression="deptname" />
                                        <asp:BoundField DataField="create_user" HeaderText="工号" SortExpression="create_user" />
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
