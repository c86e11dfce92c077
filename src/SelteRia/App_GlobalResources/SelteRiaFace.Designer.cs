namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "10.0.0.0")]
    internal class SelteRiaFace {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SelteRiaFace() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.SelteRiaFace", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ABCleanInOut {
            get {
                return ResourceManager.GetString("ABCleanInOut", resourceCulture);
            }
        }

        internal static string ABCleanInOutByMType {
            get {
                return ResourceManager.GetString("ABCleanInOutByMType", resourceCulture);
            }
        }

        internal static string ATT02 {
            get {
                return ResourceManager.GetString("ATT02", resourceCulture);
            }
        }

        internal static string Box_NO {
            get {
                return ResourceManager.GetString("Box_NO", resourceCulture);
            }
        }

        internal static string Box_Qty {
            get {
                return ResourceManager.GetString("Box_Qty", resourceCulture);
            }
        }

        internal static string btnAdd {
            get {
                return ResourceManager.GetString("btnAdd", resourceCulture);
            }
        }

        internal static string btnClear {
            get {
                return ResourceManager.GetString("btnClear", resourceCulture);
            }
        }

        internal static string btnDelete {
            get {
                return ResourceManager.GetString("btnDelete", resourceCulture);
            }
        }

        internal static string btnExit {
            get {
                return ResourceManager.GetString("btnExit", resourceCulture);
            }
        }

        internal static string btnLoginIn {
            get {
                return ResourceManager.GetString("btnLoginIn", resourceCulture);
            }
        }

        internal static string btnMoveFirst {
            get {
                return ResourceManager.GetString("btnMoveFirst", resourceCulture);
            }
        }

        internal static string btnMoveLast {
            get {
                return ResourceManager.GetString("btnMoveLast", resourceCulture);
            }
        }

        internal static string btnMoveNext {
            get {
                return ResourceManager.GetString("btnMoveNext", resourceCulture);
            }
        }

        internal static string btnMovePrevious {
            get {
                return ResourceManager.GetString("btnMovePrevious", resourceCulture);
            }
        }

        internal static string btnSave {
            get {
                return ResourceManager.GetString("btnSave", resourceCulture);
            }
        }

        internal static string Chart {
            get {
                return ResourceManager.GetString("Chart", resourceCulture);
            }
        }

        internal static string ChinaName {
            get {
                return ResourceManager.GetString("ChinaName", resourceCulture);
            }
        }

        internal static string CreateDate {
            get {
                return ResourceManager.GetString("CreateDate", resourceCulture);
            }
        }

        internal static string CreateUser {
            get {
                return ResourceManager.GetString("CreateUser", resourceCulture);
            }
        }

        internal static string Customer {
            get {
                return ResourceManager.GetString("Customer", resourceCulture);
            }
        }

        internal static string Cust_Pn {
            get {
                return ResourceManager.GetString("Cust_Pn", resourceCulture);
            }
        }

        internal static string Data {
            get {
                return ResourceManager.GetString("Data", resourceCulture);
            }
        }

        internal static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }

        internal static string DeleteFail {
            get {
                return ResourceManager.GetString("DeleteFail", resourceCulture);
            }
        }

        internal static string DeleteSuccess {
            get {
                return ResourceManager.GetString("DeleteSuccess", resourceCulture);
            }
        }

        internal static string Designation {
            get {
                return ResourceManager.GetString("Designation", resourceCulture);
            }
        }

        internal static string endDate {
            get {
                return ResourceManager.GetString("endDate", resourceCulture);
            }
        }

        internal static string EnglishName {
            get {
                return ResourceManager.GetString("EnglishName", resourceCulture);
            }
        }

        internal static string ExportFail {
            get {
                return ResourceManager.GetString("ExportFail", resourceCulture);
            }
        }

        internal static string ExportSuccess {
            get {
                return ResourceManager.GetString("ExportSuccess", resourceCulture);
            }
        }

        internal static string FunctionBarAddButton {
            get {
                return ResourceManager.GetString("FunctionBarAddButton", resourceCulture);
            }
        }

        internal static string FunctionBarDeleteButton {
            get {
                return ResourceManager.GetString("FunctionBarDeleteButton", resourceCulture);
            }
        }

        internal static string FunctionBarDisableButton {
            get {
                return ResourceManager.GetString("FunctionBarDisableButton", resourceCulture);
            }
        }

        internal static string FunctionBarEditButton {
            get {
                return ResourceManager.GetString("FunctionBarEditButton", resourceCulture);
            }
        }

        internal static string FunctionBarExcelButton {
            get {
                return ResourceManager.GetString("FunctionBarExcelButton", resourceCulture);
            }
        }

        internal static string FunctionBarExcelCreate {
            get {
                return ResourceManager.GetString("FunctionBarExcelCreate", resourceCulture);
            }
        }

        internal static string FunctionBarExcuteButton {
            get {
                return ResourceManager.GetString("FunctionBarExcuteButton", resourceCulture);
            }
        }

        internal static string FunctionBarExitButton {
            get {
                return ResourceManager.GetString("FunctionBarExitButton", resourceCulture);
            }
        }

        internal static string FunctionBarExportButton {
            get {
                return ResourceManager.GetString("FunctionBarExportButton", resourceCulture);
            }
        }

        internal static string FunctionBarHelpButton {
            get {
                return ResourceManager.GetString("FunctionBarHelpButton", resourceCulture);
            }
        }

        internal static string FunctionBarHideShowButton {
            get {
                return ResourceManager.GetString("FunctionBarHideShowButton", resourceCulture);
            }
        }

        internal static string FunctionBarPrintButton {
            get {
                return ResourceManager.GetString("FunctionBarPrintButton", resourceCulture);
            }
        }

        internal static string FunctionBarQueryButton {
            get {
                return ResourceManager.GetString("FunctionBarQueryButton", resourceCulture);
            }
        }

        internal static string FunctionBarSaveCreate {
            get {
                return ResourceManager.GetString("FunctionBarSaveCreate", resourceCulture);
            }
        }

        internal static string FunctionBarTOPNButton {
            get {
                return ResourceManager.GetString("FunctionBarTOPNButton", resourceCulture);
            }
        }

        internal static string FunctionModule {
            get {
                return ResourceManager.GetString("FunctionModule", resourceCulture);
            }
        }

        internal static string FunctionNode {
            get {
                return ResourceManager.GetString("FunctionNode", resourceCulture);
            }
        }

        internal static string FunctionType {
            get {
                return ResourceManager.GetString("FunctionType", resourceCulture);
            }
        }

        internal static string Gseo_Pn {
            get {
                return ResourceManager.GetString("Gseo_Pn", resourceCulture);
            }
        }

        internal static string Hide {
            get {
                return ResourceManager.GetString("Hide", resourceCulture);
            }
        }

        internal static string HOLES {
            get {
                return ResourceManager.GetString("HOLES", resourceCulture);
            }
        }

        internal static string INLOT {
            get {
                return ResourceManager.GetString("INLOT", resourceCulture);
            }
        }

        internal static string INLOT1 {
            get {
                return ResourceManager.GetString("INLOT1", resourceCulture);
            }
        }

        internal static string InnerBox {
            get {
                return ResourceManager.GetString("InnerBox", resourceCulture);
            }
        }

        internal static string lblCurrentPageText {
            get {
                return ResourceManager.GetString("lblCurrentPageText", resourceCulture);
            }
        }

        internal static string lblRecords {
            get {
                return ResourceManager.GetString("lblRecords", resourceCulture);
            }
        }

        internal static string lbTotalRecordCountText {
            get {
                return ResourceManager.GetString("lbTotalRecordCountText", resourceCulture);
            }
        }

        internal static string LOT {
            get {
                return ResourceManager.GetString("LOT", resourceCulture);
            }
        }

        internal static string LotChart {
            get {
                return ResourceManager.GetString("LotChart", resourceCulture);
            }
        }

        internal static string MouldType {
            get {
                return ResourceManager.GetString("MouldType", resourceCulture);
            }
        }

        internal static string NoData {
            get {
                return ResourceManager.GetString("NoData", resourceCulture);
            }
        }

        internal static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }

        internal static string NumChart {
            get {
                return ResourceManager.GetString("NumChart", resourceCulture);
            }
        }

        internal static string OUTLOT {
            get {
                return ResourceManager.GetString("OUTLOT", resourceCulture);
            }
        }

        internal static string OUTLOT1 {
            get {
                return ResourceManager.GetString("OUTLOT1", resourceCulture);
            }
        }

        internal static string Package_Qty {
            get {
                return ResourceManager.GetString("Package_Qty", resourceCulture);
            }
        }

        internal static string Partno_Category_No {
            get {
                return ResourceManager.GetString("Partno_Category_No", resourceCulture);
            }
        }

        internal static string Permissions {
            get {
                return ResourceManager.GetString("Permissions", resourceCulture);
            }
        }

        internal static string PGid {
            get {
                return ResourceManager.GetString("PGid", resourceCulture);
            }
        }

        internal static string PGManager {
            get {
                return ResourceManager.GetString("PGManager", resourceCulture);
            }
        }

        internal static string Products {
            get {
                return ResourceManager.GetString("Products", resourceCulture);
            }
        }

        internal static string ProStorageReport {
            get {
                return ResourceManager.GetString("ProStorageReport", resourceCulture);
            }
        }

        internal static string PTYPE {
            get {
                return ResourceManager.GetString("PTYPE", resourceCulture);
            }
        }

        internal static string PUrl {
            get {
                return ResourceManager.GetString("PUrl", resourceCulture);
            }
        }

        internal static string Remark {
            get {
                return ResourceManager.GetString("Remark", resourceCulture);
            }
        }

        internal static string SaveFail {
            get {
                return ResourceManager.GetString("SaveFail", resourceCulture);
            }
        }

        internal static string SaveSuccess {
            get {
                return ResourceManager.GetString("SaveSuccess", resourceCulture);
            }
        }

        internal static string SDate {
            get {
                return ResourceManager.GetString("SDate", resourceCulture);
            }
        }

        internal static string SearchDate {
            get {
                return ResourceManager.GetString("SearchDate", resourceCulture);
            }
        }

        internal static string SearchFail {
            get {
                return ResourceManager.GetString("SearchFail", resourceCulture);
            }
        }

        internal static string SelectLanguage {
            get {
                return ResourceManager.GetString("SelectLanguage", resourceCulture);
            }
        }

        internal static string Shift {
            get {
                return ResourceManager.GetString("Shift", resourceCulture);
            }
        }

        internal static string Show {
            get {
                return ResourceManager.GetString("Show", resourceCulture);
            }
        }

        internal static string startDate {
            get {
                return ResourceManager.GetString("startDate", resourceCulture);
            }
        }

        internal static string Summary {
            get {
                return ResourceManager.GetString("Summary", resourceCulture);
            }
        }

        internal static string TargetValue {
            get {
                return ResourceManager.GetString("TargetValue", resourceCulture);
            }
        }

        internal static string TxtPWD {
            get {
                return ResourceManager.GetString("TxtPWD", resourceCulture);
            }
        }

        internal static string TxtUserID {
            get {
                return ResourceManager.GetString("TxtUserID", resourceCulture);
            }
        }

        internal static string VersionType {
            get {
                return ResourceManager.GetString("VersionType", resourceCulture);
            }
        }

        internal static string WIPName {
            get {
                return ResourceManager.GetString("WIPName", resourceCulture);
            }
        }

        internal static string XUENUM {
            get {
                return ResourceManager.GetString("XUENUM", resourceCulture);
            }
        }
    }
}
