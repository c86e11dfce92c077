namespace SelteRia.Report {
    
    
    public partial class BlackStorageE04G05 {
        
        /// <summary>
        /// lblFunctionTitle control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblFunctionTitle;
        
        /// <summary>
        /// ddltopN control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddltopN;
        
        /// <summary>
        /// ImgBtn_Hide_show control.
        /// </summary>
        protected global::System.Web.UI.WebControls.ImageButton ImgBtn_Hide_show;
        
        /// <summary>
        /// ImgBtnExport control.
        /// </summary>
        protected global::System.Web.UI.WebControls.ImageButton ImgBtnExport;
        
        /// <summary>
        /// ImgBtnQuery control.
        /// </summary>
        protected global::System.Web.UI.WebControls.ImageButton ImgBtnQuery;
        
        /// <summary>
        /// UpdatePanel4 control.
        /// </summary>
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;
        
        /// <summary>
        /// div_condition control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_condition;
        
        /// <summary>
        /// lbstartdate control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbstartdate;
        
        /// <summary>
        /// txtStartDate control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtStartDate;
        
        /// <summary>
        /// CalendarExtender1 control.
        /// </summary>
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
        
        /// <summary>
        /// ddlStartTime control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlStartTime;
        
        /// <summary>
        /// lblenddate control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblenddate;
        
        /// <summary>
        /// txtEndDate control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtEndDate;
        
        /// <summary>
        /// CalendarExtender2 control.
        /// </summary>
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;
        
        /// <summary>
        /// ddlEndTime control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlEndTime;
        
        /// <summary>
        /// lblStorageNo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblStorageNo;
        
        /// <summary>
        /// ddlStorageNo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlStorageNo;
        
        /// <summary>
        /// Label1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Label1;
        
        /// <summary>
        /// ddlShiftGroup control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlShiftGroup;
        
        /// <summary>
        /// lblBackPartName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblBackPartName;
        
        /// <summary>
        /// ddlBlackPartName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlBlackPartName;
        
        /// <summary>
        /// lblBlackPartType control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblBlackPartType;
        
        /// <summary>
        /// ddlBlackPartType control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlBlackPartType;
        
        /// <summary>
        /// lblBalckPartNo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblBalckPartNo;
        
        /// <summary>
        /// txtBlackPartNo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtBlackPartNo;
        
        /// <summary>
        /// lblMouldAndCavityNo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblMouldAndCavityNo;
        
        /// <summary>
        /// txtMouldAndCavityNo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtMouldAndCavityNo;
        
        /// <summary>
        /// Label2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Label2;
        
        /// <summary>
        /// ddlShift control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlShift;
        
        /// <summary>
        /// lblEqpType control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblEqpType;
        
        /// <summary>
        /// ddlEqpType control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlEqpType;
        
        /// <summary>
        /// divData control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divData;
        
        /// <summary>
        /// TabContainer1 control.
        /// </summary>
        protected global::AjaxControlToolkit.TabContainer TabContainer1;
        
        /// <summary>
        /// TabPanel1 control.
        /// </summary>
        protected global::AjaxControlToolkit.TabPanel TabPanel1;
        
        /// <summary>
        /// Div1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        
        /// <summary>
        /// gvData control.
        /// </summary>
        protected global::System.Web.UI.WebControls.GridView gvData;
        
        /// <summary>
        /// ucPaging control.
        /// </summary>
        protected global::SelteRia.UserControl.GridPagingControl ucPaging;
        
        /// <summary>
        /// WaitingPopup1 control.
        /// </summary>
        protected global::Syncfusion.Web.UI.WebControls.Shared.WaitingPopup WaitingPopup1;
    }
}
