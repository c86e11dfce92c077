namespace Resources {
    /// <summary>
    ///   一個強類型資源類別，用於查詢當地語系化的字串等等。
    /// </summary>
    // 這個類別是藉由 StronglyTypedResourceBuilder
    // 類別透過像是 ResGen 或 Visual Studio 這類工具以自動方式產生。
    // 若要加入或移除成員，請編輯您的 .ResX 檔，然後重新執行 ResGen
    // (利用 /str 選項)，或重建您的 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "10.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Message {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="雖然未被參考到，但此為通常可程式化使用的程式碼。")]
        internal Message() {
        }
        
        /// <summary>
        ///   傳回這個類別使用的快取的 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.Message", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   使用這個強類型的資源類別，為所有資源查閱
        ///   覆寫目前執行緒的 CurrentUICulture 屬性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AddDetailData {
            get {
                return ResourceManager.GetString("AddDetailData", resourceCulture);
            }
        }
        
        internal static string AddFailing {
            get {
                return ResourceManager.GetString("AddFailing", resourceCulture);
            }
        }
        
        internal static string AddSuccessful {
            get {
                return ResourceManager.GetString("AddSuccessful", resourceCulture);
            }
        }
        
        internal static string AddVersionSuccessful {
            get {
                return ResourceManager.GetString("AddVersionSuccessful", resourceCulture);
            }
        }
        
        internal static string AgreaterB {
            get {
                return ResourceManager.GetString("AgreaterB", resourceCulture);
            }
        }
        
        internal static string ArchivingCanceled {
            get {
                return ResourceManager.GetString("ArchivingCanceled", resourceCulture);
            }
        }
        
        internal static string ArchivingFinishBackup {
            get {
                return ResourceManager.GetString("ArchivingFinishBackup", resourceCulture);
            }
        }
        
        internal static string ArchivingNowBackup {
            get {
                return ResourceManager.GetString("ArchivingNowBackup", resourceCulture);
            }
        }
        
        internal static string ArchivingServiceClosed {
            get {
                return ResourceManager.GetString("ArchivingServiceClosed", resourceCulture);
            }
        }
        
        internal static string ArchivingStartedIdle {
            get {
                return ResourceManager.GetString("ArchivingStartedIdle", resourceCulture);
            }
        }
        
        internal static string ArchivingStarting {
            get {
                return ResourceManager.GetString("ArchivingStarting", resourceCulture);
            }
        }
        
        internal static string BusinessCopy {
            get {
                return ResourceManager.GetString("BusinessCopy", resourceCulture);
            }
        }
        
        internal static string CancelCommandSent {
            get {
                return ResourceManager.GetString("CancelCommandSent", resourceCulture);
            }
        }
        
        internal static string ChangeCulture {
            get {
                return ResourceManager.GetString("ChangeCulture", resourceCulture);
            }
        }
        
        internal static string CheckInSuccessful {
            get {
                return ResourceManager.GetString("CheckInSuccessful", resourceCulture);
            }
        }
        
        internal static string CheckOutSuccessful {
            get {
                return ResourceManager.GetString("CheckOutSuccessful", resourceCulture);
            }
        }
        
        internal static string ChgPwdSuccess {
            get {
                return ResourceManager.GetString("ChgPwdSuccess", resourceCulture);
            }
        }
        
        internal static string ComponentIsCreated {
            get {
                return ResourceManager.GetString("ComponentIsCreated", resourceCulture);
            }
        }
        
        internal static string ComponentNumError {
            get {
                return ResourceManager.GetString("ComponentNumError", resourceCulture);
            }
        }
        
        internal static string ConfirmCancelBackup {
            get {
                return ResourceManager.GetString("ConfirmCancelBackup", resourceCulture);
            }
        }
        
        internal static string ConfirmPauseAutobackup {
            get {
                return ResourceManager.GetString("ConfirmPauseAutobackup", resourceCulture);
            }
        }
        
        internal static string ConfirmPWDError {
            get {
                return ResourceManager.GetString("ConfirmPWDError", resourceCulture);
            }
        }
        
        internal static string ConfirmRestoreAutobackup {
            get {
                return ResourceManager.GetString("ConfirmRestoreAutobackup", resourceCulture);
            }
        }
        
        internal static string ConfirmRestoreCondition {
            get {
                return ResourceManager.GetString("ConfirmRestoreCondition", resourceCulture);
            }
        }
        
        internal static string ConfirmSetCondition {
            get {
                return ResourceManager.GetString("ConfirmSetCondition", resourceCulture);
            }
        }
        
        internal static string ConfirmStartingBackup {
            get {
                return ResourceManager.GetString("ConfirmStartingBackup", resourceCulture);
            }
        }
        
        internal static string CopyVersionSuccessful {
            get {
                return ResourceManager.GetString("CopyVersionSuccessful", resourceCulture);
            }
        }
        
        internal static string CreateComponentSuccessful {
            get {
                return ResourceManager.GetString("CreateComponentSuccessful", resourceCulture);
            }
        }
        
        internal static string CreateLotsuccessful {
            get {
                return ResourceManager.GetString("CreateLotsuccessful", resourceCulture);
            }
        }
        
        internal static string CreateStartLotsuccessful {
            get {
                return ResourceManager.GetString("CreateStartLotsuccessful", resourceCulture);
            }
        }
        
        internal static string CreateSubComponentSuccessful {
            get {
                return ResourceManager.GetString("CreateSubComponentSuccessful", resourceCulture);
            }
        }
        
        internal static string CultureSave {
            get {
                return ResourceManager.GetString("CultureSave", resourceCulture);
            }
        }
        
        internal static string DataHaveExistError {
            get {
                return ResourceManager.GetString("DataHaveExistError", resourceCulture);
            }
        }
        
        internal static string DealFail {
            get {
                return ResourceManager.GetString("DealFail", resourceCulture);
            }
        }
        
        internal static string DefaultFailing {
            get {
                return ResourceManager.GetString("DefaultFailing", resourceCulture);
            }
        }
        
        internal static string DefaultRouteVerError {
            get {
                return ResourceManager.GetString("DefaultRouteVerError", resourceCulture);
            }
        }
        
        internal static string DefaultSuccessful {
            get {
                return ResourceManager.GetString("DefaultSuccessful", resourceCulture);
            }
        }
        
        internal static string DeleteConfirm {
            get {
                return ResourceManager.GetString("DeleteConfirm", resourceCulture);
            }
        }
        
        internal static string DeleteFailing {
            get {
                return ResourceManager.GetString("DeleteFailing", resourceCulture);
            }
        }
        
        internal static string DeleteRecordConfirm {
            get {
                return ResourceManager.GetString("DeleteRecordConfirm", resourceCulture);
            }
        }
        
        internal static string DeleteSuccessful {
            get {
                return ResourceManager.GetString("DeleteSuccessful", resourceCulture);
            }
        }
        
        internal static string DeleteVersionSuccessful {
            get {
                return ResourceManager.GetString("DeleteVersionSuccessful", resourceCulture);
            }
        }
        
        internal static string DeveloperCopy {
            get {
                return ResourceManager.GetString("DeveloperCopy", resourceCulture);
            }
        }
        
        internal static string DisableFailing {
            get {
                return ResourceManager.GetString("DisableFailing", resourceCulture);
            }
        }
        
        internal static string DisableSuccessful {
            get {
                return ResourceManager.GetString("DisableSuccessful", resourceCulture);
            }
        }
        
        internal static string EnableFailing {
            get {
                return ResourceManager.GetString("EnableFailing", resourceCulture);
            }
        }
        
        internal static string EnableSuccessful {
            get {
                return ResourceManager.GetString("EnableSuccessful", resourceCulture);
            }
        }
        
        internal static string EndOperOutcomeLinkError {
            get {
                return ResourceManager.GetString("EndOperOutcomeLinkError", resourceCulture);
            }
        }
        
        internal static string EndOperOutcomeLinkMustJudgeError {
            get {
                return ResourceManager.GetString("EndOperOutcomeLinkMustJudgeError", resourceCulture);
            }
        }
        
        internal static string EquipStateCannotbeRun {
            get {
                return ResourceManager.GetString("EquipStateCannotbeRun", resourceCulture);
            }
        }
        
        internal static string ErrorMessage {
            get {
                return ResourceManager.GetString("ErrorMessage", resourceCulture);
            }
        }
        
        internal static string ErrorParameter {
            get {
                return ResourceManager.GetString("ErrorParameter", resourceCulture);
            }
        }
        
        internal static string ErrorSQL {
            get {
                return ResourceManager.GetString("ErrorSQL", resourceCulture);
            }
        }
        
        internal static string ExceedEquipCapacity {
            get {
                return ResourceManager.GetString("ExceedEquipCapacity", resourceCulture);
            }
        }
        
        internal static string FieldConfirmError {
            get {
                return ResourceManager.GetString("FieldConfirmError", resourceCulture);
            }
        }
        
        internal static string FieldRequired {
            get {
                return ResourceManager.GetString("FieldRequired", resourceCulture);
            }
        }
        
        internal static string FileIsNotExist {
            get {
                return ResourceManager.GetString("FileIsNotExist", resourceCulture);
            }
        }
        
        internal static string FileSizeError {
            get {
                return ResourceManager.GetString("FileSizeError", resourceCulture);
            }
        }
        
        internal static string FirstDeleteRouteVerData {
            get {
                return ResourceManager.GetString("FirstDeleteRouteVerData", resourceCulture);
            }
        }
        
        internal static string FormatError {
            get {
                return ResourceManager.GetString("FormatError", resourceCulture);
            }
        }
        
        internal static string GetArchivingServiceStatus {
            get {
                return ResourceManager.GetString("GetArchivingServiceStatus", resourceCulture);
            }
        }
        
        internal static string IllegalCopy {
            get {
                return ResourceManager.GetString("IllegalCopy", resourceCulture);
            }
        }
        
        internal static string IllegalInput {
            get {
                return ResourceManager.GetString("IllegalInput", resourceCulture);
            }
        }
        
        internal static string ImportSuccessful {
            get {
                return ResourceManager.GetString("ImportSuccessful", resourceCulture);
            }
        }
        
        internal static string InputDataDuplicate {
            get {
                return ResourceManager.GetString("InputDataDuplicate", resourceCulture);
            }
        }
        
        internal static string InputError {
            get {
                return ResourceManager.GetString("InputError", resourceCulture);
            }
        }
        
        internal static string InputFieldNotExist {
            get {
                return ResourceManager.GetString("InputFieldNotExist", resourceCulture);
            }
        }
        
        internal static string InputFormatError {
            get {
                return ResourceManager.GetString("InputFormatError", resourceCulture);
            }
        }
        
        internal static string LimitCopy {
            get {
                return ResourceManager.GetString("LimitCopy", resourceCulture);
            }
        }
        
        internal static string ListNoSelectItem {
            get {
                return ResourceManager.GetString("ListNoSelectItem", resourceCulture);
            }
        }
        
        internal static string LoadDataFail {
            get {
                return ResourceManager.GetString("LoadDataFail", resourceCulture);
            }
        }
        
        internal static string LoginFail {
            get {
                return ResourceManager.GetString("LoginFail", resourceCulture);
            }
        }
        
        internal static string LoginUserPasswordIncorrect {
            get {
                return ResourceManager.GetString("LoginUserPasswordIncorrect", resourceCulture);
            }
        }
        
        internal static string LotComponentIsNotCreated {
            get {
                return ResourceManager.GetString("LotComponentIsNotCreated", resourceCulture);
            }
        }
        
        internal static string LotCurrentRuleError {
            get {
                return ResourceManager.GetString("LotCurrentRuleError", resourceCulture);
            }
        }
        
        internal static string LotFunISNull {
            get {
                return ResourceManager.GetString("LotFunISNull", resourceCulture);
            }
        }
        
        internal static string LotModifyAttrIsNull {
            get {
                return ResourceManager.GetString("LotModifyAttrIsNull", resourceCulture);
            }
        }
        
        internal static string LotNotHaveComponent {
            get {
                return ResourceManager.GetString("LotNotHaveComponent", resourceCulture);
            }
        }
        
        internal static string LotNotHaveSubComponent {
            get {
                return ResourceManager.GetString("LotNotHaveSubComponent", resourceCulture);
            }
        }
        
        internal static string LotStatusError {
            get {
                return ResourceManager.GetString("LotStatusError", resourceCulture);
            }
        }
        
        internal static string LotSubComponentAllCreate {
            get {
                return ResourceManager.GetString("LotSubComponentAllCreate", resourceCulture);
            }
        }
        
        internal static string MastgreaterZero {
            get {
                return ResourceManager.GetString("MastgreaterZero", resourceCulture);
            }
        }
        
        internal static string MustAssignRule {
            get {
                return ResourceManager.GetString("MustAssignRule", resourceCulture);
            }
        }
        
        internal static string MustDefaultPackage {
            get {
                return ResourceManager.GetString("MustDefaultPackage", resourceCulture);
            }
        }
        
        internal static string MustDefaultRoute {
            get {
                return ResourceManager.GetString("MustDefaultRoute", resourceCulture);
            }
        }
        
        internal static string MustHaveEDCSetup {
            get {
                return ResourceManager.GetString("MustHaveEDCSetup", resourceCulture);
            }
        }
        
        internal static string MustHaveEndOperation {
            get {
                return ResourceManager.GetString("MustHaveEndOperation", resourceCulture);
            }
        }
        
        internal static string MustHaveEquipMlotData {
            get {
                return ResourceManager.GetString("MustHaveEquipMlotData", resourceCulture);
            }
        }
        
        internal static string MustHaveNextOperationError {
            get {
                return ResourceManager.GetString("MustHaveNextOperationError", resourceCulture);
            }
        }
        
        internal static string MustHaveOperDefectSetup {
            get {
                return ResourceManager.GetString("MustHaveOperDefectSetup", resourceCulture);
            }
        }
        
        internal static string MustHaveOperIncomeLink {
            get {
                return ResourceManager.GetString("MustHaveOperIncomeLink", resourceCulture);
            }
        }
        
        internal static string MustHaveOperMatEnough {
            get {
                return ResourceManager.GetString("MustHaveOperMatEnough", resourceCulture);
            }
        }
        
        internal static string MustHaveOperMatSetup {
            get {
                return ResourceManager.GetString("MustHaveOperMatSetup", resourceCulture);
            }
        }
        
        internal static string MustHaveOperOutcomeLink {
            get {
                return ResourceManager.GetString("MustHaveOperOutcomeLink", resourceCulture);
            }
        }
        
        internal static string MustHaveOperReasonSetup {
            get {
                return ResourceManager.GetString("MustHaveOperReasonSetup", resourceCulture);
            }
        }
        
        internal static string MustHaveQCOperAQLSetup {
            get {
                return ResourceManager.GetString("MustHaveQCOperAQLSetup", resourceCulture);
            }
        }
        
        internal static string MustHaveQCOperChekItemSetup {
            get {
                return ResourceManager.GetString("MustHaveQCOperChekItemSetup", resourceCulture);
            }
        }
        
        internal static string MustHaveStartOperation {
            get {
                return ResourceManager.GetString("MustHaveStartOperation", resourceCulture);
            }
        }
        
        internal static string MustInput {
            get {
                return ResourceManager.GetString("MustInput", resourceCulture);
            }
        }
        
        internal static string MustInputEdcLegelDisplayNameString {
            get {
                return ResourceManager.GetString("MustInputEdcLegelDisplayNameString", resourceCulture);
            }
        }
        
        internal static string MustIsNumber {
            get {
                return ResourceManager.GetString("MustIsNumber", resourceCulture);
            }
        }
        
        internal static string MustNoZero {
            get {
                return ResourceManager.GetString("MustNoZero", resourceCulture);
            }
        }
        
        internal static string MustNumber {
            get {
                return ResourceManager.GetString("MustNumber", resourceCulture);
            }
        }
        
        internal static string MustSelect {
            get {
                return ResourceManager.GetString("MustSelect", resourceCulture);
            }
        }
        
        internal static string MustSetUserControlAttribute {
            get {
                return ResourceManager.GetString("MustSetUserControlAttribute", resourceCulture);
            }
        }
        
        internal static string MustStartOperationError {
            get {
                return ResourceManager.GetString("MustStartOperationError", resourceCulture);
            }
        }
        
        internal static string MustTheSameRouteVer {
            get {
                return ResourceManager.GetString("MustTheSameRouteVer", resourceCulture);
            }
        }
        
        internal static string NoDataChanged {
            get {
                return ResourceManager.GetString("NoDataChanged", resourceCulture);
            }
        }
        
        internal static string NoDataFound {
            get {
                return ResourceManager.GetString("NoDataFound", resourceCulture);
            }
        }
        
        internal static string NoDataQueryFOUND {
            get {
                return ResourceManager.GetString("NoDataQueryFOUND", resourceCulture);
            }
        }
        
        internal static string NoEnableVersionData {
            get {
                return ResourceManager.GetString("NoEnableVersionData", resourceCulture);
            }
        }
        
        internal static string NoQueryCondition {
            get {
                return ResourceManager.GetString("NoQueryCondition", resourceCulture);
            }
        }
        
        internal static string NormalSuccessful {
            get {
                return ResourceManager.GetString("NormalSuccessful", resourceCulture);
            }
        }
        
        internal static string NotDefineSwitchCase {
            get {
                return ResourceManager.GetString("NotDefineSwitchCase", resourceCulture);
            }
        }
        
        internal static string NotEnable {
            get {
                return ResourceManager.GetString("NotEnable", resourceCulture);
            }
        }
        
        internal static string NotExist {
            get {
                return ResourceManager.GetString("NotExist", resourceCulture);
            }
        }
        
        internal static string NotFoundQCAqlData {
            get {
                return ResourceManager.GetString("NotFoundQCAqlData", resourceCulture);
            }
        }
        
        internal static string NumberLimit {
            get {
                return ResourceManager.GetString("NumberLimit", resourceCulture);
            }
        }
        
        internal static string PauseAutobackupCommandSent {
            get {
                return ResourceManager.GetString("PauseAutobackupCommandSent", resourceCulture);
            }
        }
        
        internal static string PersonalCopy {
            get {
                return ResourceManager.GetString("PersonalCopy", resourceCulture);
            }
        }
        
        internal static string PleaseChoose {
            get {
                return ResourceManager.GetString("PleaseChoose", resourceCulture);
            }
        }
        
        internal static string PleaseDataQuery {
            get {
                return ResourceManager.GetString("PleaseDataQuery", resourceCulture);
            }
        }
        
        internal static string PleaseInputLot {
            get {
                return ResourceManager.GetString("PleaseInputLot", resourceCulture);
            }
        }
        
        internal static string PleaseSetFieldSource {
            get {
                return ResourceManager.GetString("PleaseSetFieldSource", resourceCulture);
            }
        }
        
        internal static string QCCheckInError {
            get {
                return ResourceManager.GetString("QCCheckInError", resourceCulture);
            }
        }
        
        internal static string RestoreAutobackupCommandSent {
            get {
                return ResourceManager.GetString("RestoreAutobackupCommandSent", resourceCulture);
            }
        }
        
        internal static string RestoreConditionCommandSent {
            get {
                return ResourceManager.GetString("RestoreConditionCommandSent", resourceCulture);
            }
        }
        
        internal static string RouteOperDefaultError {
            get {
                return ResourceManager.GetString("RouteOperDefaultError", resourceCulture);
            }
        }
        
        internal static string RuleExecuteFailing {
            get {
                return ResourceManager.GetString("RuleExecuteFailing", resourceCulture);
            }
        }
        
        internal static string RuleExecuteSuccessful {
            get {
                return ResourceManager.GetString("RuleExecuteSuccessful", resourceCulture);
            }
        }
        
        internal static string SayHi {
            get {
                return ResourceManager.GetString("SayHi", resourceCulture);
            }
        }
        
        internal static string SelectConditions {
            get {
                return ResourceManager.GetString("SelectConditions", resourceCulture);
            }
        }
        
        internal static string SelectFieldRelateFieldIsNull {
            get {
                return ResourceManager.GetString("SelectFieldRelateFieldIsNull", resourceCulture);
            }
        }
        
        internal static string ServiceBackupCanNotStart {
            get {
                return ResourceManager.GetString("ServiceBackupCanNotStart", resourceCulture);
            }
        }
        
        internal static string SetConditionCommandSent {
            get {
                return ResourceManager.GetString("SetConditionCommandSent", resourceCulture);
            }
        }
        
        internal static string SetDefaultRouteError {
            get {
                return ResourceManager.GetString("SetDefaultRouteError", resourceCulture);
            }
        }
        
        internal static string SetDefaultVersionSuccessful {
            get {
                return ResourceManager.GetString("SetDefaultVersionSuccessful", resourceCulture);
            }
        }
        
        internal static string StartCommandSent {
            get {
                return ResourceManager.GetString("StartCommandSent", resourceCulture);
            }
        }
        
        internal static string StartLotsuccessful {
            get {
                return ResourceManager.GetString("StartLotsuccessful", resourceCulture);
            }
        }
        
        internal static string StartOperIncomeLinkError {
            get {
                return ResourceManager.GetString("StartOperIncomeLinkError", resourceCulture);
            }
        }
        
        internal static string StatusError {
            get {
                return ResourceManager.GetString("StatusError", resourceCulture);
            }
        }
        
        internal static string SubComponentIsCreated {
            get {
                return ResourceManager.GetString("SubComponentIsCreated", resourceCulture);
            }
        }
        
        internal static string SubComponentNumError {
            get {
                return ResourceManager.GetString("SubComponentNumError", resourceCulture);
            }
        }
        
        internal static string TextBoxFieldRelateFieldIsNull {
            get {
                return ResourceManager.GetString("TextBoxFieldRelateFieldIsNull", resourceCulture);
            }
        }
        
        internal static string UniqueError {
            get {
                return ResourceManager.GetString("UniqueError", resourceCulture);
            }
        }
        
        internal static string UpdateFailing {
            get {
                return ResourceManager.GetString("UpdateFailing", resourceCulture);
            }
        }
        
        internal static string UpdateStateSuccessful {
            get {
                return ResourceManager.GetString("UpdateStateSuccessful", resourceCulture);
            }
        }
        
        internal static string UpdateSuccessful {
            get {
                return ResourceManager.GetString("UpdateSuccessful", resourceCulture);
            }
        }
        
        internal static string UploadFileSuccessful {
            get {
                return ResourceManager.GetString("UploadFileSuccessful", resourceCulture);
            }
        }
        
        internal static string UploadFileTypeError {
            get {
                return ResourceManager.GetString("UploadFileTypeError", resourceCulture);
            }
        }
        
        internal static string URLNotExist {
            get {
                return ResourceManager.GetString("URLNotExist", resourceCulture);
            }
        }
        
        internal static string WOAlreadlyRelease {
            get {
                return ResourceManager.GetString("WOAlreadlyRelease", resourceCulture);
            }
        }
        
        internal static string WOReleaseDelFail {
            get {
                return ResourceManager.GetString("WOReleaseDelFail", resourceCulture);
            }
        }
    }
}
