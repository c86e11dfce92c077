<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="WhitePartMatchQueryPerHour.aspx.cs" Inherits="SelteRia.Report.WhitePartMatchQueryPerHour" %>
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
                    <asp:ListItem Selected="True">00</asp:ListItem>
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
                    <asp:ListItem Selected="True">23</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="Label1" runat="server" Text="班组"></asp:Label>
                <asp:DropDownList ID="ddlShiftGroup" runat="server"></asp:DropDownList>
                <asp:Label ID="Label4" runat="server" Text="机种"></asp:Label>
                <asp:DropDownList ID="ddlType" runat="server"></asp:DropDownList>
                <asp:Label ID="Label3" runat="server" Text="目标值"></asp:Label>
                <asp:TextBox ID="TxtTargetValue" runat="server"></asp:TextBox>
                <asp:Label ID="Label5" runat="server" Text="K"></asp:Label>
                <asp:Label ID="Label2" runat="server" Text="班别"></asp:Label>
                <asp:DropDownList ID="ddlShift" runat="server">
                    <asp:ListItem Value="%">全部</asp:ListItem>
                    <asp:ListItem Value="D">白班</asp:ListItem>
                    <asp:ListItem Value="N">夜班</asp:ListItem>
                </asp:DropDownList>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="dTIME" HeaderText="时段" SortExpression="dTIME" />
                                        <asp:BoundField DataField="qtynum" HeaderText="入库数量(K)" SortExpression="qtynum" />
                                    </Columns>
                                </asp:GridView>
                            </div>
                            <uc1:GridPagingControl ID="ucPaging" runat="server" OnonDataTableMovePaged="UpdatePanel1_AJAXRefresh" />
                        </ContentTemplate>
                    </ajaxToolkit:TabPanel>
                    <ajaxToolkit:TabPanel ID="TabPanel2" runat="server" HeaderText="入库数量图">
                        <ContentTemplate>
                            <div id="Div3" runat="server">
                                <asp:Chart ID="DataChartLot" runat="server" Width="600" Height="300"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
                            </div>
                        </ContentTemplate>
                    </ajaxToolkit:TabPanel>
                    <ajaxToolkit:TabPanel ID="TabPanel3" runat="server" HeaderText="数量图">
                        <ContentTemplate>
                            <div id="Div2" runat="server">
                                <asp:Chart ID="DataChartNum" runat="server" Width="600" Height="300"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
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
