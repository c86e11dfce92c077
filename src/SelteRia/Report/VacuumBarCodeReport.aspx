<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="VacuumBarCodeReport.aspx.cs" Inherits="SelteRia.Report.VacuumBarCodeReport" %>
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
                    <asp:ListItem Selected="True">23</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblBox_NO" runat="server" Text="盘号"></asp:Label>
                <asp:TextBox ID="txtBox_NO" runat="server"></asp:TextBox>
                <asp:Label ID="lblGseoPIN" runat="server" Text="GSEO料号"></asp:Label>
                <asp:DropDownList ID="ddlGseoPIN" runat="server"></asp:DropDownList>
                <asp:Label ID="lblBagNo" runat="server" Text="袋号"></asp:Label>
                <asp:TextBox ID="txtBagNo" runat="server"></asp:TextBox>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true" ShowFooter="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="create_date" HeaderText="时间" SortExpression="create_date" />
                                        <asp:BoundField DataField="match_no" HeaderText="袋号" SortExpression="match_no" />
                                        <asp:BoundField DataField="shift" HeaderText="班别" SortExpression="shift" />
                                        <asp:BoundField DataField="pkgplate_barcode" HeaderText="盘号" SortExpression="pkgplate_barcode" />
                                        <asp:BoundField DataField="gkind" HeaderText="机种" SortExpression="gkind" />
                                        <asp:BoundField DataField="gseo_pin" HeaderText="GSEO料号" SortExpression="gseo_pin" />
                                        <asp:BoundField DataField="cust" HeaderText="客户" SortExpression="cust" />
                                        <asp:BoundField DataField="quantity" HeaderText="数量" SortExpression="quantity" />
                                        <asp:BoundField DataField="fqc_no" HeaderText="FQC单号" SortExpression="fqc_no" />
                                        <asp:BoundField DataField="test_num" HeaderText="测试数量" SortExpression="test_num" />
                                        <asp:BoundField DataField="test_resault" HeaderText="测试结果" SortExpression="test_resault" />
                                        <asp:BoundField DataField="shift_dep" HeaderText="班组" SortExpression="shift_dep" />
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
