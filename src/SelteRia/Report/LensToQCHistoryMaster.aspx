<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="LensToQCHistoryMaster.aspx.cs" Inherits="SelteRia.Report.LensToQCHistoryMaster" %>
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
                <asp:Label ID="lblDATE" runat="server" Text="日期"></asp:Label>
                <asp:TextBox ID="txtDATE" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtDATE" Format="yyyy/MM/dd" />
                <asp:Label ID="lblNumber" runat="server" Text="班别"></asp:Label>
                <asp:DropDownList ID="ddlCoatedClass" runat="server">
                    <asp:ListItem Value="日夜班">日夜班</asp:ListItem>
                    <asp:ListItem Value="日班">日班</asp:ListItem>
                    <asp:ListItem Value="夜班">夜班</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="Label1" runat="server" Text="工单"></asp:Label>
                <asp:TextBox ID="txtWO" runat="server"></asp:TextBox>
                <asp:Label ID="lblOLD_OPERATION" runat="server" Text="产品"></asp:Label>
                <asp:DropDownList ID="ddlProduct" runat="server"></asp:DropDownList>
                <asp:Label ID="lblSummons" runat="server" Text="客户"></asp:Label>
                <asp:DropDownList ID="ddlCustomer" runat="server"></asp:DropDownList>
                <asp:Label ID="lblWO" runat="server" Text="班组"></asp:Label>
                <asp:TextBox ID="txtShift" runat="server"></asp:TextBox>
                <asp:Label ID="Label2" runat="server" Text="单号"></asp:Label>
                <asp:DropDownList ID="ddlSingleNumber" runat="server">
                    <asp:ListItem Value="FQC单号">FQC单号</asp:ListItem>
                    <asp:ListItem Value="盘号">盘号</asp:ListItem>
                </asp:DropDownList>
                <asp:TextBox ID="txtSingleNumbe" runat="server"></asp:TextBox>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="QC_NO" HeaderText="FQC单号" SortExpression="QC_NO" />
                                        <asp:BoundField DataField="LOT" HeaderText="盘号" SortExpression="LOT" />
                                        <asp:BoundField DataField="WO" HeaderText="工单" SortExpression="WO" />
                                        <asp:BoundField DataField="PRODUCT" HeaderText="产品" SortExpression="PRODUCT" />
                                        <asp:BoundField DataField="MATCH" HeaderText="配对码-段位" SortExpression="MATCH" />
                                        <asp:BoundField DataField="LENSQTY" HeaderText="镜片数量" SortExpression="LENSQTY" />
                                        <asp:BoundField DataField="LENSTOQCOUNT" HeaderText="送Q次数" SortExpression="LENSTOQCOUNT" />
                                        <asp:BoundField DataField="CUSTOMER" HeaderText="客户" SortExpression="CUSTOMER" />
                                        <asp:BoundField DataField="DEPARTMENT" HeaderText="部门" SortExpression="DEPARTMENT" />
                                        <asp:BoundField DataField="SHIFTCODE" HeaderText="班组" SortExpression="SHIFTCODE" />
                                        <asp:BoundField DataField="SHIFT" HeaderText="班别" SortExpression="SHIFT" />
                                        <asp:BoundField DataField="CREATE_DATE" HeaderText="送Q时间" SortExpression="CREATE_DATE" />
                                    </Columns>
                                </asp:GridView>
                                送Q单数：<asp:Label ID="lblLENSTOQCOUNT" runat="server"></asp:Label>
                                盘数：<asp:Label ID="lblNumber0fDiscs" runat="server"></asp:Label>
                                镜片总数：<asp:Label ID="lblLENSQTY" runat="server"></asp:Label>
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
