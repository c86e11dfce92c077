<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="CoatedPartPairOnStorageDataHistoryMaster.aspx.cs" Inherits="SelteRia.Report.CoatedPartPairOnStorageDataHistoryMaster" %>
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
                <asp:Label ID="lblDATE" runat="server" Text="日期"></asp:Label>
                <asp:TextBox ID="txtDATE" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtDATE" Format="yyyy/MM/dd" />
                <asp:Label ID="lblNumber" runat="server" Text="班别"></asp:Label>
                <asp:DropDownList ID="ddlCoatedClass" runat="server">
                    <asp:ListItem>日夜班</asp:ListItem>
                    <asp:ListItem>日班</asp:ListItem>
                    <asp:ListItem>夜班</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="Label2" runat="server" Text="班组"></asp:Label>
                <asp:TextBox ID="txtTeam" runat="server"></asp:TextBox>
                <asp:Label ID="lblOLD_OPERATION" runat="server" Text="产品"></asp:Label>
                <asp:TextBox ID="txtProduct" runat="server"></asp:TextBox>
                <asp:Label ID="lbCoatedlClass" runat="server" Text="配对"></asp:Label>
                <asp:TextBox ID="txtMatch" runat="server"></asp:TextBox>
                <asp:Label ID="Label1" runat="server" Text="客户规格"></asp:Label>
                <asp:TextBox ID="txtCUSTSPEC" runat="server"></asp:TextBox>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="CUSTSPEC" HeaderText="客户规格" SortExpression="CUSTSPEC" />
                                        <asp:BoundField DataField="MATCHNO" HeaderText="配对单号" SortExpression="MATCHNO" />
                                        <asp:BoundField DataField="PRODUCT" HeaderText="产品" SortExpression="PRODUCT" />
                                        <asp:BoundField DataField="MATCH" HeaderText="配对" SortExpression="MATCH" />
                                        <asp:BoundField DataField="ABCOUNT" HeaderText="AB数" SortExpression="ABCOUNT" />
                                        <asp:BoundField DataField="QUANTITY" HeaderText="入库数量" SortExpression="QUANTITY" />
                                        <asp:BoundField DataField="DEPARTMENT" HeaderText="班组" SortExpression="DEPARTMENT" />
                                        <asp:BoundField DataField="SHIFT" HeaderText="班别" SortExpression="SHIFT" />
                                        <asp:BoundField DataField="CREATE_DATE" HeaderText="入库时间" SortExpression="CREATE_DATE" />
                                        <asp:BoundField DataField="USERNAME" HeaderText="人员" SortExpression="USERNAME" />
                                    </Columns>
                                </asp:GridView>
                            </div>
                            数量合计：<asp:Label ID="lblCount" runat="server" Text="0"></asp:Label>
                            AB数合计：<asp:Label ID="lblOnStorage" runat="server" Text="0"></asp:Label>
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
