<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="CoatedIncomePartAndPairOnStorageDataHistoryMaster.aspx.cs" Inherits="SelteRia.Report.CoatedIncomePartAndPairOnStorageDataHistoryMaster" %>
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
                    <asp:ListItem>15</asp:ListItem>
                    <asp:ListItem>30</asp:ListItem>
                    <asp:ListItem>50</asp:ListItem>
                    <asp:ListItem>100</asp:ListItem>
                </asp:DropDownList>
            </div>
            <div id="div_condition" runat="server" class="condition">
                <asp:Label ID="lblDATE" runat="server" Text="开始日期"></asp:Label>
                <asp:TextBox ID="txtDATE" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtDATE" Format="yyyy/MM/dd" />
                <asp:DropDownList ID="ddlStartTime" runat="server">
                    <asp:ListItem>00:00:00</asp:ListItem>
                    <asp:ListItem>01:00:00</asp:ListItem>
                    <asp:ListItem>02:00:00</asp:ListItem>
                    <asp:ListItem>03:00:00</asp:ListItem>
                    <asp:ListItem>04:00:00</asp:ListItem>
                    <asp:ListItem>05:00:00</asp:ListItem>
                    <asp:ListItem>06:00:00</asp:ListItem>
                    <asp:ListItem>07:00:00</asp:ListItem>
                    <asp:ListItem>08:00:00</asp:ListItem>
                    <asp:ListItem>09:00:00</asp:ListItem>
                    <asp:ListItem>10:00:00</asp:ListItem>
                    <asp:ListItem>11:00:00</asp:ListItem>
                    <asp:ListItem>12:00:00</asp:ListItem>
                    <asp:ListItem>13:00:00</asp:ListItem>
                    <asp:ListItem>14:00:00</asp:ListItem>
                    <asp:ListItem>15:00:00</asp:ListItem>
                    <asp:ListItem>16:00:00</asp:ListItem>
                    <asp:ListItem>17:00:00</asp:ListItem>
                    <asp:ListItem>18:00:00</asp:ListItem>
                    <asp:ListItem>19:00:00</asp:ListItem>
                    <asp:ListItem Selected="True">20:00:00</asp:ListItem>
                    <asp:ListItem>21:00:00</asp:ListItem>
                    <asp:ListItem>22:00:00</asp:ListItem>
                    <asp:ListItem>23:00:00</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblOnStorageStartDate" runat="server" Text="结束日期"></asp:Label>
                <asp:TextBox ID="txtOnStorageDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtOnStorageDate" Format="yyyy/MM/dd" />
                <asp:DropDownList ID="ddlEndTime" runat="server">
                    <asp:ListItem>00:00:00</asp:ListItem>
                    <asp:ListItem>01:00:00</asp:ListItem>
                    <asp:ListItem>02:00:00</asp:ListItem>
                    <asp:ListItem>03:00:00</asp:ListItem>
                    <asp:ListItem>04:00:00</asp:ListItem>
                    <asp:ListItem>05:00:00</asp:ListItem>
                    <asp:ListItem>06:00:00</asp:ListItem>
                    <asp:ListItem>07:00:00</asp:ListItem>
                    <asp:ListItem>08:00:00</asp:ListItem>
                    <asp:ListItem>09:00:00</asp:ListItem>
                    <asp:ListItem>10:00:00</asp:ListItem>
                    <asp:ListItem>11:00:00</asp:ListItem>
                    <asp:ListItem>12:00:00</asp:ListItem>
                    <asp:ListItem>13:00:00</asp:ListItem>
                    <asp:ListItem>14:00:00</asp:ListItem>
                    <asp:ListItem>15:00:00</asp:ListItem>
                    <asp:ListItem>16:00:00</asp:ListItem>
                    <asp:ListItem>17:00:00</asp:ListItem>
                    <asp:ListItem>18:00:00</asp:ListItem>
                    <asp:ListItem>19:00:00</asp:ListItem>
                    <asp:ListItem Selected="True">20:00:00</asp:ListItem>
                    <asp:ListItem>21:00:00</asp:ListItem>
                    <asp:ListItem>22:00:00</asp:ListItem>
                    <asp:ListItem>23:00:00</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="Label1" runat="server" Text="收料/入库"></asp:Label>
                <asp:DropDownList ID="ddlRewindAndStorage" runat="server">
                    <asp:ListItem>收料</asp:ListItem>
                    <asp:ListItem>入库</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblOLD_OPERATION" runat="server" Text="产品"></asp:Label>
                <asp:DropDownList ID="ddlProduct" runat="server"></asp:DropDownList>
                <asp:Label ID="lbCoatedlClass" runat="server" Text="配对/套"></asp:Label>
                <asp:DropDownList ID="ddlMATCHorSet" runat="server">
                    <asp:ListItem>配对</asp:ListItem>
                    <asp:ListItem>套</asp:ListItem>
                </asp:DropDownList>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabMatch" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="配对">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="MATCHNO" HeaderText="配对单号" SortExpression="MATCHNO" />
                                        <asp:BoundField DataField="MATCH" HeaderText="配对" SortExpression="MATCH" />
                                        <asp:BoundField DataField="COME_PART_QUANTITY" SortExpression="COME_PART_QUANTITY" />
                                        <asp:BoundField DataField="COME_PART_CREATE_DATE" SortExpression="COME_PART_CREATE_DATE" />
                                    </Columns>
                                </asp:GridView>
                            </div>
                            <asp:Label ID="lblInCome" runat="server"></asp:Label>
                            <uc1:GridPagingControl ID="ucPaging" runat="server" OnonDataTableMovePaged="UpdatePanel1_AJAXRefresh" />
                        </ContentTemplate>
                    </ajaxToolkit:TabPanel>
                </ajaxToolkit:TabContainer>
                <ajaxToolkit:TabContainer ID="TabSet" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel2" runat="server" HeaderText="套">
                        <ContentTemplate>
                            <div id="Div2" runat="server">
                                <asp:GridView ID="gvSet" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvSet_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="MATCH" HeaderText="配对" SortExpression="MATCH" />
                                        <asp:BoundField DataField="COME_PART_QUANTITY" SortExpression="COME_PART_QUANTITY" />
                                    </Columns>
                                </asp:GridView>
                            </div>
                            <asp:Label ID="lblInComeSet" runat="server"></asp:Label>
                            <uc1:GridPagingControl ID="ucInComeAndOnStorage" runat="server" OnonDataTableMovePaged="UpdatePanel1_AJAXRefresh" />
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
