namespace DeviceManagerMobileUi
{
    /// <summary>
    /// Generated from the resx file; edits here are lost when the file is regenerated, so change
    /// the resx entries instead.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Localization_en_US {
        
        /// <summary>
        /// Created on first use of ResourceManager and then kept for the lifetime of the app
        /// domain.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Stays null until Culture is set; a null culture makes every lookup use the current UI
        /// culture of the calling thread.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor has no use, since every member is static; the attribute keeps the
        /// analyzer from flagging it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Localization_en_US() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The check and the assignment are not locked, so two threads reading first at the
                // same moment may each build a manager; both are equivalent and the later
                // assignment is the one kept.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the manifest name of the embedded resources
                    // exactly, hyphen included; if it differs, every lookup below throws
                    // MissingManifestResourceException instead of returning text.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DeviceManagerMobileUi.Localization_en-US", typeof(Localization_en_US).Assembly);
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
            // Setting null returns the lookups to the thread's current UI culture.
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AdvMod {
            get {
                // Every property passes the same culture field, so a Culture change shows up on
                // the next read of any text.
                return ResourceManager.GetString("AdvMod", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key string, not the property name, is what the resx must contain; renaming the
        /// property alone keeps the lookup, renaming only the key breaks it.
        /// </summary>
        internal static string BleActualFormat {
            get {
                // GetString returns null when the key is absent from this culture and from every
                // fallback, so callers receive null rather than an exception for a missing entry.
                return ResourceManager.GetString("BleActualFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// A text whose key ends in Format is returned as stored; any placeholders in it are filled
        /// by the caller, not here.
        /// </summary>
        internal static string BleAvailableFormat {
            get {
                return ResourceManager.GetString("BleAvailableFormat", resourceCulture);
            }
        }
        
        internal static string BleBuzzOpt {
            get {
                return ResourceManager.GetString("BleBuzzOpt", resourceCulture);
            }
        }
        
        internal static string BleFirmOpt {
            get {
                return ResourceManager.GetString("BleFirmOpt", resourceCulture);
            }
        }
        
        internal static string BleFirmVersion {
            get {
                return ResourceManager.GetString("BleFirmVersion", resourceCulture);
            }
        }
        
        internal static string BleHardProduct {
            get {
                return ResourceManager.GetString("BleHardProduct", resourceCulture);
            }
        }
        
        internal static string BleHardVersion {
            get {
                return ResourceManager.GetString("BleHardVersion", resourceCulture);
            }
        }
        
        internal static string BleLedOpt {
            get {
                return ResourceManager.GetString("BleLedOpt", resourceCulture);
            }
        }
        
        internal static string BleScanFinish {
            get {
                return ResourceManager.GetString("BleScanFinish", resourceCulture);
            }
        }
        
        internal static string BleScanLoading {
            get {
                return ResourceManager.GetString("BleScanLoading", resourceCulture);
            }
        }
        
        internal static string BleStateUnknown {
            get {
                return ResourceManager.GetString("BleStateUnknown", resourceCulture);
            }
        }
        
        internal static string BleTagConnected {
            get {
                return ResourceManager.GetString("BleTagConnected", resourceCulture);
            }
        }
        
        internal static string BleTagConnecting {
            get {
                return ResourceManager.GetString("BleTagConnecting", resourceCulture);
            }
        }
        
        internal static string BleTagDisconnected {
            get {
                return ResourceManager.GetString("BleTagDisconnected", resourceCulture);
            }
        }
        
        internal static string CalibReport {
            get {
                return ResourceManager.GetString("CalibReport", resourceCulture);
            }
        }
        
        internal static string CalibReportNumberMeasures {
            get {
                return ResourceManager.GetString("CalibReportNumberMeasures", resourceCulture);
            }
        }
        
        internal static string ConnectedMod {
            get {
                return ResourceManager.GetString("ConnectedMod", resourceCulture);
            }
        }
        
        internal static string DataloggerGetInfos {
            get {
                return ResourceManager.GetString("DataloggerGetInfos", resourceCulture);
            }
        }
        
        internal static string DataloggerMod {
            get {
                return ResourceManager.GetString("DataloggerMod", resourceCulture);
            }
        }
        
        internal static string DataloggerNoCoeff {
            get {
                return ResourceManager.GetString("DataloggerNoCoeff", resourceCulture);
            }
        }
        
        internal static string DateCalibReport {
            get {
                return ResourceManager.GetString("DateCalibReport", resourceCulture);
            }
        }
        
        internal static string DialogSelectionExport {
            get {
                return ResourceManager.GetString("DialogSelectionExport", resourceCulture);
            }
        }
        
        internal static string DialogSelectionTitleExport {
            get {
                return ResourceManager.GetString("DialogSelectionTitleExport", resourceCulture);
            }
        }
        
        /// <summary>
        /// The numbered DocDetail keys are separate entries; adding a number needs a new resx entry
        /// and a new property, nothing here enumerates them.
        /// </summary>
        internal static string DocDetail_01 {
            get {
                return ResourceManager.GetString("DocDetail_01", resourceCulture);
            }
        }
        
        internal static string DocDetail_02 {
            get {
                return ResourceManager.GetString("DocDetail_02", resourceCulture);
            }
        }
        
        internal static string DocDetail_03 {
            get {
                return ResourceManager.GetString("DocDetail_03", resourceCulture);
            }
        }
        
        internal static string DocDetail_04 {
            get {
                return ResourceManager.GetString("DocDetail_04", resourceCulture);
            }
        }
        
        internal static string DocDetail_05 {
            get {
                return ResourceManager.GetString("DocDetail_05", resourceCulture);
            }
        }
        
        internal static string DocDetail_06 {
            get {
                return ResourceManager.GetString("DocDetail_06", resourceCulture);
            }
        }
        
        internal static string DocDetail_07 {
            get {
                return ResourceManager.GetString("DocDetail_07", resourceCulture);
            }
        }
        
        internal static string DocDetail_08 {
            get {
                return ResourceManager.GetString("DocDetail_08", resourceCulture);
            }
        }
        
        internal static string DocDetail_09 {
            get {
                return ResourceManager.GetString("DocDetail_09", resourceCulture);
            }
        }
        
        internal static string DocDetail_10 {
            get {
                return ResourceManager.GetString("DocDetail_10", resourceCulture);
            }
        }
        
        internal static string DocDetail_11 {
            get {
                return ResourceManager.GetString("DocDetail_11", resourceCulture);
            }
        }
        
        internal static string DocDetail_12 {
            get {
                return ResourceManager.GetString("DocDetail_12", resourceCulture);
            }
        }
        
        internal static string DocDetail_13 {
            get {
                return ResourceManager.GetString("DocDetail_13", resourceCulture);
            }
        }
        
        /// <summary>
        /// The numbered DocTitle keys follow the same rule as the DocDetail keys: one resx entry
        /// and one property each.
        /// </summary>
        internal static string DocTitle_01 {
            get {
                return ResourceManager.GetString("DocTitle_01", resourceCulture);
            }
        }
        
        internal static string DocTitle_02 {
            get {
                return ResourceManager.GetString("DocTitle_02", resourceCulture);
            }
        }
        
        internal static string DocTitle_03 {
            get {
                return ResourceManager.GetString("DocTitle_03", resourceCulture);
            }
        }
        
        internal static string DocTitle_04 {
            get {
                return ResourceManager.GetString("DocTitle_04", resourceCulture);
            }
        }
        
        internal static string DocTitleBlueConnect {
            get {
                return ResourceManager.GetString("DocTitleBlueConnect", resourceCulture);
            }
        }
        
        internal static string DocTitleBlueData {
            get {
                return ResourceManager.GetString("DocTitleBlueData", resourceCulture);
            }
        }
        
        internal static string DocTitleBlueTag {
            get {
                return ResourceManager.GetString("DocTitleBlueTag", resourceCulture);
            }
        }
        
        internal static string DocTitleDataEn {
            get {
                return ResourceManager.GetString("DocTitleDataEn", resourceCulture);
            }
        }
        
        internal static string DocTitleExport {
            get {
                return ResourceManager.GetString("DocTitleExport", resourceCulture);
            }
        }
        
        internal static string DocTitleParameterData {
            get {
                return ResourceManager.GetString("DocTitleParameterData", resourceCulture);
            }
        }
        
        internal static string DocTitleParameterTag {
            get {
                return ResourceManager.GetString("DocTitleParameterTag", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is read through the same resource set as the others; the property does nothing
        /// specific to the export format it names.
        /// </summary>
        internal static string En12830FormatExport {
            get {
                return ResourceManager.GetString("En12830FormatExport", resourceCulture);
            }
        }
        
        internal static string ExportDataTo {
            get {
                return ResourceManager.GetString("ExportDataTo", resourceCulture);
            }
        }
        
        internal static string ExportEtalon {
            get {
                return ResourceManager.GetString("ExportEtalon", resourceCulture);
            }
        }
        
        internal static string ExportFileName {
            get {
                return ResourceManager.GetString("ExportFileName", resourceCulture);
            }
        }
        
        internal static string ExportFormat {
            get {
                return ResourceManager.GetString("ExportFormat", resourceCulture);
            }
        }
        
        internal static string ExportListFile {
            get {
                return ResourceManager.GetString("ExportListFile", resourceCulture);
            }
        }
        
        internal static string ExportMyTag {
            get {
                return ResourceManager.GetString("ExportMyTag", resourceCulture);
            }
        }
        
        internal static string ExportStart {
            get {
                return ResourceManager.GetString("ExportStart", resourceCulture);
            }
        }
        
        internal static string ExportSummary {
            get {
                return ResourceManager.GetString("ExportSummary", resourceCulture);
            }
        }
        
        internal static string HeaderBatt {
            get {
                return ResourceManager.GetString("HeaderBatt", resourceCulture);
            }
        }
        
        internal static string HeaderCounter {
            get {
                return ResourceManager.GetString("HeaderCounter", resourceCulture);
            }
        }
        
        internal static string HeaderDay {
            get {
                return ResourceManager.GetString("HeaderDay", resourceCulture);
            }
        }
        
        internal static string HeaderFunction {
            get {
                return ResourceManager.GetString("HeaderFunction", resourceCulture);
            }
        }
        
        internal static string HeaderHumi {
            get {
                return ResourceManager.GetString("HeaderHumi", resourceCulture);
            }
        }
        
        internal static string HeaderNetwork {
            get {
                return ResourceManager.GetString("HeaderNetwork", resourceCulture);
            }
        }
        
        internal static string HeaderSensor {
            get {
                return ResourceManager.GetString("HeaderSensor", resourceCulture);
            }
        }
        
        internal static string HeaderState {
            get {
                return ResourceManager.GetString("HeaderState", resourceCulture);
            }
        }
        
        internal static string HeaderTemp {
            get {
                return ResourceManager.GetString("HeaderTemp", resourceCulture);
            }
        }
        
        internal static string HeaderTime {
            get {
                return ResourceManager.GetString("HeaderTime", resourceCulture);
            }
        }
        
        internal static string HeaderXaxis {
            get {
                return ResourceManager.GetString("HeaderXaxis", resourceCulture);
            }
        }
        
        internal static string HeaderYaxis {
            get {
                return ResourceManager.GetString("HeaderYaxis", resourceCulture);
            }
        }
        
        internal static string HeaderZaxis {
            get {
                return ResourceManager.GetString("HeaderZaxis", resourceCulture);
            }
        }
        
        internal static string LocalFileTitle {
            get {
                return ResourceManager.GetString("LocalFileTitle", resourceCulture);
            }
        }
        
        internal static string NfcEasyDisable {
            get {
                return ResourceManager.GetString("NfcEasyDisable", resourceCulture);
            }
        }
        
        internal static string NfcEasyEnable {
            get {
                return ResourceManager.GetString("NfcEasyEnable", resourceCulture);
            }
        }
        
        internal static string NfcStateLoading {
            get {
                return ResourceManager.GetString("NfcStateLoading", resourceCulture);
            }
        }
        
        internal static string NfcStateReadNok {
            get {
                return ResourceManager.GetString("NfcStateReadNok", resourceCulture);
            }
        }
        
        internal static string NfcStateReadOk {
            get {
                return ResourceManager.GetString("NfcStateReadOk", resourceCulture);
            }
        }
        
        internal static string NfcStateWLoading {
            get {
                return ResourceManager.GetString("NfcStateWLoading", resourceCulture);
            }
        }
        
        internal static string NfcStateWriteNok {
            get {
                return ResourceManager.GetString("NfcStateWriteNok", resourceCulture);
            }
        }
        
        internal static string NfcStateWriteOk {
            get {
                return ResourceManager.GetString("NfcStateWriteOk", resourceCulture);
            }
        }
        
        internal static string NoConfigToShow {
            get {
                return ResourceManager.GetString("NoConfigToShow", resourceCulture);
            }
        }
        
        internal static string NoTagToShow {
            get {
                return ResourceManager.GetString("NoTagToShow", resourceCulture);
            }
        }
        
        internal static string RecordOneTxt {
            get {
                return ResourceManager.GetString("RecordOneTxt", resourceCulture);
            }
        }
        
        internal static string RecordSecondTxt {
            get {
                return ResourceManager.GetString("RecordSecondTxt", resourceCulture);
            }
        }
        
        internal static string SetCalibStateActive {
            get {
                return ResourceManager.GetString("SetCalibStateActive", resourceCulture);
            }
        }
        
        internal static string SetCalibStateInactive {
            get {
                return ResourceManager.GetString("SetCalibStateInactive", resourceCulture);
            }
        }
        
        internal static string TabAdvancedMod {
            get {
                return ResourceManager.GetString("TabAdvancedMod", resourceCulture);
            }
        }
        
        internal static string TabEasyMod {
            get {
                return ResourceManager.GetString("TabEasyMod", resourceCulture);
            }
        }
        
        internal static string TagStateDisable {
            get {
                return ResourceManager.GetString("TagStateDisable", resourceCulture);
            }
        }
        
        internal static string TagStateEnable {
            get {
                return ResourceManager.GetString("TagStateEnable", resourceCulture);
            }
        }
        
        /// <summary>
        /// TextPuce1 to TextPuce3 are three independent entries; their order on screen is set by
        /// whoever reads them.
        /// </summary>
        internal static string TextPuce1 {
            get {
                return ResourceManager.GetString("TextPuce1", resourceCulture);
            }
        }
        
        internal static string TextPuce2 {
            get {
                return ResourceManager.GetString("TextPuce2", resourceCulture);
            }
        }
        
        internal static string TextPuce3 {
            get {
                return ResourceManager.GetString("TextPuce3", resourceCulture);
            }
        }
        
        internal static string TitleAbout {
            get {
                return ResourceManager.GetString("TitleAbout", resourceCulture);
            }
        }
        
        internal static string TitleAddDeleteTemp {
            get {
                return ResourceManager.GetString("TitleAddDeleteTemp", resourceCulture);
            }
        }
        
        internal static string TitleBleSecurity {
            get {
                return ResourceManager.GetString("TitleBleSecurity", resourceCulture);
            }
        }
        
        internal static string TitleCalibParameter {
            get {
                return ResourceManager.GetString("TitleCalibParameter", resourceCulture);
            }
        }
        
        internal static string TitleCalibState {
            get {
                return ResourceManager.GetString("TitleCalibState", resourceCulture);
            }
        }
        
        internal static string TitleConnectedBle {
            get {
                return ResourceManager.GetString("TitleConnectedBle", resourceCulture);
            }
        }
        
        internal static string TitleConstraints {
            get {
                return ResourceManager.GetString("TitleConstraints", resourceCulture);
            }
        }
        
        internal static string TitleDatalogLogStart {
            get {
                return ResourceManager.GetString("TitleDatalogLogStart", resourceCulture);
            }
        }
        
        internal static string TitleDatalogParam {
            get {
                return ResourceManager.GetString("TitleDatalogParam", resourceCulture);
            }
        }
        
        internal static string TitleDatalogReport {
            get {
                return ResourceManager.GetString("TitleDatalogReport", resourceCulture);
            }
        }
        
        internal static string TitleDataReceive {
            get {
                return ResourceManager.GetString("TitleDataReceive", resourceCulture);
            }
        }
        
        internal static string TitleDescription {
            get {
                return ResourceManager.GetString("TitleDescription", resourceCulture);
            }
        }
        
        internal static string TitleEtalRes {
            get {
                return ResourceManager.GetString("TitleEtalRes", resourceCulture);
            }
        }
        
        internal static string TitleEtalState {
            get {
                return ResourceManager.GetString("TitleEtalState", resourceCulture);
            }
        }
        
        internal static string TitleEtalValues {
            get {
                return ResourceManager.GetString("TitleEtalValues", resourceCulture);
            }
        }
        
        internal static string TitleExpoPoly {
            get {
                return ResourceManager.GetString("TitleExpoPoly", resourceCulture);
            }
        }
        
        internal static string TitleGraphicDatalogger {
            get {
                return ResourceManager.GetString("TitleGraphicDatalogger", resourceCulture);
            }
        }
        
        internal static string TitleHelp {
            get {
                return ResourceManager.GetString("TitleHelp", resourceCulture);
            }
        }
        
        internal static string TitlePolyCoeff {
            get {
                return ResourceManager.GetString("TitlePolyCoeff", resourceCulture);
            }
        }
        
        internal static string TitleQuickEnable {
            get {
                return ResourceManager.GetString("TitleQuickEnable", resourceCulture);
            }
        }
        
        internal static string TitleRawDataDatalogger {
            get {
                return ResourceManager.GetString("TitleRawDataDatalogger", resourceCulture);
            }
        }
        
        internal static string TitleReportCalib {
            get {
                return ResourceManager.GetString("TitleReportCalib", resourceCulture);
            }
        }
        
        internal static string TitleSensorConfig {
            get {
                return ResourceManager.GetString("TitleSensorConfig", resourceCulture);
            }
        }
        
        internal static string TitleSettings {
            get {
                return ResourceManager.GetString("TitleSettings", resourceCulture);
            }
        }
        
        internal static string TitleShowEtal {
            get {
                return ResourceManager.GetString("TitleShowEtal", resourceCulture);
            }
        }
        
        internal static string TitleTagInfosBle {
            get {
                return ResourceManager.GetString("TitleTagInfosBle", resourceCulture);
            }
        }
        
        internal static string TitleValueCalibration {
            get {
                return ResourceManager.GetString("TitleValueCalibration", resourceCulture);
            }
        }
        
        internal static string TxtAddSensor {
            get {
                return ResourceManager.GetString("TxtAddSensor", resourceCulture);
            }
        }
        
        internal static string TxtBadPwd {
            get {
                return ResourceManager.GetString("TxtBadPwd", resourceCulture);
            }
        }
        
        internal static string TxtBatState {
            get {
                return ResourceManager.GetString("TxtBatState", resourceCulture);
            }
        }
        
        internal static string TxtBeginDate {
            get {
                return ResourceManager.GetString("TxtBeginDate", resourceCulture);
            }
        }
        
        internal static string TxtBleList {
            get {
                return ResourceManager.GetString("TxtBleList", resourceCulture);
            }
        }
        
        internal static string TxtBleName {
            get {
                return ResourceManager.GetString("TxtBleName", resourceCulture);
            }
        }
        
        internal static string TxtBleState {
            get {
                return ResourceManager.GetString("TxtBleState", resourceCulture);
            }
        }
        
        internal static string TxtCalibActive {
            get {
                return ResourceManager.GetString("TxtCalibActive", resourceCulture);
            }
        }
        
        internal static string TxtCalibInactive {
            get {
                return ResourceManager.GetString("TxtCalibInactive", resourceCulture);
            }
        }
        
        internal static string TxtCompatibleFirm {
            get {
                return ResourceManager.GetString("TxtCompatibleFirm", resourceCulture);
            }
        }
        
        internal static string TxtConfiguration {
            get {
                return ResourceManager.GetString("TxtConfiguration", resourceCulture);
            }
        }
        
        internal static string TxtConnectionError {
            get {
                return ResourceManager.GetString("TxtConnectionError", resourceCulture);
            }
        }
        
        internal static string TxtContactUs {
            get {
                return ResourceManager.GetString("TxtContactUs", resourceCulture);
            }
        }
        
        internal static string TxtDataloggerMod {
            get {
                return ResourceManager.GetString("TxtDataloggerMod", resourceCulture);
            }
        }
        
        internal static string TxtDateStartNotLaunched {
            get {
                return ResourceManager.GetString("TxtDateStartNotLaunched", resourceCulture);
            }
        }
        
        internal static string TxtDecimal {
            get {
                return ResourceManager.GetString("TxtDecimal", resourceCulture);
            }
        }
        
        internal static string TxtDigiState {
            get {
                return ResourceManager.GetString("TxtDigiState", resourceCulture);
            }
        }
        
        internal static string TxtDisable {
            get {
                return ResourceManager.GetString("TxtDisable", resourceCulture);
            }
        }
        
        internal static string TxtEnable {
            get {
                return ResourceManager.GetString("TxtEnable", resourceCulture);
            }
        }
        
        internal static string TxtErase {
            get {
                return ResourceManager.GetString("TxtErase", resourceCulture);
            }
        }
        
        internal static string TxtError {
            get {
                return ResourceManager.GetString("TxtError", resourceCulture);
            }
        }
        
        internal static string TxtErrorParameter {
            get {
                return ResourceManager.GetString("TxtErrorParameter", resourceCulture);
            }
        }
        
        internal static string TxtErrorSecurityBle {
            get {
                return ResourceManager.GetString("TxtErrorSecurityBle", resourceCulture);
            }
        }
        
        internal static string TxtExpo {
            get {
                return ResourceManager.GetString("TxtExpo", resourceCulture);
            }
        }
        
        internal static string TxtFailCalib {
            get {
                return ResourceManager.GetString("TxtFailCalib", resourceCulture);
            }
        }
        
        internal static string TxtFailDatalogger {
            get {
                return ResourceManager.GetString("TxtFailDatalogger", resourceCulture);
            }
        }
        
        internal static string TxtFailReport {
            get {
                return ResourceManager.GetString("TxtFailReport", resourceCulture);
            }
        }
        
        internal static string TxtFilterBle {
            get {
                return ResourceManager.GetString("TxtFilterBle", resourceCulture);
            }
        }
        
        internal static string TxtFonctionnalities {
            get {
                return ResourceManager.GetString("TxtFonctionnalities", resourceCulture);
            }
        }
        
        internal static string TxtFunctionWrap {
            get {
                return ResourceManager.GetString("TxtFunctionWrap", resourceCulture);
            }
        }
        
        internal static string TxtHomeHelp {
            get {
                return ResourceManager.GetString("TxtHomeHelp", resourceCulture);
            }
        }
        
        internal static string TxtHomeQuestion {
            get {
                return ResourceManager.GetString("TxtHomeQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key spellings such as this one are matched character for character against the resx, so
        /// correcting the spelling in one place only makes the lookup return null.
        /// </summary>
        internal static string TxtLogAlreadyStoped {
            get {
                return ResourceManager.GetString("TxtLogAlreadyStoped", resourceCulture);
            }
        }
        
        internal static string TxtMacAdress {
            get {
                return ResourceManager.GetString("TxtMacAdress", resourceCulture);
            }
        }
        
        internal static string TxtModifyExpoPoly {
            get {
                return ResourceManager.GetString("TxtModifyExpoPoly", resourceCulture);
            }
        }
        
        internal static string TxtModifyTemp {
            get {
                return ResourceManager.GetString("TxtModifyTemp", resourceCulture);
            }
        }
        
        internal static string TxtNotDatalogger {
            get {
                return ResourceManager.GetString("TxtNotDatalogger", resourceCulture);
            }
        }
        
        internal static string TxtPopupApproach {
            get {
                return ResourceManager.GetString("TxtPopupApproach", resourceCulture);
            }
        }
        
        internal static string TxtPopupApproachCancel {
            get {
                return ResourceManager.GetString("TxtPopupApproachCancel", resourceCulture);
            }
        }
        
        internal static string TxtPopupApproachText {
            get {
                return ResourceManager.GetString("TxtPopupApproachText", resourceCulture);
            }
        }
        
        internal static string TxtPopupBleWarningText {
            get {
                return ResourceManager.GetString("TxtPopupBleWarningText", resourceCulture);
            }
        }
        
        internal static string TxtPopupDatalogInfos {
            get {
                return ResourceManager.GetString("TxtPopupDatalogInfos", resourceCulture);
            }
        }
        
        internal static string TxtPopupFail {
            get {
                return ResourceManager.GetString("TxtPopupFail", resourceCulture);
            }
        }
        
        internal static string TxtPopupFailText {
            get {
                return ResourceManager.GetString("TxtPopupFailText", resourceCulture);
            }
        }
        
        internal static string TxtPopupIncompatibleText {
            get {
                return ResourceManager.GetString("TxtPopupIncompatibleText", resourceCulture);
            }
        }
        
        internal static string TxtPopupInfo {
            get {
                return ResourceManager.GetString("TxtPopupInfo", resourceCulture);
            }
        }
        
        internal static string TxtPopupInfoText {
            get {
                return ResourceManager.GetString("TxtPopupInfoText", resourceCulture);
            }
        }
        
        internal static string TxtPopupLoadDatalogger {
            get {
                return ResourceManager.GetString("TxtPopupLoadDatalogger", resourceCulture);
            }
        }
        
        internal static string TxtPopupLoading {
            get {
                return ResourceManager.GetString("TxtPopupLoading", resourceCulture);
            }
        }
        
        internal static string TxtPopupLoadingText {
            get {
                return ResourceManager.GetString("TxtPopupLoadingText", resourceCulture);
            }
        }
        
        internal static string TxtPopupLoadingWrite {
            get {
                return ResourceManager.GetString("TxtPopupLoadingWrite", resourceCulture);
            }
        }
        
        internal static string TxtPopupLoadingWriteText {
            get {
                return ResourceManager.GetString("TxtPopupLoadingWriteText", resourceCulture);
            }
        }
        
        internal static string TxtPopupPwd {
            get {
                return ResourceManager.GetString("TxtPopupPwd", resourceCulture);
            }
        }
        
        internal static string TxtPopupWarning {
            get {
                return ResourceManager.GetString("TxtPopupWarning", resourceCulture);
            }
        }
        
        internal static string TxtPopupWarningText {
            get {
                return ResourceManager.GetString("TxtPopupWarningText", resourceCulture);
            }
        }
        
        internal static string TxtPrefFavTags {
            get {
                return ResourceManager.GetString("TxtPrefFavTags", resourceCulture);
            }
        }
        
        internal static string TxtPwdBle {
            get {
                return ResourceManager.GetString("TxtPwdBle", resourceCulture);
            }
        }
        
        internal static string TxtQuickAction {
            get {
                return ResourceManager.GetString("TxtQuickAction", resourceCulture);
            }
        }
        
        internal static string TxtSecurity {
            get {
                return ResourceManager.GetString("TxtSecurity", resourceCulture);
            }
        }
        
        internal static string TxtSensorOk {
            get {
                return ResourceManager.GetString("TxtSensorOk", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Sucess spelling is part of the key; it must stay identical in the resx and in this
        /// string.
        /// </summary>
        internal static string TxtSucessActive {
            get {
                return ResourceManager.GetString("TxtSucessActive", resourceCulture);
            }
        }
        
        internal static string TxtSucessDatalogStart {
            get {
                return ResourceManager.GetString("TxtSucessDatalogStart", resourceCulture);
            }
        }
        
        internal static string TxtSucessDatalogStop {
            get {
                return ResourceManager.GetString("TxtSucessDatalogStop", resourceCulture);
            }
        }
        
        internal static string TxtSucessDesactive {
            get {
                return ResourceManager.GetString("TxtSucessDesactive", resourceCulture);
            }
        }
        
        internal static string TxtTagState {
            get {
                return ResourceManager.GetString("TxtTagState", resourceCulture);
            }
        }
        
        internal static string TxtTempMeasured {
            get {
                return ResourceManager.GetString("TxtTempMeasured", resourceCulture);
            }
        }
        
        internal static string TxtTempTarget {
            get {
                return ResourceManager.GetString("TxtTempTarget", resourceCulture);
            }
        }
        
        internal static string TxtTempValueNo {
            get {
                return ResourceManager.GetString("TxtTempValueNo", resourceCulture);
            }
        }
        
        internal static string TxtTools {
            get {
                return ResourceManager.GetString("TxtTools", resourceCulture);
            }
        }
        
        internal static string TxtWarningSensorNo {
            get {
                return ResourceManager.GetString("TxtWarningSensorNo", resourceCulture);
            }
        }
        
        internal static string TxtWriteTag {
            get {
                return ResourceManager.GetString("TxtWriteTag", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned like any other entry; a missing or empty resx value reaches the caller
        /// unchanged.
        /// </summary>
        internal static string UnderConstruction {
            get {
                return ResourceManager.GetString("UnderConstruction", resourceCulture);
            }
        }
        
        internal static string ValidOptions {
            get {
                return ResourceManager.GetString("ValidOptions", resourceCulture);
            }
        }
        
        internal static string WarningNoCalibReport {
            get {
                return ResourceManager.GetString("WarningNoCalibReport", resourceCulture);
            }
        }
        
        internal static string WriteDatalogger {
            get {
                return ResourceManager.GetString("WriteDatalogger", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last property follows the same pattern; a new text is added by a resx entry, after
        /// which regeneration writes its property in key order.
        /// </summary>
        internal static string WriteSecurityBle {
            get {
                return ResourceManager.GetString("WriteSecurityBle", resourceCulture);
            }
        }
    }
}
