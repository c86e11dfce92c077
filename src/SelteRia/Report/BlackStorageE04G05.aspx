<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="BlackStorageE04G05.aspx.cs" Inherits="SelteRia.Report.BlackStorageE04G05" %>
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
                <asp:Label ID="lbstartdate" runat="server" Text="开始日期"></asp:Label>
                <asp:TextBox ID="txtStartDate" runat="server" AutoPostBack="true" OnTextChanged="UpdatePanel1_AJAXRefresh"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtStartDate" Format="yyyy/MM/dd" />
                <asp:DropDownList ID="ddlStartTime" runat="server">
                    <asp:ListItem>00</asp:ListItem>
                    <asp:ListItem>01</asp:ListItem>
                    <asp:ListItem>02</asp:ListItem>
                    <asp:ListItem>03</asp:ListItem>
                    <asp:ListItem>04</asp:ListItem>
                    <asp:ListItem>05</asp:ListItem>
                    <asp:ListItem>06</asp:ListItem>
                    <asp:ListItem>07</asp:ListItem>
                    <asp:ListItem>08</asp:ListItem>
                    <asp:ListItem>09</asp:ListItem>
                    <asp:ListItem>10</asp:ListItem>
                    <asp:ListItem>11</asp:ListItem>
                    <asp:ListItem>12</asp:ListItem>
                    <asp:ListItem>13</asp:ListItem>
                    <asp:ListItem>14</asp:ListItem>
                    <asp:ListItem>15</asp:ListItem>
                    <asp:ListItem>16</asp:ListItem>
                    <asp:ListItem>17</asp:ListItem>
                    <asp:ListItem>18</asp:ListItem>
                    <asp:ListItem>19</asp:ListItem>
                    <asp:ListItem>20</asp:ListItem>
                    <asp:ListItem>21</asp:ListItem>
                    <asp:ListItem>22</asp:ListItem>
                    <asp:ListItem>23</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblenddate" runat="server" Text="结束日期"></asp:Label>
                <asp:TextBox ID="txtEndDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtEndDate" Format="yyyy/MM/dd" />
                <asp:DropDownList ID="ddlEndTime" runat="server">
                    <asp:ListItem>00</asp:ListItem>
                    <asp:ListItem>01</asp:ListItem>
                    <asp:ListItem>02</asp:ListItem>
                    <asp:ListItem>03</asp:ListItem>
                    <asp:ListItem>04</asp:ListItem>
                    <asp:ListItem>05</asp:ListItem>
                    <asp:ListItem>06</asp:ListItem>
                    <asp:ListItem>07</asp:ListItem>
                    <asp:ListItem>08</asp:ListItem>
                    <asp:ListItem>09</asp:ListItem>
                    <asp:ListItem>10</asp:ListItem>
                    <asp:ListItem>11</asp:ListItem>
                    <asp:ListItem>12</asp:ListItem>
                    <asp:ListItem>13</asp:ListItem>
                    <asp:ListItem>14</asp:ListItem>
                    <asp:ListItem>15</asp:ListItem>
                    <asp:ListItem>16</asp:ListItem>
                    <asp:ListItem>17</asp:ListItem>
                    <asp:ListItem>18</asp:ListItem>
                    <asp:ListItem>19</asp:ListItem>
                    <asp:ListItem>20</asp:ListItem>
                    <asp:ListItem>21</asp:ListItem>
                    <asp:ListItem>22</asp:ListItem>
                    <asp:ListItem>23</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblStorageNo" runat="server" Text="仓位"></asp:Label>
                <asp:DropDownList ID="ddlStorageNo" runat="server">
                    <asp:ListItem Value="%">全部</asp:ListItem>
                    <asp:ListItem Value="E04">E04</asp:ListItem>
                    <asp:ListItem Value="G05">G05</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="Label1" runat="server" Text="班组"></asp:Label>
                <asp:DropDownList ID="ddlShiftGroup" runat="server"></asp:DropDownList>
                <asp:Label ID="lblBackPartName" runat="server" Text="黑料品名"></asp:Label>
                <asp:DropDownList ID="ddlBlackPartName" runat="server"></asp:DropDownList>
                <asp:Label ID="lblBlackPartType" runat="server" Text="黑料类别"></asp:Label>
                <asp:DropDownList ID="ddlBlackPartType" runat="server"></asp:DropDownList>
                <asp:Label ID="lblBalckPartNo" runat="server" Text="料号"></asp:Label>
                <asp:TextBox ID="txtBlackPartNo" runat="server"></asp:TextBox>
                <asp:Label ID="lblMouldAndCavityNo" runat="server" Text="模穴号"></asp:Label>
                <asp:TextBox ID="txtMouldAndCavityNo" runat="server"></asp:TextBox>
                <asp:Label ID="Label2" runat="server" Text="班别" Visible="false"></asp:Label>
                <asp:DropDownList ID="ddlShift" runat="server" Visible="false"></asp:DropDownList>
                <asp:Label ID="lblEqpType" runat="server" Text="机种"></asp:Label>
                <asp:DropDownList ID="ddlEqpType" runat="server"></asp:DropDownList>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true" ShowFooter="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="Dday" HeaderText="日期" SortExpression="Dday" />
                                        <asp:BoundField DataField="DTime" HeaderText="时间" SortExpression="DTime" />
                                        <asp:BoundField DataField="deptname" HeaderText="班组" SortExpression="deptname" />
                                        <asp:BoundField DataField="blacke_no" HeaderText="批号" SortExpression="blacke_no" />
                                        <asp:BoundField DataField="black_pm" HeaderText="黑料品名" SortExpression="black_pm" />
                                        <asp:BoundField DataField="black_type" HeaderText="黑料类别" SortExpression="black_type" />
                                        <asp:BoundField DataField="black_lh" HeaderText="料号" SortExpression="black_lh" />
                                        <asp:BoundField DataField="mtype" HeaderText="模穴号" SortExpression="mtype" />
                                        <asp:BoundField DataField="OLD_OPERATION" HeaderText="仓位" SortExpression="OLD_OPERATION" />
                                        <asp:BoundField DataField="qty" HeaderText="数量" SortExpression="qty" />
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
