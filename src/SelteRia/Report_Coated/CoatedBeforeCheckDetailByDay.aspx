<%@ Page Title="" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="CoatedBeforeCheckDetailByDay.aspx.cs" Inherits="SelteRia.Report_Coated.CoatedBeforeCheckDetailByDay" %>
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
                <asp:Label ID="lblStartDate" runat="server" Text="日期"></asp:Label>
                <asp:TextBox ID="txtStartDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender3" runat="server" TargetControlID="txtStartDate" Format="yyyy/MM/dd" />
                <asp:Label ID="lblShift" runat="server" Text="班别"></asp:Label>
                <asp:DropDownList ID="ddlWorkType" runat="server">
                    <asp:ListItem Value="3">日夜班</asp:ListItem>
                    <asp:ListItem Value="1">日班</asp:ListItem>
                    <asp:ListItem Value="2">夜班</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblProduct" runat="server" Text="产品"></asp:Label>
                <asp:DropDownList ID="ddlPART_TYPE" runat="server" AutoPostBack="true" OnSelectedIndexChanged="UpdatePanel1_AJAXRefresh"></asp:DropDownList>
                <asp:Label ID="lblLensNo" runat="server" Text="镜片"></asp:Label>
                <asp:DropDownList ID="ddllens_NO" runat="server">
                    <asp:ListItem Value="">全部</asp:ListItem>
                    <asp:ListItem>1</asp:ListItem>
                    <asp:ListItem>2</asp:ListItem>
                    <asp:ListItem>3</asp:ListItem>
                    <asp:ListItem>4</asp:ListItem>
                    <asp:ListItem>5</asp:ListItem>
                </asp:DropDownList>
            </div>
            <div id="divData" runat="server">
                <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                    <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="数据">
                        <ContentTemplate>
                            <div id="Div1" runat="server">
                                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                                    OnRowCreated="gvData_RowCreated" OnRowDataBound="gvData_RowDataBound" OnSorting="gvData_Sorting" OnPageIndexChanging="gvData_PageIndexChanging">
                                    <Columns>
                                        <asp:BoundField DataField="create_date" HeaderText="检验时间" SortExpression="create_date" />
                                        <asp:BoundField DataField="SHIFT" HeaderText="班别" SortExpression="SHIFT" />
                                        <asp:BoundField DataField="PART_TYPE" HeaderText="产品" SortExpression="PART_TYPE" />
                                        <asp:BoundField DataField="lens_NO" HeaderText="镜片" SortExpression="lens_NO" />
                                        <asp:BoundField DataField="flareQty" HeaderText="flare" SortExpression="flareQty" />
                                        <asp:BoundField DataField="whitePointQty" HeaderText="白点" SortExpression="whitePointQty" />
                                        <asp:BoundField DataField="standardChangeQty" HeaderText="标准变更" SortExpression="standardChangeQty" />
                                        <asp:BoundField DataField="impurityQty" HeaderText="不洁" SortExpression="impurityQty" />
                                        <asp:BoundField DataField="dustQty" HeaderText="粉尘" SortExpression="dustQty" />
                                        <asp:BoundField DataField="spectrumQty" HeaderText="光谱" SortExpression="spectrumQty" />
                                        <asp:BoundField DataField="blackPointQty" HeaderText="黑点" SortExpression="blackPointQty" />
                                        <asp:BoundField DataField="mixingCaveQty" HeaderText="混穴" SortExpression="mixingCaveQty" />
                                        <asp:BoundField DataField="glassCrackQty" HeaderText="镜裂" SortExpression="glassCrackQty" />
                                        <asp:BoundField DataField="storageScrapQty" HeaderText="库存报废" SortExpression="storageScrapQty" />
                                        <asp:BoundField DataField="crackEdgeQty" HeaderText="裂边" SortExpression="crackEdgeQty" />
                                        <asp:BoundField DataField="spillageQty" HeaderText="流失" SortExpression="spillageQty" />
                                        <asp:BoundField DataField="coatedCrackQty" HeaderText="膜裂" SortExpression="coatedCrackQty" />
                                        <asp:BoundField DataField="coatedAndGlassCrackQty" HeaderText="膜裂/镜裂" SortExpression="coatedAndGlassCrackQty" />
                                        <asp:BoundField DataField="frayScarQty" HeaderText="磨伤" SortExpression="frayScarQty" />
                                        <asp:BoundField DataField="sprayScarQty" HeaderText="喷痕" SortExpression="sprayScarQty" />
                                        <asp:BoundField DataField="bubbleQty" HeaderText="气泡" SortExpression="bubbleQty" />
                                        <asp:BoundField DataField="lackBoardQty" HeaderText="缺板" SortExpression="lackBoardQty" />
                                        <asp:BoundField DataField="scarQty" HeaderText="伤痕" SortExpression="scarQty" />
                                        <asp:BoundField DataField="scheduleChangeQty" HeaderText="调整排程" SortExpression="scheduleChangeQty" />
                                        <asp:BoundField DataField="dropCoatedQty" HeaderText="脱膜" SortExpression="dropCoatedQty" />
                                        <asp:BoundField DataField="dropCoatedPointQty" HeaderText="脱膜点" SortExpression="dropCoatedPointQty" />
                                        <asp:BoundField DataField="appearenceQty" HeaderText="外观" SortExpression="appearenceQty" />
                                        <asp:BoundField DataField="eyewinkerQty" HeaderText="异物" SortExpression="eyewinkerQty" />
                                        <asp:BoundField DataField="oilContaminationQty" HeaderText="油污" SortExpression="oilContaminationQty" />
                                        <asp:BoundField DataField="stickMaterialQty" HeaderText="粘料" SortExpression="stickMaterialQty" />
                                        <asp:BoundField DataField="streamScarQty" HeaderText="流水痕" SortExpression="streamScarQty" />
                                    </Columns>
                                </asp:GridView>
                            </div>
                            数量合计：<asp:Label ID="lblQuantity" runat="server" Text="0"></asp:Label>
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
