namespace ResourceLibrary {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ResourceLibrary.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string _0010Breite20M30Höhe40M50 {
            get {
                return ResourceManager.GetString("_0010Breite20M30Höhe40M50", resourceCulture);
            }
        }

        public static string _0010Drehung20Größe30 {
            get {
                return ResourceManager.GetString("_0010Drehung20Größe30", resourceCulture);
            }
        }
        
        public static string _0010Verschiebung20M30M40MGesamt {
            get {
                return ResourceManager.GetString("_0010Verschiebung20M30M40MGesamt", resourceCulture);
            }
        }

        public static string _01Vom2 {
            get {
                return ResourceManager.GetString("_01Vom2", resourceCulture);
            }
        }
        
        public static string _0Sekunden {
            get {
                return ResourceManager.GetString("_0Sekunden", resourceCulture);
            }
        }
        
        public static string _0TänzerAusgewählt {
            get {
                return ResourceManager.GetString("_0TänzerAusgewählt", resourceCulture);
            }
        }

        public static string _22BilderA4QuerSchritteRechts {
            get {
                return ResourceManager.GetString("_22BilderA4QuerSchritteRechts", resourceCulture);
            }
        }
        
        public static string _33BilderA4OhneBeschriftung {
            get {
                return ResourceManager.GetString("_33BilderA4OhneBeschriftung", resourceCulture);
            }
        }

        public static string _Bearbeiten {
            get {
                return ResourceManager.GetString("_Bearbeiten", resourceCulture);
            }
        }
        
        public static string _Beenden {
            get {
                return ResourceManager.GetString("_Beenden", resourceCulture);
            }
        }

        public static string _Choreo {
            get {
                return ResourceManager.GetString("_Choreo", resourceCulture);
            }
        }
        
        public static string _Datei {
            get {
                return ResourceManager.GetString("_Datei", resourceCulture);
            }
        }
        
        public static string _Eigenschaften {
            get {
                return ResourceManager.GetString("_Eigenschaften", resourceCulture);
            }
        }
        
        public static string _ExportierenAlsPDF {
            get {
                return ResourceManager.GetString("_ExportierenAlsPDF", resourceCulture);
            }
        }
        
        public static string _FehlendeBildzeitpunkteBerechnen {
            get {
                return ResourceManager.GetString("_FehlendeBildzeitpunkteBerechnen", resourceCulture);
            }
        }

        public static string _GesamteChoreoSpiegelnLinksRechts {
            get {
                return ResourceManager.GetString("_GesamteChoreoSpiegelnLinksRechts", resourceCulture);
            }
        }
        
        public static string _GesamteChoreoUmdrehenVorneHinten {
            get {
                return ResourceManager.GetString("_GesamteChoreoUmdrehenVorneHinten", resourceCulture);
            }
        }

        public static string _Hilfe {
            get {
                return ResourceManager.GetString("_Hilfe", resourceCulture);
            }
        }
        
        public static string _Info {
            get {
                return ResourceManager.GetString("_Info", resourceCulture);
            }
        }

        public static string _Links {
            get {
                return ResourceManager.GetString("_Links", resourceCulture);
            }
        }
        
        public static string _Lizenz {
            get {
                return ResourceManager.GetString("_Lizenz", resourceCulture);
            }
        }

        public static string _Musik {
            get {
                return ResourceManager.GetString("_Musik", resourceCulture);
            }
        }
        
        public static string _MusikdateiAuswählen {
            get {
                return ResourceManager.GetString("_MusikdateiAuswählen", resourceCulture);
            }
        }

        public static string _Neu {
            get {
                return ResourceManager.GetString("_Neu", resourceCulture);
            }
        }
        
        public static string _Oben {
            get {
                return ResourceManager.GetString("_Oben", resourceCulture);
            }
        }
        
        public static string _Öffnen {
            get {
                return ResourceManager.GetString("_Öffnen", resourceCulture);
            }
        }
        
        public static string _Programmeinstellungen {
            get {
                return ResourceManager.GetString("_Programmeinstellungen", resourceCulture);
            }
        }

        public static string _Rechts {
            get {
                return ResourceManager.GetString("_Rechts", resourceCulture);
            }
        }
        
        public static string _ReiheStellen {
            get {
                return ResourceManager.GetString("_ReiheStellen", resourceCulture);
            }
        }
        
        public static string _Rückgängig {
            get {
                return ResourceManager.GetString("_Rückgängig", resourceCulture);
            }
        }
        
        public static string _Speichern {
            get {
                return ResourceManager.GetString("_Speichern", resourceCulture);
            }
        }
        
        public static string _Statistiken {
            get {
                return ResourceManager.GetString("_Statistiken", resourceCulture);
            }
        }

        public static string _Tools {
            get {
                return ResourceManager.GetString("_Tools", resourceCulture);
            }
        }
        
        public static string _Unten {
            get {
                return ResourceManager.GetString("_Unten", resourceCulture);
            }
        }

        public static string _Wiederholen {
            get {
                return ResourceManager.GetString("_Wiederholen", resourceCulture);
            }
        }

        public static string Abbrechen {
            get {
                return ResourceManager.GetString("Abbrechen", resourceCulture);
            }
        }

        public static string Abkürzung {
            get {
                return ResourceManager.GetString("Abkürzung", resourceCulture);
            }
        }
        
        public static string AbkürzungKeinIcon {
            get {
                return ResourceManager.GetString("AbkürzungKeinIcon", resourceCulture);
            }
        }
        
        public static string AbwechselndVonHierAusStrgAltKlick {
            get {
                return ResourceManager.GetString("AbwechselndVonHierAusStrgAltKlick", resourceCulture);
            }
        }

        public static string Aktiviert0BilderUndMusikSindGekoppeltAbspielenIstAnimiert0Deaktiviert0BilderUndMusikKönnenUnabhängigVonEinanderAusgewähltWerden0ZeitstempelKönnenFürDieBilderGesetztWerden {
            get {
                return ResourceManager.GetString("Aktiviert0BilderUndMusikSindGekoppeltAbspielenIstAnimiert0Deaktiviert0BilderUndMusikKönnenUnabhängigVonEinanderAusgewähltWerden0ZeitstempelKönnenFürDieBilderGesetztWerden", resourceCulture);
            }
        }
        
        public static string AlleAuswählenAltKlickDreifachklick {
            get {
                return ResourceManager.GetString("AlleAuswählenAltKlickDreifachklick", resourceCulture);
            }
        }

        public static string Ändern {
            get {
                return ResourceManager.GetString("Ändern", resourceCulture);
            }
        }
        
        public static string AnimationsdauerMillisekunden {
            get {
                return ResourceManager.GetString("AnimationsdauerMillisekunden", resourceCulture);
            }
        }

        public static string ApplyButton {
            get {
                return ResourceManager.GetString("ApplyButton", resourceCulture);
            }
        }
        
        public static string ApplyFollowingScenes {
            get {
                return ResourceManager.GetString("ApplyFollowingScenes", resourceCulture);
            }
        }
        
        public static string AufDerRechtenSeiteAnzeigen {
            get {
                return ResourceManager.GetString("AufDerRechtenSeiteAnzeigen", resourceCulture);
            }
        }
        
        public static string Aufziehen {
            get {
                return ResourceManager.GetString("Aufziehen", resourceCulture);
            }
        }
        
        public static string Ausrichtung {
            get {
                return ResourceManager.GetString("Ausrichtung", resourceCulture);
            }
        }
        
        public static string AusrichtungDerFlächenfront {
            get {
                return ResourceManager.GetString("AusrichtungDerFlächenfront", resourceCulture);
            }
        }
        
        public static string AuswahlAufhebenKlick {
            get {
                return ResourceManager.GetString("AuswahlAufhebenKlick", resourceCulture);
            }
        }
        
        public static string AuswahlHinzufügenEntfernenStrgKlickAufTänzer {
            get {
                return ResourceManager.GetString("AuswahlHinzufügenEntfernenStrgKlickAufTänzer", resourceCulture);
            }
        }
        
        public static string AuswahlUmkehrenStrgKlick {
            get {
                return ResourceManager.GetString("AuswahlUmkehrenStrgKlick", resourceCulture);
            }
        }

        public static string AutomaticUpdates {
            get {
                return ResourceManager.GetString("AutomaticUpdates", resourceCulture);
            }
        }
        
        public static string Autor {
            get {
                return ResourceManager.GetString("Autor", resourceCulture);
            }
        }

        public static string Bearbeitungsmodus {
            get {
                return ResourceManager.GetString("Bearbeitungsmodus", resourceCulture);
            }
        }
        
        public static string Beenden {
            get {
                return ResourceManager.GetString("Beenden", resourceCulture);
            }
        }
        
        public static string Beibehalten {
            get {
                return ResourceManager.GetString("Beibehalten", resourceCulture);
            }
        }
        
        public static string BeideWege {
            get {
                return ResourceManager.GetString("BeideWege", resourceCulture);
            }
        }
        
        public static string Beschreibung {
            get {
                return ResourceManager.GetString("Beschreibung", resourceCulture);
            }
        }
        
        public static string BestimmtDieAuflösungDesRastersAufDemDieTänzerPositioniertWerdenKönnen {
            get {
                return ResourceManager.GetString("BestimmtDieAuflösungDesRastersAufDemDieTänzerPositioniertWerdenKönnen", resourceCulture);
            }
        }
        
        public static string BestimmtWelcheGeschlechterAusgewähltWerdenKönnen {
            get {
                return ResourceManager.GetString("BestimmtWelcheGeschlechterAusgewähltWerdenKönnen", resourceCulture);
            }
        }
        
        public static string Bewegung {
            get {
                return ResourceManager.GetString("Bewegung", resourceCulture);
            }
        }
        
        public static string BewegungZurücksetzen {
            get {
                return ResourceManager.GetString("BewegungZurücksetzen", resourceCulture);
            }
        }
        
        public static string Bild {
            get {
                return ResourceManager.GetString("Bild", resourceCulture);
            }
        }
        
        public static string BilderMitFrontposition {
            get {
                return ResourceManager.GetString("BilderMitFrontposition", resourceCulture);
            }
        }
        
        public static string BilderMitLängstemWegInGruppe {
            get {
                return ResourceManager.GetString("BilderMitLängstemWegInGruppe", resourceCulture);
            }
        }
        
        public static string BilderMitLängstemWegSolo {
            get {
                return ResourceManager.GetString("BilderMitLängstemWegSolo", resourceCulture);
            }
        }
        
        public static string BildLöschen {
            get {
                return ResourceManager.GetString("BildLöschen", resourceCulture);
            }
        }
        
        public static string BildzeitpunktAusAllenMarkiertenBildernEntfernen {
            get {
                return ResourceManager.GetString("BildzeitpunktAusAllenMarkiertenBildernEntfernen", resourceCulture);
            }
        }
        
        public static string BildzeitpunktLöschen {
            get {
                return ResourceManager.GetString("BildzeitpunktLöschen", resourceCulture);
            }
        }
        
        public static string BitteErstImMenüMusikEineMusikdateiAuswählen0OderEineChoreoMitFestgelegterMusikÖffnen {
            get {
                return ResourceManager.GetString("BitteErstImMenüMusikEineMusikdateiAuswählen0OderEineChoreoMitFestgelegterMusikÖffnen", resourceCulture);
            }
        }
        
        public static string BitteImmerFolgendesFormatOderTeileDavonVerwenden0123456789101Minuten23Sekunden4567891Millisekunden {
            get {
                return ResourceManager.GetString("BitteImmerFolgendesFormatOderTeileDavonVerwenden0123456789101Minuten23Sekunden4567891Millisekunden", resourceCulture);
            }
        }
        
        public static string BitteKurzWartenMitLizenzNichtNötig {
            get {
                return ResourceManager.GetString("BitteKurzWartenMitLizenzNichtNötig", resourceCulture);
            }
        }

        public static string BitteMusikdateiAuswählen {
            get {
                return ResourceManager.GetString("BitteMusikdateiAuswählen", resourceCulture);
            }
        }

        public static string Blickrichtung {
            get {
                return ResourceManager.GetString("Blickrichtung", resourceCulture);
            }
        }

        public static string BySquaredLength {
            get {
                return ResourceManager.GetString("BySquaredLength", resourceCulture);
            }
        }

        public static string BySquaredLengthDifference {
            get {
                return ResourceManager.GetString("BySquaredLengthDifference", resourceCulture);
            }
        }

        public static string BySquaredMoveDifference {
            get {
                return ResourceManager.GetString("BySquaredMoveDifference", resourceCulture);
            }
        }

        public static string BySquaredMoveDifferenceTwoWay {
            get {
                return ResourceManager.GetString("BySquaredMoveDifferenceTwoWay", resourceCulture);
            }
        }

        public static string BySquaredWayDifference {
            get {
                return ResourceManager.GetString("BySquaredWayDifference", resourceCulture);
            }
        }

        public static string CancelButton {
            get {
                return ResourceManager.GetString("CancelButton", resourceCulture);
            }
        }
        
        public static string ChoreoAlsPDFGespeichertUnter0 {
            get {
                return ResourceManager.GetString("ChoreoAlsPDFGespeichertUnter0", resourceCulture);
            }
        }
        
        public static string ChoreoErstelltMitGALVONEXChoreoMaster {
            get {
                return ResourceManager.GetString("ChoreoErstelltMitGALVONEXChoreoMaster", resourceCulture);
            }
        }
        
        public static string ChoreoGespeichertUnter0 {
            get {
                return ResourceManager.GetString("ChoreoGespeichertUnter0", resourceCulture);
            }
        }

        public static string Choreograf {
            get {
                return ResourceManager.GetString("Choreograf", resourceCulture);
            }
        }
        
        public static string Choreografie {
            get {
                return ResourceManager.GetString("Choreografie", resourceCulture);
            }
        }
        
        public static string ChoreographienChoreo {
            get {
                return ResourceManager.GetString("ChoreographienChoreo", resourceCulture);
            }
        }
        
        public static string ChoreographieÖffnen {
            get {
                return ResourceManager.GetString("ChoreographieÖffnen", resourceCulture);
            }
        }
        
        public static string ChoreoMasterVersion01 {
            get {
                return ResourceManager.GetString("ChoreoMasterVersion01", resourceCulture);
            }
        }

        public static string ChoreoZuletztGeändertAm0 {
            get {
                return ResourceManager.GetString("ChoreoZuletztGeändertAm0", resourceCulture);
            }
        }

        public static string CurveTypeTooltip {
            get {
                return ResourceManager.GetString("CurveTypeTooltip", resourceCulture);
            }
        }

        public static string D1 {
            get {
                return ResourceManager.GetString("D1", resourceCulture);
            }
        }
        
        public static string D2 {
            get {
                return ResourceManager.GetString("D2", resourceCulture);
            }
        }
        
        public static string D3 {
            get {
                return ResourceManager.GetString("D3", resourceCulture);
            }
        }
        
        public static string D4 {
            get {
                return ResourceManager.GetString("D4", resourceCulture);
            }
        }
        
        public static string D5 {
            get {
                return ResourceManager.GetString("D5", resourceCulture);
            }
        }
        
        public static string D6 {
            get {
                return ResourceManager.GetString("D6", resourceCulture);
            }
        }
        
        public static string D7 {
            get {
                return ResourceManager.GetString("D7", resourceCulture);
            }
        }
        
        public static string D8 {
            get {
                return ResourceManager.GetString("D8", resourceCulture);
            }
        }

        public static string Dame1 {
            get {
                return ResourceManager.GetString("Dame1", resourceCulture);
            }
        }
        
        public static string Dame2 {
            get {
                return ResourceManager.GetString("Dame2", resourceCulture);
            }
        }
        
        public static string Dame3 {
            get {
                return ResourceManager.GetString("Dame3", resourceCulture);
            }
        }
        
        public static string Dame4 {
            get {
                return ResourceManager.GetString("Dame4", resourceCulture);
            }
        }
        
        public static string Dame5 {
            get {
                return ResourceManager.GetString("Dame5", resourceCulture);
            }
        }
        
        public static string Dame6 {
            get {
                return ResourceManager.GetString("Dame6", resourceCulture);
            }
        }
        
        public static string Dame7 {
            get {
                return ResourceManager.GetString("Dame7", resourceCulture);
            }
        }
        
        public static string Dame8 {
            get {
                return ResourceManager.GetString("Dame8", resourceCulture);
            }
        }
        
        public static string DameA {
            get {
                return ResourceManager.GetString("DameA", resourceCulture);
            }
        }
        
        public static string DameB {
            get {
                return ResourceManager.GetString("DameB", resourceCulture);
            }
        }
        
        public static string DameC {
            get {
                return ResourceManager.GetString("DameC", resourceCulture);
            }
        }
        
        public static string DameD {
            get {
                return ResourceManager.GetString("DameD", resourceCulture);
            }
        }
        
        public static string DameE {
            get {
                return ResourceManager.GetString("DameE", resourceCulture);
            }
        }
        
        public static string DameF {
            get {
                return ResourceManager.GetString("DameF", resourceCulture);
            }
        }
        
        public static string DameG {
            get {
                return ResourceManager.GetString("DameG", resourceCulture);
            }
        }
        
        public static string DameH {
            get {
                return ResourceManager.GetString("DameH", resourceCulture);
            }
        }
        
        public static string Damen {
            get {
                return ResourceManager.GetString("Damen", resourceCulture);
            }
        }
        
        public static string DancerCount {
            get {
                return ResourceManager.GetString("DancerCount", resourceCulture);
            }
        }
        
        public static string Darstellung {
            get {
                return ResourceManager.GetString("Darstellung", resourceCulture);
            }
        }
        
        public static string Datei {
            get {
                return ResourceManager.GetString("Datei", resourceCulture);
            }
        }
        
        public static string DateiInBenutzung {
            get {
                return ResourceManager.GetString("DateiInBenutzung", resourceCulture);
            }
        }

        public static string Datum {
            get {
                return ResourceManager.GetString("Datum", resourceCulture);
            }
        }
        
        public static string Datum0 {
            get {
                return ResourceManager.GetString("Datum0", resourceCulture);
            }
        }
        
        public static string DeleteDancer {
            get {
                return ResourceManager.GetString("DeleteDancer", resourceCulture);
            }
        }
        
        public static string DickeMittellinien {
            get {
                return ResourceManager.GetString("DickeMittellinien", resourceCulture);
            }
        }
        
        public static string DieDateiIstGeradeGeöffnetUndKannNichtGespeichertWerdenBitteErstSchließen {
            get {
                return ResourceManager.GetString("DieDateiIstGeradeGeöffnetUndKannNichtGespeichertWerdenBitteErstSchließen", resourceCulture);
            }
        }

        public static string DiePDFDateiKonnteNichtGespeichertWerden {
            get {
                return ResourceManager.GetString("DiePDFDateiKonnteNichtGespeichertWerden", resourceCulture);
            }
        }

        public static string DieseDateiIstEineExportierteChoreographieVomChoreoMasterDerAltaNixImJSONFormatWeitereInfosSieheChoreoMasterDe {
            get {
                return ResourceManager.GetString("DieseDateiIstEineExportierteChoreographieVomChoreoMasterDerAltaNixImJSONFormatWeitereInfosSieheChoreoMasterDe", resourceCulture);
            }
        }
        
        public static string DrehenMitte {
            get {
                return ResourceManager.GetString("DrehenMitte", resourceCulture);
            }
        }
        
        public static string DrehenShiftGrößeBeibehalten {
            get {
                return ResourceManager.GetString("DrehenShiftGrößeBeibehalten", resourceCulture);
            }
        }
        
        public static string DrehenTänzer {
            get {
                return ResourceManager.GetString("DrehenTänzer", resourceCulture);
            }
        }
        
        public static string DrehenUmTänzerShiftAuf225Snappen {
            get {
                return ResourceManager.GetString("DrehenUmTänzerShiftAuf225Snappen", resourceCulture);
            }
        }
        
        public static string DrehtDieFläche90ImUhrzeigersinn0DieFrontIstAnDerGestricheltenGrünenLinieZuErkennen0PerRechtsklickWerdenStattdessenDieTänzerGedreht {
            get {
                return ResourceManager.GetString("DrehtDieFläche90ImUhrzeigersinn0DieFrontIstAnDerGestricheltenGrünenLinieZuErkennen0PerRechtsklickWerdenStattdessenDieTänzerGedreht", resourceCulture);
            }
        }

        public static string Drehung00 {
            get {
                return ResourceManager.GetString("Drehung00", resourceCulture);
            }
        }

        public static string DurchschnittlicheMarke0NormalisierteMarke1Gesamtweg2NormalisierterWeg3GewichteterKürzesterWeg4GewichteterLängsterWeg5 {
            get {
                return ResourceManager.GetString("DurchschnittlicheMarke0NormalisierteMarke1Gesamtweg2NormalisierterWeg3GewichteterKürzesterWeg4GewichteterLängsterWeg5", resourceCulture);
            }
        }

        public static string DurchschnittspositionVertikal {
            get {
                return ResourceManager.GetString("DurchschnittspositionVertikal", resourceCulture);
            }
        }
        
        public static string DurschnittspositionHorizontal {
            get {
                return ResourceManager.GetString("DurschnittspositionHorizontal", resourceCulture);
            }
        }

        public static string Eigenschaften {
            get {
                return ResourceManager.GetString("Eigenschaften", resourceCulture);
            }
        }
        
        public static string EinBildA4BeschriftungUnten {
            get {
                return ResourceManager.GetString("EinBildA4BeschriftungUnten", resourceCulture);
            }
        }
        
        public static string EinBildA4SchritteUntenPositionenRechts {
            get {
                return ResourceManager.GetString("EinBildA4SchritteUntenPositionenRechts", resourceCulture);
            }
        }
        
        public static string EinBildUndPositionenAufA6 {
            get {
                return ResourceManager.GetString("EinBildUndPositionenAufA6", resourceCulture);
            }
        }

        public static string EinfacheKurve {
            get {
                return ResourceManager.GetString("EinfacheKurve", resourceCulture);
            }
        }
        
        public static string EinfacherDruckInFarbe {
            get {
                return ResourceManager.GetString("EinfacherDruckInFarbe", resourceCulture);
            }
        }
        
        public static string EinfachGekurvterWegGewählt {
            get {
                return ResourceManager.GetString("EinfachGekurvterWegGewählt", resourceCulture);
            }
        }

        public static string Einstellungen {
            get {
                return ResourceManager.GetString("Einstellungen", resourceCulture);
            }
        }

        public static string Eintragen {
            get {
                return ResourceManager.GetString("Eintragen", resourceCulture);
            }
        }
        
        public static string EinzelnenPaarAuswählenKlickAufTänzer {
            get {
                return ResourceManager.GetString("EinzelnenPaarAuswählenKlickAufTänzer", resourceCulture);
            }
        }
        
        public static string Erhöht000Reduziert000 {
            get {
                return ResourceManager.GetString("Erhöht000Reduziert000", resourceCulture);
            }
        }
        
        public static string Erstellen {
            get {
                return ResourceManager.GetString("Erstellen", resourceCulture);
            }
        }

        public static string Erstellt {
            get {
                return ResourceManager.GetString("Erstellt", resourceCulture);
            }
        }
        
        public static string ErstelltMitChoreoMasterAltaNixUGHaftungsbeschränkt {
            get {
                return ResourceManager.GetString("ErstelltMitChoreoMasterAltaNixUGHaftungsbeschränkt", resourceCulture);
            }
        }
        
        public static string ErstelltMitChoreoMasterAltaNixUGHaftungsbeschränktInternetChoreoMasterDe {
            get {
                return ResourceManager.GetString("ErstelltMitChoreoMasterAltaNixUGHaftungsbeschränktInternetChoreoMasterDe", resourceCulture);
            }
        }
        
        public static string ErzeugtEinNeuesBildAlsKopieDesAktuellenFügtEsNachDiesemEinUndÖffnetEs {
            get {
                return ResourceManager.GetString("ErzeugtEinNeuesBildAlsKopieDesAktuellenFügtEsNachDiesemEinUndÖffnetEs", resourceCulture);
            }
        }
        
        public static string ErzeugtEinNeuesBildAlsKopieDesAktuellenFügtEsVorDiesemEinUndÖffnetEs {
            get {
                return ResourceManager.GetString("ErzeugtEinNeuesBildAlsKopieDesAktuellenFügtEsVorDiesemEinUndÖffnetEs", resourceCulture);
            }
        }
        
        public static string Exportieren {
            get {
                return ResourceManager.GetString("Exportieren", resourceCulture);
            }
        }
        
        public static string FalschesFormat {
            get {
                return ResourceManager.GetString("FalschesFormat", resourceCulture);
            }
        }
        
        public static string FarbeDerFläche {
            get {
                return ResourceManager.GetString("FarbeDerFläche", resourceCulture);
            }
        }
        
        public static string FarbeDerRolleVerwenden {
            get {
                return ResourceManager.GetString("FarbeDerRolleVerwenden", resourceCulture);
            }
        }
        
        public static string FarbigePositionsangabeFürDamen {
            get {
                return ResourceManager.GetString("FarbigePositionsangabeFürDamen", resourceCulture);
            }
        }
        
        public static string FarbigePositionsangabeFürHerren {
            get {
                return ResourceManager.GetString("FarbigePositionsangabeFürHerren", resourceCulture);
            }
        }
        
        public static string Farbschema {
            get {
                return ResourceManager.GetString("Farbschema", resourceCulture);
            }
        }
        
        public static string FeelinBlueBlueBlueBlueBlue {
            get {
                return ResourceManager.GetString("FeelinBlueBlueBlueBlueBlue", resourceCulture);
            }
        }
        
        public static string FehlendeBildzeitpunkteBerechnen {
            get {
                return ResourceManager.GetString("FehlendeBildzeitpunkteBerechnen", resourceCulture);
            }
        }
        
        public static string FehlendeBildzeitpunkteFürMarkierteBilderBerechnen0ZeitenNichtMarkierterBilderUndBilderMitVorhandenemBildzeitpunktWerdenNICHTVerändert0FürBessereWerteMöglichstVieleBilderMitZeitenVersehenUndDemLetztemBildEinenBildzeitpunktGebenOderMusikdateiAngeben {
            get {
                return ResourceManager.GetString("FehlendeBildzeitpunkteFürMarkierteBilderBerechnen0ZeitenNichtMarkierterBilderUndBilderMitVorhandenemBildzeitpunktWerdenNICHTVerändert0FürBessereWerteMöglichstVieleBilderMitZeitenVersehenUndDemLetztemBildEinenBildzeitpunktGebenOderMusikdateiAngeben", resourceCulture);
            }
        }
        
        public static string Fehler {
            get {
                return ResourceManager.GetString("Fehler", resourceCulture);
            }
        }
        
        public static string FehlerAufgetreten01 {
            get {
                return ResourceManager.GetString("FehlerAufgetreten01", resourceCulture);
            }
        }
        
        public static string FigureDiamond {
            get {
                return ResourceManager.GetString("FigureDiamond", resourceCulture);
            }
        }
        
        public static string FigureLabel {
            get {
                return ResourceManager.GetString("FigureLabel", resourceCulture);
            }
        }
        
        public static string FigureRow {
            get {
                return ResourceManager.GetString("FigureRow", resourceCulture);
            }
        }
        
        public static string FigureTwoRows {
            get {
                return ResourceManager.GetString("FigureTwoRows", resourceCulture);
            }
        }
        
        public static string Fläche {
            get {
                return ResourceManager.GetString("Fläche", resourceCulture);
            }
        }
        
        public static string FlächeDrehen {
            get {
                return ResourceManager.GetString("FlächeDrehen", resourceCulture);
            }
        }
        
        public static string FlächenrasterAnzeigen {
            get {
                return ResourceManager.GetString("FlächenrasterAnzeigen", resourceCulture);
            }
        }

        public static string FrontOben {
            get {
                return ResourceManager.GetString("FrontOben", resourceCulture);
            }
        }
        
        public static string Frontposition {
            get {
                return ResourceManager.GetString("Frontposition", resourceCulture);
            }
        }
        
        public static string FrontUnten {
            get {
                return ResourceManager.GetString("FrontUnten", resourceCulture);
            }
        }
        
        public static string FunktionKannNichtMitMehrerenGleichzeitigAusgewähltenBildernAusgeführtWerden {
            get {
                return ResourceManager.GetString("FunktionKannNichtMitMehrerenGleichzeitigAusgewähltenBildernAusgeführtWerden", resourceCulture);
            }
        }
        
        public static string FürDamenUndHerrenAnzeigen {
            get {
                return ResourceManager.GetString("FürDamenUndHerrenAnzeigen", resourceCulture);
            }
        }
        
        public static string FürDiesesElementIstMomentanKeineHilfeVerfügbar {
            get {
                return ResourceManager.GetString("FürDiesesElementIstMomentanKeineHilfeVerfügbar", resourceCulture);
            }
        }

        public static string Gentleman {
            get {
                return ResourceManager.GetString("Gentleman", resourceCulture);
            }
        }
        
        public static string Gerade {
            get {
                return ResourceManager.GetString("Gerade", resourceCulture);
            }
        }
        
        public static string GeraderWegGewählt {
            get {
                return ResourceManager.GetString("GeraderWegGewählt", resourceCulture);
            }
        }
        
        public static string GesamteChoreoSpiegelnLinksRechts {
            get {
                return ResourceManager.GetString("GesamteChoreoSpiegelnLinksRechts", resourceCulture);
            }
        }
        
        public static string GesamteChoreoUmdrehenVorneHinten {
            get {
                return ResourceManager.GetString("GesamteChoreoUmdrehenVorneHinten", resourceCulture);
            }
        }

        public static string Gesamtweg {
            get {
                return ResourceManager.GetString("Gesamtweg", resourceCulture);
            }
        }

        public static string Geschwindigkeit0 {
            get {
                return ResourceManager.GetString("Geschwindigkeit0", resourceCulture);
            }
        }

        public static string Geschwindigkeit0P0 {
            get {
                return ResourceManager.GetString("Geschwindigkeit0P0", resourceCulture);
            }
        }
        
        public static string GeschwindigkeitAufNormalenWertSetzen {
            get {
                return ResourceManager.GetString("GeschwindigkeitAufNormalenWertSetzen", resourceCulture);
            }
        }
        
        public static string GeschwindigkeitUm1Erhöhen {
            get {
                return ResourceManager.GetString("GeschwindigkeitUm1Erhöhen", resourceCulture);
            }
        }
        
        public static string GeschwindigkeitUm1Verringern {
            get {
                return ResourceManager.GetString("GeschwindigkeitUm1Verringern", resourceCulture);
            }
        }
        
        public static string Getimed {
            get {
                return ResourceManager.GetString("Getimed", resourceCulture);
            }
        }

        public static string H1 {
            get {
                return ResourceManager.GetString("H1", resourceCulture);
            }
        }
        
        public static string H2 {
            get {
                return ResourceManager.GetString("H2", resourceCulture);
            }
        }
        
        public static string H3 {
            get {
                return ResourceManager.GetString("H3", resourceCulture);
            }
        }
        
        public static string H4 {
            get {
                return ResourceManager.GetString("H4", resourceCulture);
            }
        }
        
        public static string H5 {
            get {
                return ResourceManager.GetString("H5", resourceCulture);
            }
        }
        
        public static string H6 {
            get {
                return ResourceManager.GetString("H6", resourceCulture);
            }
        }
        
        public static string H7 {
            get {
                return ResourceManager.GetString("H7", resourceCulture);
            }
        }
        
        public static string H8 {
            get {
                return ResourceManager.GetString("H8", resourceCulture);
            }
        }
        
        public static string HEADERNeuDavorHEADERDerButtonBNeuDavorBErstelltEineKopieDesAktuellAusgewähltenBildesLBUndPositioniertEsInDerBildreihenfolgeVorDemAktuellAusgewählten {
            get {
                return ResourceManager.GetString("HEADERNeuDavorHEADERDerButtonBNeuDavorBErstelltEineKopieDesAktuellAusgewähltenBildesLBUndPositioniertEsInDerBildreihenfolgeVorDemAktuellAusgewählten", resourceCulture);
            }
        }
        
        public static string Herr1 {
            get {
                return ResourceManager.GetString("Herr1", resourceCulture);
            }
        }
        
        public static string Herr2 {
            get {
                return ResourceManager.GetString("Herr2", resourceCulture);
            }
        }
        
        public static string Herr3 {
            get {
                return ResourceManager.GetString("Herr3", resourceCulture);
            }
        }
        
        public static string Herr4 {
            get {
                return ResourceManager.GetString("Herr4", resourceCulture);
            }
        }
        
        public static string Herr5 {
            get {
                return ResourceManager.GetString("Herr5", resourceCulture);
            }
        }
        
        public static string Herr6 {
            get {
                return ResourceManager.GetString("Herr6", resourceCulture);
            }
        }
        
        public static string Herr7 {
            get {
                return ResourceManager.GetString("Herr7", resourceCulture);
            }
        }
        
        public static string Herr8 {
            get {
                return ResourceManager.GetString("Herr8", resourceCulture);
            }
        }
        
        public static string HerrA {
            get {
                return ResourceManager.GetString("HerrA", resourceCulture);
            }
        }
        
        public static string HerrB {
            get {
                return ResourceManager.GetString("HerrB", resourceCulture);
            }
        }
        
        public static string HerrC {
            get {
                return ResourceManager.GetString("HerrC", resourceCulture);
            }
        }
        
        public static string HerrD {
            get {
                return ResourceManager.GetString("HerrD", resourceCulture);
            }
        }
        
        public static string HerrE {
            get {
                return ResourceManager.GetString("HerrE", resourceCulture);
            }
        }
        
        public static string Herren {
            get {
                return ResourceManager.GetString("Herren", resourceCulture);
            }
        }
        
        public static string HerrF {
            get {
                return ResourceManager.GetString("HerrF", resourceCulture);
            }
        }
        
        public static string HerrG {
            get {
                return ResourceManager.GetString("HerrG", resourceCulture);
            }
        }
        
        public static string HerrH {
            get {
                return ResourceManager.GetString("HerrH", resourceCulture);
            }
        }
        
        public static string Hinten {
            get {
                return ResourceManager.GetString("Hinten", resourceCulture);
            }
        }
        
        public static string HinweiseVorschlägeVerbesserungsUndÄnderungswünsche0SowieSonstigeAnfragenSindImmerWillkommen00NachrichtenBittePerEMailAn0InfoChoreoMasterDe0OderÜberDieKontaktmöglichkeitenAufDerInternetseite0ChoreoMasterDe00AlleNachrichtenWerdenBeantwortet000DasDeckblattKannÜberChoreoEigenschaftenBeschreibungAngepasstWerden {
            get {
                return ResourceManager.GetString("HinweiseVorschlägeVerbesserungsUndÄnderungswünsche0SowieSonstigeAnfragenSindImmerWillkommen00NachrichtenBittePerEMailAn0InfoChoreoMasterDe0OderÜberDieKontaktmöglichkeitenAufDerInternetseite0ChoreoMasterDe00AlleNachrichtenWerdenBeantwortet000DasDeckblattKannÜberChoreoEigenschaftenBeschreibungAngepasstWerden", resourceCulture);
            }
        }
        
        public static string HöchstesTempo {
            get {
                return ResourceManager.GetString("HöchstesTempo", resourceCulture);
            }
        }

        public static string HorizontalDirectionLowerCaseBack_000Re000Li {
            get {
                return ResourceManager.GetString("HorizontalDirectionLowerCaseBack_000Re000Li", resourceCulture);
            }
        }

        public static string HorizontalDirectionLowerCaseFront_Re000Li000 {
            get {
                return ResourceManager.GetString("HorizontalDirectionLowerCaseFront_Re000Li000", resourceCulture);
            }
        }

        public static string HorizontalDirectionUpperCaseBack_000Re000Li {
            get {
                return ResourceManager.GetString("HorizontalDirectionUpperCaseBack_000Re000Li", resourceCulture);
            }
        }

        public static string HorizontalDirectionUpperCaseFront_Re000Li000 {
            get {
                return ResourceManager.GetString("HorizontalDirectionUpperCaseFront_Re000Li000", resourceCulture);
            }
        }
        
        public static string HorizontalesPositionsformat {
            get {
                return ResourceManager.GetString("HorizontalesPositionsformat", resourceCulture);
            }
        }
        
        public static string Icon {
            get {
                return ResourceManager.GetString("Icon", resourceCulture);
            }
        }
        
        public static string IMBlueDaBaDeeDaBaDie {
            get {
                return ResourceManager.GetString("IMBlueDaBaDeeDaBaDie", resourceCulture);
            }
        }
        
        public static string ImmerFolgendesFormatVerwenden {
            get {
                return ResourceManager.GetString("ImmerFolgendesFormatVerwenden", resourceCulture);
            }
        }

        public static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }
        
        public static string InRechteckAbwählenGedrücktHaltenUndMitShiftZiehen {
            get {
                return ResourceManager.GetString("InRechteckAbwählenGedrücktHaltenUndMitShiftZiehen", resourceCulture);
            }
        }
        
        public static string InRechteckAuswählenGedrücktHaltenUndZiehen {
            get {
                return ResourceManager.GetString("InRechteckAuswählenGedrücktHaltenUndZiehen", resourceCulture);
            }
        }
        
        public static string InternetChoreoMasterDe {
            get {
                return ResourceManager.GetString("InternetChoreoMasterDe", resourceCulture);
            }
        }

        public static string Jeder {
            get {
                return ResourceManager.GetString("Jeder", resourceCulture);
            }
        }
        
        public static string JetztBeenden0AlleUngespeichertenÄnderungenGehenVerloren {
            get {
                return ResourceManager.GetString("JetztBeenden0AlleUngespeichertenÄnderungenGehenVerloren", resourceCulture);
            }
        }

        public static string KeepFigure {
            get {
                return ResourceManager.GetString("KeepFigure", resourceCulture);
            }
        }

        public static string Keine {
            get {
                return ResourceManager.GetString("Keine", resourceCulture);
            }
        }

        public static string KeineMehrfachauswahlMöglich {
            get {
                return ResourceManager.GetString("KeineMehrfachauswahlMöglich", resourceCulture);
            }
        }
        
        public static string KeineMusikdateiGeöffnet {
            get {
                return ResourceManager.GetString("KeineMusikdateiGeöffnet", resourceCulture);
            }
        }
        
        public static string KeineMusikdateiGewählt {
            get {
                return ResourceManager.GetString("KeineMusikdateiGewählt", resourceCulture);
            }
        }
        
        public static string KeinTänzerAusgewählt {
            get {
                return ResourceManager.GetString("KeinTänzerAusgewählt", resourceCulture);
            }
        }
        
        public static string KeinWinkelFestgelegt {
            get {
                return ResourceManager.GetString("KeinWinkelFestgelegt", resourceCulture);
            }
        }
        
        public static string KlickenUndZiehenFürBlickrichtungShiftAuf45Snappen {
            get {
                return ResourceManager.GetString("KlickenUndZiehenFürBlickrichtungShiftAuf45Snappen", resourceCulture);
            }
        }
        
        public static string KlickenUndZiehenZumVerschieben {
            get {
                return ResourceManager.GetString("KlickenUndZiehenZumVerschieben", resourceCulture);
            }
        }
        
        public static string KomplexeKurve {
            get {
                return ResourceManager.GetString("KomplexeKurve", resourceCulture);
            }
        }
        
        public static string KomplexGekurvterWegGewählt {
            get {
                return ResourceManager.GetString("KomplexGekurvterWegGewählt", resourceCulture);
            }
        }
        
        public static string KontaktTelroliaRentalixDjRentalixDcDe {
            get {
                return ResourceManager.GetString("KontaktTelroliaRentalixDjRentalixDcDe", resourceCulture);
            }
        }
        
        public static string KontaktBrasafenZenredexSpRentalixDcDe {
            get {
                return ResourceManager.GetString("KontaktBrasafenZenredexSpRentalixDcDe", resourceCulture);
            }
        }
        
        public static string KoordinatenMitVorzeichen525 {
            get {
                return ResourceManager.GetString("KoordinatenMitVorzeichen525", resourceCulture);
            }
        }
        
        public static string KoordinatenOhneVorzeichen525 {
            get {
                return ResourceManager.GetString("KoordinatenOhneVorzeichen525", resourceCulture);
            }
        }

        public static string Koppeln {
            get {
                return ResourceManager.GetString("Koppeln", resourceCulture);
            }
        }

        public static string Kurvenmodus {
            get {
                return ResourceManager.GetString("Kurvenmodus", resourceCulture);
            }
        }

        public static string KurvenWerdenIgnoriert {
            get {
                return ResourceManager.GetString("KurvenWerdenIgnoriert", resourceCulture);
            }
        }

        public static string Lady {
            get {
                return ResourceManager.GetString("Lady", resourceCulture);
            }
        }
        
        public static string Länge {
            get {
                return ResourceManager.GetString("Länge", resourceCulture);
            }
        }

        public static string Lautstärke0 {
            get {
                return ResourceManager.GetString("Lautstärke0", resourceCulture);
            }
        }
        
        public static string Lautstärke0P0 {
            get {
                return ResourceManager.GetString("Lautstärke0P0", resourceCulture);
            }
        }
        
        public static string Lautstärke75 {
            get {
                return ResourceManager.GetString("Lautstärke75", resourceCulture);
            }
        }
        
        public static string Layout {
            get {
                return ResourceManager.GetString("Layout", resourceCulture);
            }
        }
        
        public static string LinieVonDerLetztenPosition {
            get {
                return ResourceManager.GetString("LinieVonDerLetztenPosition", resourceCulture);
            }
        }
        
        public static string LinieZurNächstenPosition {
            get {
                return ResourceManager.GetString("LinieZurNächstenPosition", resourceCulture);
            }
        }

        public static string Links {
            get {
                return ResourceManager.GetString("Links", resourceCulture);
            }
        }
        
        public static string LizensiertFür0 {
            get {
                return ResourceManager.GetString("LizensiertFür0", resourceCulture);
            }
        }
        
        public static string LizenzLöschen {
            get {
                return ResourceManager.GetString("LizenzLöschen", resourceCulture);
            }
        }
        
        public static string LocalBuild0 {
            get {
                return ResourceManager.GetString("LocalBuild0", resourceCulture);
            }
        }

        public static string LöschtDasAktuelleBild {
            get {
                return ResourceManager.GetString("LöschtDasAktuelleBild", resourceCulture);
            }
        }

        public static string MagischeBlockauswahlDoppelklick {
            get {
                return ResourceManager.GetString("MagischeBlockauswahlDoppelklick", resourceCulture);
            }
        }

        public static string MeterNachHinten {
            get {
                return ResourceManager.GetString("MeterNachHinten", resourceCulture);
            }
        }
        
        public static string MeterNachLinks {
            get {
                return ResourceManager.GetString("MeterNachLinks", resourceCulture);
            }
        }
        
        public static string MeterNachRechts {
            get {
                return ResourceManager.GetString("MeterNachRechts", resourceCulture);
            }
        }
        
        public static string MeterNachVorne {
            get {
                return ResourceManager.GetString("MeterNachVorne", resourceCulture);
            }
        }
        
        public static string MinutenSekundenMillisekunden {
            get {
                return ResourceManager.GetString("MinutenSekundenMillisekunden", resourceCulture);
            }
        }
        
        public static string Mittelkreuz {
            get {
                return ResourceManager.GetString("Mittelkreuz", resourceCulture);
            }
        }
        
        public static string MittelkreuzMitGepunktetenLinien {
            get {
                return ResourceManager.GetString("MittelkreuzMitGepunktetenLinien", resourceCulture);
            }
        }
        
        public static string Modus {
            get {
                return ResourceManager.GetString("Modus", resourceCulture);
            }
        }
        
        public static string MoveEverywhere {
            get {
                return ResourceManager.GetString("MoveEverywhere", resourceCulture);
            }
        }
        
        public static string MoveInRole {
            get {
                return ResourceManager.GetString("MoveInRole", resourceCulture);
            }
        }
        
        public static string MoveTogether {
            get {
                return ResourceManager.GetString("MoveTogether", resourceCulture);
            }
        }
        
        public static string Mp3DateienMp3AlleDateien {
            get {
                return ResourceManager.GetString("Mp3DateienMp3AlleDateien", resourceCulture);
            }
        }

        public static string Musik {
            get {
                return ResourceManager.GetString("Musik", resourceCulture);
            }
        }
        
        public static string Musik_Info {
            get {
                return ResourceManager.GetString("Musik_Info", resourceCulture);
            }
        }
        
        public static string MusikdateiAuswählen {
            get {
                return ResourceManager.GetString("MusikdateiAuswählen", resourceCulture);
            }
        }
        
        public static string MusikdateiAuswählenKannAuchSpäterGemachtOderGeändertWerden {
            get {
                return ResourceManager.GetString("MusikdateiAuswählenKannAuchSpäterGemachtOderGeändertWerden", resourceCulture);
            }
        }

        public static string NachHinten {
            get {
                return ResourceManager.GetString("NachHinten", resourceCulture);
            }
        }
        
        public static string NächsteSchritte {
            get {
                return ResourceManager.GetString("NächsteSchritte", resourceCulture);
            }
        }
        
        public static string NachVorne {
            get {
                return ResourceManager.GetString("NachVorne", resourceCulture);
            }
        }
        
        public static string NaheHälfteAuswählenShiftAltKlick {
            get {
                return ResourceManager.GetString("NaheHälfteAuswählenShiftAltKlick", resourceCulture);
            }
        }

        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NameAlphabetisch {
            get {
                return ResourceManager.GetString("NameAlphabetisch", resourceCulture);
            }
        }
        
        public static string NamenDesBildesÄndern {
            get {
                return ResourceManager.GetString("NamenDesBildesÄndern", resourceCulture);
            }
        }
        
        public static string NameUmgekehrtAlphabetisch {
            get {
                return ResourceManager.GetString("NameUmgekehrtAlphabetisch", resourceCulture);
            }
        }

        public static string NeuDanach {
            get {
                return ResourceManager.GetString("NeuDanach", resourceCulture);
            }
        }
        
        public static string NeuDavor {
            get {
                return ResourceManager.GetString("NeuDavor", resourceCulture);
            }
        }
        
        public static string NeueChoreographie {
            get {
                return ResourceManager.GetString("NeueChoreographie", resourceCulture);
            }
        }
        
        public static string NeueChoreographieAlleUngespeichertenÄnderungenGehenVerloren {
            get {
                return ResourceManager.GetString("NeueChoreographieAlleUngespeichertenÄnderungenGehenVerloren", resourceCulture);
            }
        }
        
        public static string NeueChoreographieÖffnenAlleUngespeichertenÄnderungenGehenVerloren {
            get {
                return ResourceManager.GetString("NeueChoreographieÖffnenAlleUngespeichertenÄnderungenGehenVerloren", resourceCulture);
            }
        }
        
        public static string NeuStarten {
            get {
                return ResourceManager.GetString("NeuStarten", resourceCulture);
            }
        }
        
        public static string NewDancerName {
            get {
                return ResourceManager.GetString("NewDancerName", resourceCulture);
            }
        }

        public static string NichtAnzeigen {
            get {
                return ResourceManager.GetString("NichtAnzeigen", resourceCulture);
            }
        }
        
        public static string Nichts {
            get {
                return ResourceManager.GetString("Nichts", resourceCulture);
            }
        }
        
        public static string NiemandenHervorheben {
            get {
                return ResourceManager.GetString("NiemandenHervorheben", resourceCulture);
            }
        }
        
        public static string Normal {
            get {
                return ResourceManager.GetString("Normal", resourceCulture);
            }
        }
        
        public static string NormaleFarben {
            get {
                return ResourceManager.GetString("NormaleFarben", resourceCulture);
            }
        }
        
        public static string NormalesMittelkreuz {
            get {
                return ResourceManager.GetString("NormalesMittelkreuz", resourceCulture);
            }
        }
        
        public static string NoStepsBeforeFirstScene {
            get {
                return ResourceManager.GetString("NoStepsBeforeFirstScene", resourceCulture);
            }
        }
        
        public static string NurBilderMitFixenMarkenDrucken {
            get {
                return ResourceManager.GetString("NurBilderMitFixenMarkenDrucken", resourceCulture);
            }
        }
        
        public static string NurFolgendeAnzeigen {
            get {
                return ResourceManager.GetString("NurFolgendeAnzeigen", resourceCulture);
            }
        }
        
        public static string NurFürDamenAnzeigen {
            get {
                return ResourceManager.GetString("NurFürDamenAnzeigen", resourceCulture);
            }
        }
        
        public static string NurFürHerrenAnzeigen {
            get {
                return ResourceManager.GetString("NurFürHerrenAnzeigen", resourceCulture);
            }
        }
        
        public static string NurVorhergehendeAnzeigen {
            get {
                return ResourceManager.GetString("NurVorhergehendeAnzeigen", resourceCulture);
            }
        }

        public static string Oberfläche {
            get {
                return ResourceManager.GetString("Oberfläche", resourceCulture);
            }
        }
        
        public static string Okay {
            get {
                return ResourceManager.GetString("Okay", resourceCulture);
            }
        }
        
        public static string OopsDieDateiKonnteNichtGeöffnetWerden00VermutlichWurdeSieVonEinemAnderenProgrammGeändert {
            get {
                return ResourceManager.GetString("OopsDieDateiKonnteNichtGeöffnetWerden00VermutlichWurdeSieVonEinemAnderenProgrammGeändert", resourceCulture);
            }
        }

        public static string Pausezeit0 {
            get {
                return ResourceManager.GetString("Pausezeit0", resourceCulture);
            }
        }
        
        public static string PausezeitAuf0SekundenSetzen {
            get {
                return ResourceManager.GetString("PausezeitAuf0SekundenSetzen", resourceCulture);
            }
        }
        
        public static string PausezeitUm5SekundenErhöhen {
            get {
                return ResourceManager.GetString("PausezeitUm5SekundenErhöhen", resourceCulture);
            }
        }

        public static string PDFErstellungAbgebrochen0 {
            get {
                return ResourceManager.GetString("PDFErstellungAbgebrochen0", resourceCulture);
            }
        }
        
        public static string PdfOptionen {
            get {
                return ResourceManager.GetString("PdfOptionen", resourceCulture);
            }
        }
        
        public static string PDFPdf {
            get {
                return ResourceManager.GetString("PDFPdf", resourceCulture);
            }
        }
        
        public static string Play {
            get {
                return ResourceManager.GetString("Play", resourceCulture);
            }
        }

        public static string Positionen {
            get {
                return ResourceManager.GetString("Positionen", resourceCulture);
            }
        }
        
        public static string PositionenAnDerSeiteZeigen {
            get {
                return ResourceManager.GetString("PositionenAnDerSeiteZeigen", resourceCulture);
            }
        }
        
        public static string PositionenGesperrt {
            get {
                return ResourceManager.GetString("PositionenGesperrt", resourceCulture);
            }
        }
        
        public static string Positionsliste {
            get {
                return ResourceManager.GetString("Positionsliste", resourceCulture);
            }
        }

        public static string Positionslisten {
            get {
                return ResourceManager.GetString("Positionslisten", resourceCulture);
            }
        }

        public static string PositionsreihenfolgeSortiertNach {
            get {
                return ResourceManager.GetString("PositionsreihenfolgeSortiertNach", resourceCulture);
            }
        }
        
        public static string PositionVomBildmittelpunktNachAußen {
            get {
                return ResourceManager.GetString("PositionVomBildmittelpunktNachAußen", resourceCulture);
            }
        }
        
        public static string PositionVonAußenZumBildmittelpunkt {
            get {
                return ResourceManager.GetString("PositionVonAußenZumBildmittelpunkt", resourceCulture);
            }
        }
        
        public static string PositionVonHintenNachVorne {
            get {
                return ResourceManager.GetString("PositionVonHintenNachVorne", resourceCulture);
            }
        }
        
        public static string PositionVonLinksNachRechts {
            get {
                return ResourceManager.GetString("PositionVonLinksNachRechts", resourceCulture);
            }
        }
        
        public static string PositionVonRechtsNachLinks {
            get {
                return ResourceManager.GetString("PositionVonRechtsNachLinks", resourceCulture);
            }
        }
        
        public static string PositionVonVorneNachHinten {
            get {
                return ResourceManager.GetString("PositionVonVorneNachHinten", resourceCulture);
            }
        }
        
        public static string PositionVonVorneZumJeweisNächstem {
            get {
                return ResourceManager.GetString("PositionVonVorneZumJeweisNächstem", resourceCulture);
            }
        }
        
        public static string PreviewLabel {
            get {
                return ResourceManager.GetString("PreviewLabel", resourceCulture);
            }
        }
        
        public static string ProblemBeimÖffnen {
            get {
                return ResourceManager.GetString("ProblemBeimÖffnen", resourceCulture);
            }
        }

        public static string RearrangeDancers {
            get {
                return ResourceManager.GetString("RearrangeDancers", resourceCulture);
            }
        }

        public static string RearrangeDancersTitle {
            get {
                return ResourceManager.GetString("RearrangeDancersTitle", resourceCulture);
            }
        }
        
        public static string Rechts {
            get {
                return ResourceManager.GetString("Rechts", resourceCulture);
            }
        }
        
        public static string RegeltDieAnzeigeDerHilfslinienZurPositionImVorherigenBzwNächstenBild {
            get {
                return ResourceManager.GetString("RegeltDieAnzeigeDerHilfslinienZurPositionImVorherigenBzwNächstenBild", resourceCulture);
            }
        }
        
        public static string Repeat {
            get {
                return ResourceManager.GetString("Repeat", resourceCulture);
            }
        }

        public static string RichtungGroßDahinter525Re {
            get {
                return ResourceManager.GetString("RichtungGroßDahinter525Re", resourceCulture);
            }
        }

        public static string RichtungGroßDahinter525Vo {
            get {
                return ResourceManager.GetString("RichtungGroßDahinter525Vo", resourceCulture);
            }
        }
        
        public static string RichtungGroßDavorRe525 {
            get {
                return ResourceManager.GetString("RichtungGroßDavorRe525", resourceCulture);
            }
        }
        
        public static string RichtungGroßDavorVo525 {
            get {
                return ResourceManager.GetString("RichtungGroßDavorVo525", resourceCulture);
            }
        }
        
        public static string RichtungKleinDahinter525Re {
            get {
                return ResourceManager.GetString("RichtungKleinDahinter525Re", resourceCulture);
            }
        }
        
        public static string RichtungKleinDahinter525Vo {
            get {
                return ResourceManager.GetString("RichtungKleinDahinter525Vo", resourceCulture);
            }
        }
        
        public static string RichtungKleinDavorRe525 {
            get {
                return ResourceManager.GetString("RichtungKleinDavorRe525", resourceCulture);
            }
        }
        
        public static string RichtungKleinDavorVo525 {
            get {
                return ResourceManager.GetString("RichtungKleinDavorVo525", resourceCulture);
            }
        }
        
        public static string RoleLabel {
            get {
                return ResourceManager.GetString("RoleLabel", resourceCulture);
            }
        }
        
        public static string Rolle {
            get {
                return ResourceManager.GetString("Rolle", resourceCulture);
            }
        }

        public static string Rollenauswahl {
            get {
                return ResourceManager.GetString("Rollenauswahl", resourceCulture);
            }
        }

        public static string Schließen {
            get {
                return ResourceManager.GetString("Schließen", resourceCulture);
            }
        }
        
        public static string Schlüssel {
            get {
                return ResourceManager.GetString("Schlüssel", resourceCulture);
            }
        }

        public static string Schritteliste {
            get {
                return ResourceManager.GetString("Schritteliste", resourceCulture);
            }
        }
        
        public static string SchrittlisteBemerkungen {
            get {
                return ResourceManager.GetString("SchrittlisteBemerkungen", resourceCulture);
            }
        }
        
        public static string Seite012 {
            get {
                return ResourceManager.GetString("Seite012", resourceCulture);
            }
        }

        public static string Seitenlayout {
            get {
                return ResourceManager.GetString("Seitenlayout", resourceCulture);
            }
        }

        public static string Sek {
            get {
                return ResourceManager.GetString("Sek", resourceCulture);
            }
        }
        
        public static string Select2DancersOrPairs {
            get {
                return ResourceManager.GetString("Select2DancersOrPairs", resourceCulture);
            }
        }
        
        public static string Select3OrMoreDancersOrPairs {
            get {
                return ResourceManager.GetString("Select3OrMoreDancersOrPairs", resourceCulture);
            }
        }
        
        public static string SetzeBildAlsDurchlaufendeMarkenKeinePDFAusgabe {
            get {
                return ResourceManager.GetString("SetzeBildAlsDurchlaufendeMarkenKeinePDFAusgabe", resourceCulture);
            }
        }
        
        public static string SetzeBildAlsFixDefinierteMarkenPDFAusgabe {
            get {
                return ResourceManager.GetString("SetzeBildAlsFixDefinierteMarkenPDFAusgabe", resourceCulture);
            }
        }

        public static string SetztDieAktuelleZeitInDerMusikAlsZeitpunktFürDasGewählteBild0UndSpringtAutomatischZumNächstenBild00NurVerfügbarWennKoppelnDeaktiviertIst00HotkeyENTERRETURNEINGABE {
            get {
                return ResourceManager.GetString("SetztDieAktuelleZeitInDerMusikAlsZeitpunktFürDasGewählteBild0UndSpringtAutomatischZumNächstenBild00NurVerfügbarWennKoppelnDeaktiviertIst00HotkeyENTERRETURNEINGABE", resourceCulture);
            }
        }
        
        public static string SollDieGesamteChoreoWirklichVonLinksNachRechtsGespiegeltWerden {
            get {
                return ResourceManager.GetString("SollDieGesamteChoreoWirklichVonLinksNachRechtsGespiegeltWerden", resourceCulture);
            }
        }
        
        public static string SollDieGesamteChoreoWirklichVonVorneNachHintenUmgedrehtWerden {
            get {
                return ResourceManager.GetString("SollDieGesamteChoreoWirklichVonVorneNachHintenUmgedrehtWerden", resourceCulture);
            }
        }
        
        public static string SollenDieZeitenWirklichGleichmäßigAufDieMusikdauerVerteiltWerden0AlleBisherigenZeitenGehenVerloren {
            get {
                return ResourceManager.GetString("SollenDieZeitenWirklichGleichmäßigAufDieMusikdauerVerteiltWerden0AlleBisherigenZeitenGehenVerloren", resourceCulture);
            }
        }
        
        public static string SparsamerDruckInGraustufen {
            get {
                return ResourceManager.GetString("SparsamerDruckInGraustufen", resourceCulture);
            }
        }

        public static string Speichern_unter {
            get {
                return ResourceManager.GetString("Speichern_unter", resourceCulture);
            }
        }
        
        public static string Sperren {
            get {
                return ResourceManager.GetString("Sperren", resourceCulture);
            }
        }

        public static string SpickzettelfuerTaenzerA4 {
            get {
                return ResourceManager.GetString("SpickzettelfuerTaenzerA4", resourceCulture);
            }
        }
        
        public static string SpickzettelfuerTaenzerA5 {
            get {
                return ResourceManager.GetString("SpickzettelfuerTaenzerA5", resourceCulture);
            }
        }
        
        public static string SpickzettelfuerTaenzerA6 {
            get {
                return ResourceManager.GetString("SpickzettelfuerTaenzerA6", resourceCulture);
            }
        }

        public static string Sprache {
            get {
                return ResourceManager.GetString("Sprache", resourceCulture);
            }
        }

        public static string Statistiken {
            get {
                return ResourceManager.GetString("Statistiken", resourceCulture);
            }
        }

        public static string StelltEineReiheAusAllenAusgewähltenTänzersZwischen0DenBeidenÄußerstenPaareBleibenErhalten {
            get {
                return ResourceManager.GetString("StelltEineReiheAusAllenAusgewähltenTänzersZwischen0DenBeidenÄußerstenPaareBleibenErhalten", resourceCulture);
            }
        }
        
        public static string StrgY {
            get {
                return ResourceManager.GetString("StrgY", resourceCulture);
            }
        }
        
        public static string StrgZ {
            get {
                return ResourceManager.GetString("StrgZ", resourceCulture);
            }
        }

        public static string Tabelle {
            get {
                return ResourceManager.GetString("Tabelle", resourceCulture);
            }
        }

        public static string Tänzer {
            get {
                return ResourceManager.GetString("Tänzer", resourceCulture);
            }
        }
        
        public static string TänzerHervorheben {
            get {
                return ResourceManager.GetString("TänzerHervorheben", resourceCulture);
            }
        }
        
        public static string TänzerinnenUndTänzer {
            get {
                return ResourceManager.GetString("TänzerinnenUndTänzer", resourceCulture);
            }
        }
        
        public static string Tauschen {
            get {
                return ResourceManager.GetString("Tauschen", resourceCulture);
            }
        }
        
        public static string TauschtDasAktuelleBildMitDemFolgenden {
            get {
                return ResourceManager.GetString("TauschtDasAktuelleBildMitDemFolgenden", resourceCulture);
            }
        }
        
        public static string TauschtDasAktuelleBildMitDemVorherigen {
            get {
                return ResourceManager.GetString("TauschtDasAktuelleBildMitDemVorherigen", resourceCulture);
            }
        }

        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        public static string Texte {
            get {
                return ResourceManager.GetString("Texte", resourceCulture);
            }
        }
        
        public static string TexteZuDenBildern {
            get {
                return ResourceManager.GetString("TexteZuDenBildern", resourceCulture);
            }
        }
        
        public static string Tipp {
            get {
                return ResourceManager.GetString("Tipp", resourceCulture);
            }
        }
        
        public static string Titellänge0 {
            get {
                return ResourceManager.GetString("Titellänge0", resourceCulture);
            }
        }
        
        public static string TitellängeKannNichtAusgelesenWerden {
            get {
                return ResourceManager.GetString("TitellängeKannNichtAusgelesenWerden", resourceCulture);
            }
        }
        
        public static string TitellängeWirdAnalysiert {
            get {
                return ResourceManager.GetString("TitellängeWirdAnalysiert", resourceCulture);
            }
        }

        public static string TransitionLabel {
            get {
                return ResourceManager.GetString("TransitionLabel", resourceCulture);
            }
        }
        
        public static string Transparenz {
            get {
                return ResourceManager.GetString("Transparenz", resourceCulture);
            }
        }
        
        public static string TransparenzDerTänzerkreise {
            get {
                return ResourceManager.GetString("TransparenzDerTänzerkreise", resourceCulture);
            }
        }
        
        public static string Überschneidungen {
            get {
                return ResourceManager.GetString("Überschneidungen", resourceCulture);
            }
        }

        public static string UndefinierteMarke {
            get {
                return ResourceManager.GetString("UndefinierteMarke", resourceCulture);
            }
        }

        public static string UnlizensiertEineLizenzGibtEsAufChoreomasterDe {
            get {
                return ResourceManager.GetString("UnlizensiertEineLizenzGibtEsAufChoreomasterDe", resourceCulture);
            }
        }
        
        public static string UnterschiedlicheBewegungen {
            get {
                return ResourceManager.GetString("UnterschiedlicheBewegungen", resourceCulture);
            }
        }

        public static string Untertitel {
            get {
                return ResourceManager.GetString("Untertitel", resourceCulture);
            }
        }

        public static string UpdateGefundenBitteNeuStarten {
            get {
                return ResourceManager.GetString("UpdateGefundenBitteNeuStarten", resourceCulture);
            }
        }

        public static string Variante {
            get {
                return ResourceManager.GetString("Variante", resourceCulture);
            }
        }
        
        public static string VarianteDerChoreo {
            get {
                return ResourceManager.GetString("VarianteDerChoreo", resourceCulture);
            }
        }
        
        public static string VergrößernVerkleinernStauchenStreckenShiftVerhältnisBeibehalten {
            get {
                return ResourceManager.GetString("VergrößernVerkleinernStauchenStreckenShiftVerhältnisBeibehalten", resourceCulture);
            }
        }
        
        public static string Verschieben {
            get {
                return ResourceManager.GetString("Verschieben", resourceCulture);
            }
        }
        
        public static string Version0 {
            get {
                return ResourceManager.GetString("Version0", resourceCulture);
            }
        }
        
        public static string VertauschtDiePositionenDerBeidenAusgewähltenTänzerOderPaareInDiesemUndAllenFolgendenBildern {
            get {
                return ResourceManager.GetString("VertauschtDiePositionenDerBeidenAusgewähltenTänzerOderPaareInDiesemUndAllenFolgendenBildern", resourceCulture);
            }
        }

        public static string VerticalDirectionLowerCaseBack_000Vo000Hi {
            get {
                return ResourceManager.GetString("VerticalDirectionLowerCaseBack_000Vo000Hi", resourceCulture);
            }
        }

        public static string VerticalDirectionLowerCaseFront_Vo000Hi000 {
            get {
                return ResourceManager.GetString("VerticalDirectionLowerCaseFront_Vo000Hi000", resourceCulture);
            }
        }

        public static string VerticalDirectionUpperCaseBack_000Vo000Hi {
            get {
                return ResourceManager.GetString("VerticalDirectionUpperCaseBack_000Vo000Hi", resourceCulture);
            }
        }

        public static string VerticalDirectionUpperCaseFront_Vo000Hi000 {
            get {
                return ResourceManager.GetString("VerticalDirectionUpperCaseFront_Vo000Hi000", resourceCulture);
            }
        }
        
        public static string VertikalesPositionsformat {
            get {
                return ResourceManager.GetString("VertikalesPositionsformat", resourceCulture);
            }
        }

        public static string Verzögerung0S {
            get {
                return ResourceManager.GetString("Verzögerung0S", resourceCulture);
            }
        }
        
        public static string VerzögerungBeendet {
            get {
                return ResourceManager.GetString("VerzögerungBeendet", resourceCulture);
            }
        }

        public static string VorhergehendeSchritte {
            get {
                return ResourceManager.GetString("VorhergehendeSchritte", resourceCulture);
            }
        }
        
        public static string VorhergehendeUndFolgendeAnzeigen {
            get {
                return ResourceManager.GetString("VorhergehendeUndFolgendeAnzeigen", resourceCulture);
            }
        }
        
        public static string Vorlaufzeit0 {
            get {
                return ResourceManager.GetString("Vorlaufzeit0", resourceCulture);
            }
        }
        
        public static string VorlaufzeitAuf0SekundenSetzen {
            get {
                return ResourceManager.GetString("VorlaufzeitAuf0SekundenSetzen", resourceCulture);
            }
        }
        
        public static string VorlaufzeitUm5SekundenErhöhen {
            get {
                return ResourceManager.GetString("VorlaufzeitUm5SekundenErhöhen", resourceCulture);
            }
        }

        public static string Vorne {
            get {
                return ResourceManager.GetString("Vorne", resourceCulture);
            }
        }
        
        public static string WähltDenModusNachDemDieTänzerManipuliertWerden {
            get {
                return ResourceManager.GetString("WähltDenModusNachDemDieTänzerManipuliertWerden", resourceCulture);
            }
        }
        
        public static string WarumNichtMalInPink {
            get {
                return ResourceManager.GetString("WarumNichtMalInPink", resourceCulture);
            }
        }
        
        public static string Weg {
            get {
                return ResourceManager.GetString("Weg", resourceCulture);
            }
        }
        
        public static string WegeAnzeigen {
            get {
                return ResourceManager.GetString("WegeAnzeigen", resourceCulture);
            }
        }
        
        public static string WeightingTypeLabel {
            get {
                return ResourceManager.GetString("WeightingTypeLabel", resourceCulture);
            }
        }
        
        public static string Winkel000 {
            get {
                return ResourceManager.GetString("Winkel000", resourceCulture);
            }
        }
        
        public static string Woher {
            get {
                return ResourceManager.GetString("Woher", resourceCulture);
            }
        }
        
        public static string Wohin {
            get {
                return ResourceManager.GetString("Wohin", resourceCulture);
            }
        }

        public static string Zeit {
            get {
                return ResourceManager.GetString("Zeit", resourceCulture);
            }
        }
        
        public static string ZeitenInListeAnzeigen {
            get {
                return ResourceManager.GetString("ZeitenInListeAnzeigen", resourceCulture);
            }
        }
        
        public static string ZeitpunktDesBildes {
            get {
                return ResourceManager.GetString("ZeitpunktDesBildes", resourceCulture);
            }
        }
        
        public static string ZeitpunktDesBildesÄndern {
            get {
                return ResourceManager.GetString("ZeitpunktDesBildesÄndern", resourceCulture);
            }
        }
        
        public static string ZumFortfahrenKlicken {
            get {
                return ResourceManager.GetString("ZumFortfahrenKlicken", resourceCulture);
            }
        }
        
        public static string ZumÜbernehmenDerEinstellungenMussDasProgrammNeuGestartetWerden {
            get {
                return ResourceManager.GetString("ZumÜbernehmenDerEinstellungenMussDasProgrammNeuGestartetWerden", resourceCulture);
            }
        }
        
        public static string ZuWenigInformationenFürSinnvolleStatistikenGefunden {
            get {
                return ResourceManager.GetString("ZuWenigInformationenFürSinnvolleStatistikenGefunden", resourceCulture);
            }
        }
        
        public static string ZwischenLetztemTänzerUndHierAuswählenShiftKlick {
            get {
                return ResourceManager.GetString("ZwischenLetztemTänzerUndHierAuswählenShiftKlick", resourceCulture);
            }
        }
    }
}
