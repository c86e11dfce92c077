<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="ABClearInOutByMType.aspx.cs" Inherits="SelteRia.Report.ABClearInOutByMType" %>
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
                <asp:TextBox ID="txtStartDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtStartDate" Format="yyyy/MM/dd" />
                <asp:TextBox ID="txtStartTime" runat="server" Width="60"></asp:TextBox>
                <ajaxToolkit:FilteredTextBoxExtender ID="FilteredTextBoxExtender2" runat="server" TargetControlID="txtStartTime" FilterType="Custom, Numbers" ValidChars=":" />
                <asp:Label ID="lbenddate" runat="server" Text="结束日期"></asp:Label>
                <asp:TextBox ID="txtEndDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtEndDate" Format="yyyy/MM/dd" />
                <asp:TextBox ID="txtEndTime" runat="server" Width="60"></asp:TextBox>
                <ajaxToolkit:FilteredTextBoxExtender ID="FilteredTextBoxExtender1" runat="server" TargetControlID="txtEndTime" FilterType="Custom, Numbers" ValidChars=":" />
                <asp:Label ID="lblType" runat="server" Text="机种"></asp:Label>
                <asp:DropDownList ID="ddlType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="UpdatePanel1_AJAXRefresh"></asp:DropDownList>
                <asp:Label ID="lblFan" runat="server" Text="番号"></asp:Label>
                <asp:DropDownList ID="ddlFan" runat="server" AutoPostBack="true" OnSelectedIndexChanged="UpdatePanel1_AJAXRefresh">
                    <asp:ListItem Value="%">==选择全部番号==</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblABType" runat="server" Text="AB版"></asp:Label>
                <asp:DropDownList ID="ddlABType" runat="server">
                    <asp:ListItem Value="%">全部</asp:ListItem>
                    <asp:ListItem Value="A">A版</asp:ListItem>
                    <asp:ListItem Value="B">B版</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblOperNo" runat="server" Text="班别"></asp:Label>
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
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true" ShowFooter="true"
                                    OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="sdate" HeaderText="日期" SortExpression="sdate" />
                                        <asp:BoundField DataField="shift" HeaderText="班别" SortExpression="shift" />
                                        <asp:BoundField DataField="partno_type" HeaderText="料号类别" SortExpression="partno_type" />
                                        <asp:BoundField DataField="att02" HeaderText="机种番号" SortExpression="att02" />
                                        <asp:BoundField DataField="holes" HeaderText="穴数" SortExpression="holes" />
                                        <asp:BoundField DataField="inlot1" HeaderText="进站批数" SortExpression="inlot1" />
                                        <asp:BoundField DataField="inlot" HeaderText="进站数量" SortExpression="inlot" />
                                        <asp:BoundField DataField="outlot1" HeaderText="出站批数" SortExpression="outlot1" />
                                        <asp:BoundField DataField="outlot" HeaderText="出站数量" SortExpression="outlot" />
                                    </Columns>
                                </asp:GridView>
                            </div>
                            <uc1:GridPagingControl ID="ucPaging" runat="server" OnonDataTableMovePaged="UpdatePanel1_AJAXRefresh" />
                        </ContentTemplate>
                    </ajaxToolkit:TabPanel>
                    <ajaxToolkit:TabPanel ID="TabPanel2" runat="server" HeaderText="数量图">
                        <ContentTemplate>
                            <div id="Div2" runat="server">
                                <asp:Chart ID="DataChartNum" runat="server" Width="600" Height="300"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
                            </div>
                        </ContentTemplate>
                    </ajaxToolkit:TabPanel>
                    <ajaxToolkit:TabPanel ID="TabPanel3" runat="server" HeaderText="架次图">
                        <ContentTemplate>
                            <div id="Div3" runat="server">
                                <asp:Chart ID="DataChartLot" runat="server" Width="600" Height="300"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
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
