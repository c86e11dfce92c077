<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="MatchLabelResumeReportMaster.aspx.cs" Inherits="SelteRia.Report.MatchLabelResumeReportMaster" %>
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
                <asp:Label ID="lblMatchNO" runat="server" Text="大传票"></asp:Label>
                <asp:TextBox ID="txtMatchNO" runat="server"></asp:TextBox>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="组装前首检履历">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="CREATE_DATE" HeaderText="首检时间" SortExpression="CREATE_DATE" />
                                        <asp:BoundField DataField="MATCHNO" HeaderText="大传票" SortExpression="MATCHNO" />
                                        <asp:BoundField DataField="MATCHCODE" HeaderText="配对码" SortExpression="MATCHCODE" />
                                        <asp:BoundField DataField="EQPNO" HeaderText="机台" SortExpression="EQPNO" />
                                        <asp:BoundField DataField="CREATE_USER" HeaderText="工号" SortExpression="CREATE_USER" />
                                        <asp:BoundField DataField="CREATE_USERNAME" HeaderText="姓名" SortExpression="CREATE_USERNAME" />
                                        <asp:BoundField DataField="QUANTITY" HeaderText="数量" SortExpression="QUANTITY" />
                                        <asp:BoundField DataField="TARGETYIELD" HeaderText="目标良率" SortExpression="TARGETYIELD" />
                                        <asp:BoundField DataField="YIELD" HeaderText="良率" SortExpression="YIELD" />
                                        <asp:BoundField DataField="OKQTY" HeaderText="良品数" SortExpression="OKQTY" />
                                        <asp:BoundField DataField="NGQTY" HeaderText="不良数" SortExpression="NGQTY" />
                                        <asp:BoundField DataField="QCRESULT" HeaderText="判定结果" SortExpression="QCRESULT" />
                                    </Columns>
                                </asp:GridView>
                            </div>
                            总数量：<asp:Label ID="lblQuantity" runat="server"></asp:Label>
                            良品数：<asp:Label ID="lblOKQTY" runat="server"></asp:Label>
                            不良数：<asp:Label ID="lblNGQTY" runat="server"></asp:Label>
                            良率：<asp:Label ID="lblYield" runat="server"></asp:Label>
                            <uc1:GridPagingControl ID="ucPaging" runat="server" OnonDataTableMovePaged="UpdatePanel1_AJAXRefresh" />
                        </ContentTemplate>
                    </ajaxToolkit:TabPanel>
                    <ajaxToolkit:TabPanel ID="TabPanel2" runat="server" HeaderText="组装目视履历">
                        <ContentTemplate>
                            <div id="Div2" runat="server">
                                <asp:GridView ID="assemblyData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="LOT" HeaderText="批号" SortExpression="LOT" />
                                        <asp:BoundField DataField="MATCHCODE" HeaderText="配对码" SortExpression="MATCHCODE" />
                                        <asp:BoundField DataField="ASSEMBLY_EQPNO" HeaderText="组装机台" SortExpression="ASSEMBLY_EQPNO" />
                                        <asp:BoundField DataField="ASSEMBLY_USER" HeaderText="组装工号" SortExpression="ASSEMBLY_USER" />
                                        <asp:BoundField DataField="ASSEMBLY_USERNAME" HeaderText="组装人员" SortExpression="ASSEMBLY_USERNAME" />
                                        <asp:BoundField DataField="ASSEMBLY_OUTTIME" HeaderText="组装出站时间" SortExpression="ASSEMBLY_OUTTIME" />
                                        <asp:BoundField DataField="ASSEMBLY_OUTQTY" HeaderText="组装出站数" SortExpression="ASSEMBLY_OUTQTY" />
                                        <asp:BoundField DataField="MTF_EQPNO" HeaderText="MTF机台" SortExpression="MTF_EQPNO" />
                                        <asp:BoundField DataField="MTF_USER" HeaderText="MTF工号" SortExpression="MTF_USER" />
                                        <asp:BoundField DataField="MTF_USERNAME" HeaderText="MTF人员" SortExpression="MTF_USERNAME" />
                                        <asp:BoundField DataField="MTF_INQTY" HeaderText="MTF进站数" SortExpression="MTF_INQTY" />
                                        <asp:BoundField DataField="MTF_OUTQTY" HeaderText="MTF出站数" SortExpression="MTF_OUTQTY" />
                                        <asp:BoundField DataField="STATUS" HeaderText="状态" SortExpression="STATUS" />
                                    </Columns>
                                </asp:GridView>
                            </div>
                            组装出站数：<asp:Label ID="lblAssemblyOutQty" runat="server"></asp:Label>
                            MTF进站数：<asp:Label ID="lblMTFInQty" runat="server"></asp:Label>
                            MTF出站数：<asp:Label ID="lblMTFOutQty" runat="server"></asp:Label>
                            <uc1:GridPagingControl ID="ucPaging1" runat="server" OnonDataTableMovePaged="UpdatePanel1_AJAXRefresh" />
                        </ContentTemplate>
                    </ajaxToolkit:TabPanel>
                    <ajaxToolkit:TabPanel ID="TabPanel3" runat="server" HeaderText="镜片履历">
                        <ContentTemplate>
                            <div id="Div3" runat="server">
                                <asp:GridView ID="lotData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="LOT" HeaderText="镜片批号" SortExpression="LOT" />
                                        <asp:BoundField DataField="PNO" HeaderText="品番" SortExpression="PNO" />
                                        <asp:BoundField DataField="MOLDCAVE" HeaderText="模穴" SortExpression="MOLDCAVE" />
                                        <asp:BoundField DataField="QUANTITY" HeaderText="数量" SortExpression="QUANTITY" />
                                        <asp:BoundField DataField="ASSEMBLY_DATE" HeaderText="组装时间" SortExpression="ASSEMBLY_DATE" />
                                        <asp:BoundField DataField="COAT_EQPNO" HeaderText="镀膜机台" SortExpression="COAT_EQPNO" />
                                        <asp:BoundField DataField="COAT_DATE" HeaderText="镀膜时间" SortExpression="COAT_DATE" />
                                        <asp:BoundField DataField="CUT_EQPNO" HeaderText="射出机台" SortExpression="CUT_EQPNO" />
                                        <asp:BoundField DataField="CUT_DATE" HeaderText="射出时间" SortExpression="CUT_DATE" />
                                    </Columns>
                                </asp:GridView>
                            </div>
                            镜片数量：<asp:Label ID="lblLensQty" runat="server"></asp:Label>
                            <uc1:GridPagingControl ID="ucPaging2" runat="server" OnonDataTableMovePaged="UpdatePanel1_AJAXRefresh" />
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
