namespace DeviceManagerMobileUi {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis exécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Localization_fr_FR {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Localization_fr_FR() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DeviceManagerMobileUi.Localization_fr-FR", typeof(Localization_fr_FR).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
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

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Avancé.
        /// </summary>
        internal static string AdvMod {
            get {
                return ResourceManager.GetString("AdvMod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mode actuel BLE (duty cycle LoRaWan) : {0}%.
        /// </summary>
        internal static string BleActualFormat {
            get {
                return ResourceManager.GetString("BleActualFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Duty cycle LoRaWan maximum atteignable : {0}%.
        /// </summary>
        internal static string BleAvailableFormat {
            get {
                return ResourceManager.GetString("BleAvailableFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à BUZZER:At boot option.
        /// </summary>
        internal static string BleBuzzOpt {
            get {
                return ResourceManager.GetString("BleBuzzOpt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &lt;Option firmware &gt;.
        /// </summary>
        internal static string BleFirmOpt {
            get {
                return ResourceManager.GetString("BleFirmOpt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &lt;Version firmware&gt;.
        /// </summary>
        internal static string BleFirmVersion {
            get {
                return ResourceManager.GetString("BleFirmVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Product ID : {0}.
        /// </summary>
        internal static string BleHardProduct {
            get {
                return ResourceManager.GetString("BleHardProduct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hardware ID : {0}.
        /// </summary>
        internal static string BleHardVersion {
            get {
                return ResourceManager.GetString("BleHardVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à LED:At boot option.
        /// </summary>
        internal static string BleLedOpt {
            get {
                return ResourceManager.GetString("BleLedOpt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Finish.
        /// </summary>
        internal static string BleScanFinish {
            get {
                return ResourceManager.GetString("BleScanFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Loading.
        /// </summary>
        internal static string BleScanLoading {
            get {
                return ResourceManager.GetString("BleScanLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unknown.
        /// </summary>
        internal static string BleStateUnknown {
            get {
                return ResourceManager.GetString("BleStateUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Connected.
        /// </summary>
        internal static string BleTagConnected {
            get {
                return ResourceManager.GetString("BleTagConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Connecting...
        /// </summary>
        internal static string BleTagConnecting {
            get {
                return ResourceManager.GetString("BleTagConnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Disconnected.
        /// </summary>
        internal static string BleTagDisconnected {
            get {
                return ResourceManager.GetString("BleTagDisconnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Compte rendu de l&apos;étalonnage :.
        /// </summary>
        internal static string CalibReport {
            get {
                return ResourceManager.GetString("CalibReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nombre de mesures sauvegardées : {0}.
        /// </summary>
        internal static string CalibReportNumberMeasures {
            get {
                return ResourceManager.GetString("CalibReportNumberMeasures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Connecté.
        /// </summary>
        internal static string ConnectedMod {
            get {
                return ResourceManager.GetString("ConnectedMod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Récupération des informations ...
        /// </summary>
        internal static string DataloggerGetInfos {
            get {
                return ResourceManager.GetString("DataloggerGetInfos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Datalogger.
        /// </summary>
        internal static string DataloggerMod {
            get {
                return ResourceManager.GetString("DataloggerMod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de coefficients d&apos;étalonnage disponibles pour cette courbe.
        /// </summary>
        internal static string DataloggerNoCoeff {
            get {
                return ResourceManager.GetString("DataloggerNoCoeff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date : {0} à {1}.
        /// </summary>
        internal static string DateCalibReport {
            get {
                return ResourceManager.GetString("DateCalibReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Options d&apos;export :.
        /// </summary>
        internal static string DialogSelectionExport {
            get {
                return ResourceManager.GetString("DialogSelectionExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélectionner le type de données à exporter.
        /// </summary>
        internal static string DialogSelectionTitleExport {
            get {
                return ResourceManager.GetString("DialogSelectionTitleExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cliquez sur &quot;Sauvegarder &quot;ou sur &quot;Sauvegarder TXT&quot; pour obtenir vos données d&apos;étalonnage.
        /// </summary>
        internal static string DocDetail_01 {
            get {
                return ResourceManager.GetString("DocDetail_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ce mode de connexion vous permettra de paramétrer tous les capteurs.
        /// </summary>
        internal static string DocDetail_02 {
            get {
                return ResourceManager.GetString("DocDetail_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Après connexion (autorisez l&apos;application à se connecter à la puce dés qu&apos;elle s&apos;approche), la puce sera visible dans la liste des devices disponibles.
        /// </summary>
        internal static string DocDetail_03 {
            get {
                return ResourceManager.GetString("DocDetail_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous serez informé que tous les réglages envoyés à la puce seront enregistrés dans les paramètres de l&apos;application.
        /// </summary>
        internal static string DocDetail_04 {
            get {
                return ResourceManager.GetString("DocDetail_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La lecture NFC vous permet de visualiser les paramètres de configuration de la puce DigiTag sans besoin de la connecter in situ.
        /// </summary>
        internal static string DocDetail_05 {
            get {
                return ResourceManager.GetString("DocDetail_05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le mode Access est compatible avec les applications tierces de type simulateur d&apos;appel, les tags communautaires etc...
        /// </summary>
        internal static string DocDetail_06 {
            get {
                return ResourceManager.GetString("DocDetail_06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;écriture du tag est supérieur à l&apos;écriture BLE en terme de vitesse mais se fait figé la puce. Nous vous conseillons de la faire graver au préalable. Assurez vous que la valeur choisie soit disponible en BLE.
        /// </summary>
        internal static string DocDetail_07 {
            get {
                return ResourceManager.GetString("DocDetail_07", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Si vous avez acheté à l&apos;unité une puce pour tester l&apos;application, consultez nos sites pour vous procurer des tags NFC pouvant recevoir les différents profils de configuration. Il se peut que quelques manipulations soient nécessaires pour les faire fonctionner.
        /// </summary>
        internal static string DocDetail_08 {
            get {
                return ResourceManager.GetString("DocDetail_08", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour tout problème de connexion ou de scan, fermez totalement l&apos;application et relancez la.
        /// </summary>
        internal static string DocDetail_09 {
            get {
                return ResourceManager.GetString("DocDetail_09", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le datalogger permet d&apos;obtenir la courbe d&apos;évolution de vos valeurs de capteurs. Seulement accessible en local et pour certaines puces.
        /// </summary>
        internal static string DocDetail_10 {
            get {
                return ResourceManager.GetString("DocDetail_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Envoyer une configuration par NFC nécessite quelques secondes d&apos;écriture.
        /// </summary>
        internal static string DocDetail_11 {
            get {
                return ResourceManager.GetString("DocDetail_11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour partager le fichier généré :.
        /// </summary>
        internal static string DocDetail_12 {
            get {
                return ResourceManager.GetString("DocDetail_12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sur Android, vous pouvez vous rendre via un explorateur de fichier dans le repertoire /DeviceManagerPc/EtalonReport/ de votre périphérique. Celui ci contient le dernier compte rendu d&apos;étalonnage généré.
        /// </summary>
        internal static string DocDetail_13 {
            get {
                return ResourceManager.GetString("DocDetail_13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etalonnage et sauvegarde.
        /// </summary>
        internal static string DocTitle_01 {
            get {
                return ResourceManager.GetString("DocTitle_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Connexion Bluetooth.
        /// </summary>
        internal static string DocTitle_02 {
            get {
                return ResourceManager.GetString("DocTitle_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration via NFC.
        /// </summary>
        internal static string DocTitle_03 {
            get {
                return ResourceManager.GetString("DocTitle_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Général.
        /// </summary>
        internal static string DocTitle_04 {
            get {
                return ResourceManager.GetString("DocTitle_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Connexion &amp; login.
        /// </summary>
        internal static string DocTitleBlueConnect {
            get {
                return ResourceManager.GetString("DocTitleBlueConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choisir les logs à alimenter.
        /// </summary>
        internal static string DocTitleBlueData {
            get {
                return ResourceManager.GetString("DocTitleBlueData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Associer à cette puce.
        /// </summary>
        internal static string DocTitleBlueTag {
            get {
                return ResourceManager.GetString("DocTitleBlueTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Données enregistrées.
        /// </summary>
        internal static string DocTitleDataEn {
            get {
                return ResourceManager.GetString("DocTitleDataEn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etalonnages.
        /// </summary>
        internal static string DocTitleExport {
            get {
                return ResourceManager.GetString("DocTitleExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configurer ses données.
        /// </summary>
        internal static string DocTitleParameterData {
            get {
                return ResourceManager.GetString("DocTitleParameterData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Favoris.
        /// </summary>
        internal static string DocTitleParameterTag {
            get {
                return ResourceManager.GetString("DocTitleParameterTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Simplé au format EN 12830.
        /// </summary>
        internal static string En12830FormatExport {
            get {
                return ResourceManager.GetString("En12830FormatExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exporter vers ....
        /// </summary>
        internal static string ExportDataTo {
            get {
                return ResourceManager.GetString("ExportDataTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Compte rendu étalon.
        /// </summary>
        internal static string ExportEtalon {
            get {
                return ResourceManager.GetString("ExportEtalon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom du fichier.
        /// </summary>
        internal static string ExportFileName {
            get {
                return ResourceManager.GetString("ExportFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Format d&apos;export.
        /// </summary>
        internal static string ExportFormat {
            get {
                return ResourceManager.GetString("ExportFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichiers export.
        /// </summary>
        internal static string ExportListFile {
            get {
                return ResourceManager.GetString("ExportListFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Données du tag.
        /// </summary>
        internal static string ExportMyTag {
            get {
                return ResourceManager.GetString("ExportMyTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exporter.
        /// </summary>
        internal static string ExportStart {
            get {
                return ResourceManager.GetString("ExportStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Résumé minimaliste.
        /// </summary>
        internal static string ExportSummary {
            get {
                return ResourceManager.GetString("ExportSummary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etat battrie.
        /// </summary>
        internal static string HeaderBatt {
            get {
                return ResourceManager.GetString("HeaderBatt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etat compteur.
        /// </summary>
        internal static string HeaderCounter {
            get {
                return ResourceManager.GetString("HeaderCounter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Jour.
        /// </summary>
        internal static string HeaderDay {
            get {
                return ResourceManager.GetString("HeaderDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonctionnalités.
        /// </summary>
        internal static string HeaderFunction {
            get {
                return ResourceManager.GetString("HeaderFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Humidité (%).
        /// </summary>
        internal static string HeaderHumi {
            get {
                return ResourceManager.GetString("HeaderHumi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etat réseaux.
        /// </summary>
        internal static string HeaderNetwork {
            get {
                return ResourceManager.GetString("HeaderNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etat capteurs.
        /// </summary>
        internal static string HeaderSensor {
            get {
                return ResourceManager.GetString("HeaderSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etat sauvegardes.
        /// </summary>
        internal static string HeaderState {
            get {
                return ResourceManager.GetString("HeaderState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Température (°C).
        /// </summary>
        internal static string HeaderTemp {
            get {
                return ResourceManager.GetString("HeaderTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temps.
        /// </summary>
        internal static string HeaderTime {
            get {
                return ResourceManager.GetString("HeaderTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeurs axe X.
        /// </summary>
        internal static string HeaderXaxis {
            get {
                return ResourceManager.GetString("HeaderXaxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeurs axe Y.
        /// </summary>
        internal static string HeaderYaxis {
            get {
                return ResourceManager.GetString("HeaderYaxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeurs axe Z.
        /// </summary>
        internal static string HeaderZaxis {
            get {
                return ResourceManager.GetString("HeaderZaxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Données locales.
        /// </summary>
        internal static string LocalFileTitle {
            get {
                return ResourceManager.GetString("LocalFileTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mode facile désactivé.
        /// </summary>
        internal static string NfcEasyDisable {
            get {
                return ResourceManager.GetString("NfcEasyDisable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mode facile activé.
        /// </summary>
        internal static string NfcEasyEnable {
            get {
                return ResourceManager.GetString("NfcEasyEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à NFC veille.
        /// </summary>
        internal static string NfcStateLoading {
            get {
                return ResourceManager.GetString("NfcStateLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lecture non complétée.
        /// </summary>
        internal static string NfcStateReadNok {
            get {
                return ResourceManager.GetString("NfcStateReadNok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lecture complète.
        /// </summary>
        internal static string NfcStateReadOk {
            get {
                return ResourceManager.GetString("NfcStateReadOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à NFC en écriture.
        /// </summary>
        internal static string NfcStateWLoading {
            get {
                return ResourceManager.GetString("NfcStateWLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ecriture non complétée.
        /// </summary>
        internal static string NfcStateWriteNok {
            get {
                return ResourceManager.GetString("NfcStateWriteNok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ecriture complète.
        /// </summary>
        internal static string NfcStateWriteOk {
            get {
                return ResourceManager.GetString("NfcStateWriteOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de configuration à afficher.
        /// </summary>
        internal static string NoConfigToShow {
            get {
                return ResourceManager.GetString("NoConfigToShow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de puce à afficher.
        /// </summary>
        internal static string NoTagToShow {
            get {
                return ResourceManager.GetString("NoTagToShow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Depuis.
        /// </summary>
        internal static string RecordOneTxt {
            get {
                return ResourceManager.GetString("RecordOneTxt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à en cours.
        /// </summary>
        internal static string RecordSecondTxt {
            get {
                return ResourceManager.GetString("RecordSecondTxt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le coefficient d&apos;étalonnage a bien été modifié.
        /// </summary>
        internal static string SetCalibStateActive {
            get {
                return ResourceManager.GetString("SetCalibStateActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le coefficient d&apos;étalonnage a bien été modifié - désactivé.
        /// </summary>
        internal static string SetCalibStateInactive {
            get {
                return ResourceManager.GetString("SetCalibStateInactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Avancé.
        /// </summary>
        internal static string TabAdvancedMod {
            get {
                return ResourceManager.GetString("TabAdvancedMod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Facile.
        /// </summary>
        internal static string TabEasyMod {
            get {
                return ResourceManager.GetString("TabEasyMod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tag bloqué.
        /// </summary>
        internal static string TagStateDisable {
            get {
                return ResourceManager.GetString("TagStateDisable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tag connecté.
        /// </summary>
        internal static string TagStateEnable {
            get {
                return ResourceManager.GetString("TagStateEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Si vous avez acheté des puces sur notre site internet, seules ces puces peuvent être lues et écrites avec notre application. Toutes les informations sont contenues dans le document &quot;Vos configurations NFC&quot; fourni avec votre achat.
        /// </summary>
        internal static string TextPuce1 {
            get {
                return ResourceManager.GetString("TextPuce1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Toutes les puces développées par le fabricant ont une interface NFC qui sera écrite avec cette application.
        /// </summary>
        internal static string TextPuce2 {
            get {
                return ResourceManager.GetString("TextPuce2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Eclaircissements :.
        /// </summary>
        internal static string TextPuce3 {
            get {
                return ResourceManager.GetString("TextPuce3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à A Propos.
        /// </summary>
        internal static string TitleAbout {
            get {
                return ResourceManager.GetString("TitleAbout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter ou supprimer une valeur.
        /// </summary>
        internal static string TitleAddDeleteTemp {
            get {
                return ResourceManager.GetString("TitleAddDeleteTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sécurité BLE.
        /// </summary>
        internal static string TitleBleSecurity {
            get {
                return ResourceManager.GetString("TitleBleSecurity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramètres d&apos;étalonnage.
        /// </summary>
        internal static string TitleCalibParameter {
            get {
                return ResourceManager.GetString("TitleCalibParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etat de l&apos;étalonnage.
        /// </summary>
        internal static string TitleCalibState {
            get {
                return ResourceManager.GetString("TitleCalibState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tag connecté.
        /// </summary>
        internal static string TitleConnectedBle {
            get {
                return ResourceManager.GetString("TitleConnectedBle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramètres contraintes.
        /// </summary>
        internal static string TitleConstraints {
            get {
                return ResourceManager.GetString("TitleConstraints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Démarrer un datalog.
        /// </summary>
        internal static string TitleDatalogLogStart {
            get {
                return ResourceManager.GetString("TitleDatalogLogStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etat du datalog.
        /// </summary>
        internal static string TitleDatalogParam {
            get {
                return ResourceManager.GetString("TitleDatalogParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Télécharger un rapport datalog.
        /// </summary>
        internal static string TitleDatalogReport {
            get {
                return ResourceManager.GetString("TitleDatalogReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Données reçues.
        /// </summary>
        internal static string TitleDataReceive {
            get {
                return ResourceManager.GetString("TitleDataReceive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description :.
        /// </summary>
        internal static string TitleDescription {
            get {
                return ResourceManager.GetString("TitleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Résultat étalonnage.
        /// </summary>
        internal static string TitleEtalRes {
            get {
                return ResourceManager.GetString("TitleEtalRes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etat étalonnage.
        /// </summary>
        internal static string TitleEtalState {
            get {
                return ResourceManager.GetString("TitleEtalState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeurs étalonnage.
        /// </summary>
        internal static string TitleEtalValues {
            get {
                return ResourceManager.GetString("TitleEtalValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramètres exponentiels.
        /// </summary>
        internal static string TitleExpoPoly {
            get {
                return ResourceManager.GetString("TitleExpoPoly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Graphique Datalogger.
        /// </summary>
        internal static string TitleGraphicDatalogger {
            get {
                return ResourceManager.GetString("TitleGraphicDatalogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aide.
        /// </summary>
        internal static string TitleHelp {
            get {
                return ResourceManager.GetString("TitleHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramètres poly.
        /// </summary>
        internal static string TitlePolyCoeff {
            get {
                return ResourceManager.GetString("TitlePolyCoeff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Démarrer par NFC.
        /// </summary>
        internal static string TitleQuickEnable {
            get {
                return ResourceManager.GetString("TitleQuickEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Données brutes du datalogger.
        /// </summary>
        internal static string TitleRawDataDatalogger {
            get {
                return ResourceManager.GetString("TitleRawDataDatalogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Compte rendu étalonnage.
        /// </summary>
        internal static string TitleReportCalib {
            get {
                return ResourceManager.GetString("TitleReportCalib", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Capteurs Connectés.
        /// </summary>
        internal static string TitleSensorConfig {
            get {
                return ResourceManager.GetString("TitleSensorConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramètres.
        /// </summary>
        internal static string TitleSettings {
            get {
                return ResourceManager.GetString("TitleSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeurs étalonnées.
        /// </summary>
        internal static string TitleShowEtal {
            get {
                return ResourceManager.GetString("TitleShowEtal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Infos du tag scanné :.
        /// </summary>
        internal static string TitleTagInfosBle {
            get {
                return ResourceManager.GetString("TitleTagInfosBle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeurs d&apos;étalonnage.
        /// </summary>
        internal static string TitleValueCalibration {
            get {
                return ResourceManager.GetString("TitleValueCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cliquez pour choisir une nouvelle configuration.
        /// </summary>
        internal static string TxtAddSensor {
            get {
                return ResourceManager.GetString("TxtAddSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mot de passe incorrect. Vous ne serez pas connecté.  Déconnectez-vous via le bouton des paramètres.
        /// </summary>
        internal static string TxtBadPwd {
            get {
                return ResourceManager.GetString("TxtBadPwd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etat batterie.
        /// </summary>
        internal static string TxtBatState {
            get {
                return ResourceManager.GetString("TxtBatState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date de démarrage.
        /// </summary>
        internal static string TxtBeginDate {
            get {
                return ResourceManager.GetString("TxtBeginDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Liste puces disponibles.
        /// </summary>
        internal static string TxtBleList {
            get {
                return ResourceManager.GetString("TxtBleList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom BLE.
        /// </summary>
        internal static string TxtBleName {
            get {
                return ResourceManager.GetString("TxtBleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etat radio.
        /// </summary>
        internal static string TxtBleState {
            get {
                return ResourceManager.GetString("TxtBleState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Coefficients d&apos;étalonnage activés.
        /// </summary>
        internal static string TxtCalibActive {
            get {
                return ResourceManager.GetString("TxtCalibActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Coefficients d&apos;étalonnage désactivés.
        /// </summary>
        internal static string TxtCalibInactive {
            get {
                return ResourceManager.GetString("TxtCalibInactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Compatibilité firmware.
        /// </summary>
        internal static string TxtCompatibleFirm {
            get {
                return ResourceManager.GetString("TxtCompatibleFirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration.
        /// </summary>
        internal static string TxtConfiguration {
            get {
                return ResourceManager.GetString("TxtConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème survenu lors de la connexion.
        /// </summary>
        internal static string TxtConnectionError {
            get {
                return ResourceManager.GetString("TxtConnectionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contactez nous.
        /// </summary>
        internal static string TxtContactUs {
            get {
                return ResourceManager.GetString("TxtContactUs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Datalogger.
        /// </summary>
        internal static string TxtDataloggerMod {
            get {
                return ResourceManager.GetString("TxtDataloggerMod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas encore lancée.
        /// </summary>
        internal static string TxtDateStartNotLaunched {
            get {
                return ResourceManager.GetString("TxtDateStartNotLaunched", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mode décimal actif (max 7 chiffres écran) .
        /// </summary>
        internal static string TxtDecimal {
            get {
                return ResourceManager.GetString("TxtDecimal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etat DigiTag.
        /// </summary>
        internal static string TxtDigiState {
            get {
                return ResourceManager.GetString("TxtDigiState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Désactiver.
        /// </summary>
        internal static string TxtDisable {
            get {
                return ResourceManager.GetString("TxtDisable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activer.
        /// </summary>
        internal static string TxtEnable {
            get {
                return ResourceManager.GetString("TxtEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voulez vous effacer de manière irréversible toutes les données (étalonnée, brute, statistiques) ?.
        /// </summary>
        internal static string TxtErase {
            get {
                return ResourceManager.GetString("TxtErase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur.
        /// </summary>
        internal static string TxtError {
            get {
                return ResourceManager.GetString("TxtError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nous vous conseillons de bien connaître l&apos;utilisation de la DigiTag pour changer ces paramètres. Vous pouvez lire votre fichier &quot;Configuration.ini&quot;  avant l&apos;écriture qui correspond à la configuration enregistrée du lecteur NFC.
        /// </summary>
        internal static string TxtErrorParameter {
            get {
                return ResourceManager.GetString("TxtErrorParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ecriture du mot de passe impossible.
        /// </summary>
        internal static string TxtErrorSecurityBle {
            get {
                return ResourceManager.GetString("TxtErrorSecurityBle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Coefficients exponentiels disponibles.
        /// </summary>
        internal static string TxtExpo {
            get {
                return ResourceManager.GetString("TxtExpo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur construction du rapport d&apos;étalonnage.
        /// </summary>
        internal static string TxtFailCalib {
            get {
                return ResourceManager.GetString("TxtFailCalib", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Echec du téléchargement du datalogger.
        /// </summary>
        internal static string TxtFailDatalogger {
            get {
                return ResourceManager.GetString("TxtFailDatalogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Echec de la création du rapport.
        /// </summary>
        internal static string TxtFailReport {
            get {
                return ResourceManager.GetString("TxtFailReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Filtrage BLE actif.
        /// </summary>
        internal static string TxtFilterBle {
            get {
                return ResourceManager.GetString("TxtFilterBle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonctionnalités du mode avancé.
        /// </summary>
        internal static string TxtFonctionnalities {
            get {
                return ResourceManager.GetString("TxtFonctionnalities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonction Wrap activée.
        /// </summary>
        internal static string TxtFunctionWrap {
            get {
                return ResourceManager.GetString("TxtFunctionWrap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aide - Vous souhaitez utiliser ce mode de fonctionnement ?.
        /// </summary>
        internal static string TxtHomeHelp {
            get {
                return ResourceManager.GetString("TxtHomeHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nous avons réduit des fonctionnalités pour rendre l&apos;utilisation plus facile. Matériel compatible : DigiTag NFC-BT (DT-.0-NB) et DigiTag NFC-LoRa (DT-.0-NL).
        /// </summary>
        internal static string TxtHomeQuestion {
            get {
                return ResourceManager.GetString("TxtHomeQuestion", resourceCulture);
            }
        }
        
        internal static string TxtLogAlreadyStoped {
            get {
                return ResourceManager.GetString("TxtLogAlreadyStoped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Adresse mac.
        /// </summary>
        internal static string TxtMacAdress {
            get {
                return ResourceManager.GetString("TxtMacAdress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modifier.
        /// </summary>
        internal static string TxtModifyExpoPoly {
            get {
                return ResourceManager.GetString("TxtModifyExpoPoly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sauvegarder ou surprimer une valeur.
        /// </summary>
        internal static string TxtModifyTemp {
            get {
                return ResourceManager.GetString("TxtModifyTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Datalogger non embarqué.
        /// </summary>
        internal static string TxtNotDatalogger {
            get {
                return ResourceManager.GetString("TxtNotDatalogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonction approche puce.
        /// </summary>
        internal static string TxtPopupApproach {
            get {
                return ResourceManager.GetString("TxtPopupApproach", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OK.
        /// </summary>
        internal static string TxtPopupApproachCancel {
            get {
                return ResourceManager.GetString("TxtPopupApproachCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Souhaitez vous activer la connexion Bluetooth (en arrière plan) de l&apos;application lorsqu&apos;elle s&apos;approche d&apos;une puce (filtrage &quot;DigiTag Bluetooth&quot;) ?..
        /// </summary>
        internal static string TxtPopupApproachText {
            get {
                return ResourceManager.GetString("TxtPopupApproachText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous ne pourrez plus vous connecter facilement aux puces. Vous ne pourrez plus les configurez manuellement.
        /// </summary>
        internal static string TxtPopupBleWarningText {
            get {
                return ResourceManager.GetString("TxtPopupBleWarningText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Control infos du datalogger.
        /// </summary>
        internal static string TxtPopupDatalogInfos {
            get {
                return ResourceManager.GetString("TxtPopupDatalogInfos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Echec.
        /// </summary>
        internal static string TxtPopupFail {
            get {
                return ResourceManager.GetString("TxtPopupFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contactez nous via nos réseaux.
        /// </summary>
        internal static string TxtPopupFailText {
            get {
                return ResourceManager.GetString("TxtPopupFailText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le firmware de la puce ne peut pas recevoir des valeurs en décimales. Valeurs désactivées.
        /// </summary>
        internal static string TxtPopupIncompatibleText {
            get {
                return ResourceManager.GetString("TxtPopupIncompatibleText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Information.
        /// </summary>
        internal static string TxtPopupInfo {
            get {
                return ResourceManager.GetString("TxtPopupInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Affiche ce que contient le datalogger.
        /// </summary>
        internal static string TxtPopupInfoText {
            get {
                return ResourceManager.GetString("TxtPopupInfoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Télécharger les données.
        /// </summary>
        internal static string TxtPopupLoadDatalogger {
            get {
                return ResourceManager.GetString("TxtPopupLoadDatalogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chargement ...
        /// </summary>
        internal static string TxtPopupLoading {
            get {
                return ResourceManager.GetString("TxtPopupLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chargement des infos du datalogger.
        /// </summary>
        internal static string TxtPopupLoadingText {
            get {
                return ResourceManager.GetString("TxtPopupLoadingText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ecriture en cours... Patientez 5 secondes.
        /// </summary>
        internal static string TxtPopupLoadingWrite {
            get {
                return ResourceManager.GetString("TxtPopupLoadingWrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous pouvez retirer la puce.
        /// </summary>
        internal static string TxtPopupLoadingWriteText {
            get {
                return ResourceManager.GetString("TxtPopupLoadingWriteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mot de passe.
        /// </summary>
        internal static string TxtPopupPwd {
            get {
                return ResourceManager.GetString("TxtPopupPwd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Attention.
        /// </summary>
        internal static string TxtPopupWarning {
            get {
                return ResourceManager.GetString("TxtPopupWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La méthode d&apos;écriture utilise BLE. Celà écrase les changements de l&apos;ID et nom BLE. Désactivé.
        /// </summary>
        internal static string TxtPopupWarningText {
            get {
                return ResourceManager.GetString("TxtPopupWarningText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tags sauvegardés dans vos favoris.
        /// </summary>
        internal static string TxtPrefFavTags {
            get {
                return ResourceManager.GetString("TxtPrefFavTags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mot de passe BLE.
        /// </summary>
        internal static string TxtPwdBle {
            get {
                return ResourceManager.GetString("TxtPwdBle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Accessibilité.
        /// </summary>
        internal static string TxtQuickAction {
            get {
                return ResourceManager.GetString("TxtQuickAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sécurité.
        /// </summary>
        internal static string TxtSecurity {
            get {
                return ResourceManager.GetString("TxtSecurity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Capteur supportés.
        /// </summary>
        internal static string TxtSensorOk {
            get {
                return ResourceManager.GetString("TxtSensorOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Option Approche activée.
        /// </summary>
        internal static string TxtSucessActive {
            get {
                return ResourceManager.GetString("TxtSucessActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Démarrage du datalog réussi.
        /// </summary>
        internal static string TxtSucessDatalogStart {
            get {
                return ResourceManager.GetString("TxtSucessDatalogStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Datalog arrêté.
        /// </summary>
        internal static string TxtSucessDatalogStop {
            get {
                return ResourceManager.GetString("TxtSucessDatalogStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Option Approche désactivée.
        /// </summary>
        internal static string TxtSucessDesactive {
            get {
                return ResourceManager.GetString("TxtSucessDesactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etat puce.
        /// </summary>
        internal static string TxtTagState {
            get {
                return ResourceManager.GetString("TxtTagState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeurs des capteurs réels.
        /// </summary>
        internal static string TxtTempMeasured {
            get {
                return ResourceManager.GetString("TxtTempMeasured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeurs étalonnées.
        /// </summary>
        internal static string TxtTempTarget {
            get {
                return ResourceManager.GetString("TxtTempTarget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de valeurs disponibles.
        /// </summary>
        internal static string TxtTempValueNo {
            get {
                return ResourceManager.GetString("TxtTempValueNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Outils.
        /// </summary>
        internal static string TxtTools {
            get {
                return ResourceManager.GetString("TxtTools", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de capteurs supportés trouvés.
        /// </summary>
        internal static string TxtWarningSensorNo {
            get {
                return ResourceManager.GetString("TxtWarningSensorNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ecrire une puce.
        /// </summary>
        internal static string TxtWriteTag {
            get {
                return ResourceManager.GetString("TxtWriteTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Accès limité.
        /// </summary>
        internal static string UnderConstruction {
            get {
                return ResourceManager.GetString("UnderConstruction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Options disponibles :.
        /// </summary>
        internal static string ValidOptions {
            get {
                return ResourceManager.GetString("ValidOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de compte rendu disponible pour le téléchargement.
        /// </summary>
        internal static string WarningNoCalibReport {
            get {
                return ResourceManager.GetString("WarningNoCalibReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ré-écrire la configuration du datalogger :.
        /// </summary>
        internal static string WriteDatalogger {
            get {
                return ResourceManager.GetString("WriteDatalogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mot de passe BLE du tag.
        /// </summary>
        internal static string WriteSecurityBle {
            get {
                return ResourceManager.GetString("WriteSecurityBle", resourceCulture);
            }
        }
    }
}
