/*
 * Each property reads one text through Manager.GetString, passing a key spelled exactly like the
 * property's own name, and returns the result unchanged. Nothing is cached here, so every get
 * repeats the lookup. The keys fall into per-product sets: ModelID, Name and Software_Version per
 * model, VisitHelp topic keys and a ConfigurationRoot per product family, and one Vendor file
 * extension per family.
 */
namespace Panther.Core.Resources {

    /// <summary>
    ///   Strings of the MWP and VWP products that the Designer file lacks. Their text is not in the
    ///   resources (no route reaches these products), so each returns null.
    /// </summary>
    public partial class LocalStrings {

        /// <summary>
        /// The string passed to GetString is the lookup key and has to match the resource entry;
        /// renaming the property does not change it, and editing only the string makes this getter
        /// read a different entry.
        /// </summary>
        public static string MWP1S4_ModelID {
            get {
                return Manager.GetString("MWP1S4_ModelID");
            }
        }

        /// <summary>
        /// The three MWP1S4 keys are looked up one by one, so whether one of them resolves says
        /// nothing about the other two.
        /// </summary>
        public static string MWP1S4_Name {
            get {
                return Manager.GetString("MWP1S4_Name");
            }
        }

        /// <summary>
        /// The version comes back as the text held under the key; nothing here parses or compares
        /// it as a version number.
        /// </summary>
        public static string MWP1S4_Software_Version {
            get {
                return Manager.GetString("MWP1S4_Software_Version");
            }
        }

        /// <summary>
        /// The MWPD help keys pair one for one with the MWP help keys below, covering
        /// ChooseOperatingMode, Encoder100, Home, Media4KInputModule and SystemAlertsErrors; only
        /// the key prefix differs.
        /// </summary>
        public static string MWPD_VisitHelp_ChooseOperatingMode {
            get {
                return Manager.GetString("MWPD_VisitHelp_ChooseOperatingMode");
            }
        }

        public static string MWPD_VisitHelp_Encoder100 {
            get {
                return Manager.GetString("MWPD_VisitHelp_Encoder100");
            }
        }

        public static string MWPD_VisitHelp_Home {
            get {
                return Manager.GetString("MWPD_VisitHelp_Home");
            }
        }

        public static string MWPD_VisitHelp_Media4KInputModule {
            get {
                return Manager.GetString("MWPD_VisitHelp_Media4KInputModule");
            }
        }

        public static string MWPD_VisitHelp_SystemAlertsErrors {
            get {
                return Manager.GetString("MWPD_VisitHelp_SystemAlertsErrors");
            }
        }

        /// <summary>
        /// One ConfigurationRoot key per family: MWP here, VWP2 and VWP further down, each a
        /// separate resource entry.
        /// </summary>
        public static string MWP_ConfigurationRoot {
            get {
                return Manager.GetString("MWP_ConfigurationRoot");
            }
        }

        public static string MWP_VisitHelp_ChooseOperatingMode {
            get {
                return Manager.GetString("MWP_VisitHelp_ChooseOperatingMode");
            }
        }

        public static string MWP_VisitHelp_Encoder100 {
            get {
                return Manager.GetString("MWP_VisitHelp_Encoder100");
            }
        }

        public static string MWP_VisitHelp_Home {
            get {
                return Manager.GetString("MWP_VisitHelp_Home");
            }
        }

        public static string MWP_VisitHelp_Media4KInputModule {
            get {
                return Manager.GetString("MWP_VisitHelp_Media4KInputModule");
            }
        }

        public static string MWP_VisitHelp_SystemAlertsErrors {
            get {
                return Manager.GetString("MWP_VisitHelp_SystemAlertsErrors");
            }
        }

        /// <summary>
        /// Models VWP1S20, VWP1S4, VWP1S6, VWP2S17 and VWP2S3 each have a ModelID, Name and
        /// Software_Version key; VWP2S17Mk2 has ModelID and Software_Version keys only.
        /// </summary>
        public static string VWP1S20_ModelID {
            get {
                return Manager.GetString("VWP1S20_ModelID");
            }
        }

        public static string VWP1S20_Name {
            get {
                return Manager.GetString("VWP1S20_Name");
            }
        }

        public static string VWP1S20_Software_Version {
            get {
                return Manager.GetString("VWP1S20_Software_Version");
            }
        }

        public static string VWP1S4_ModelID {
            get {
                return Manager.GetString("VWP1S4_ModelID");
            }
        }

        public static string VWP1S4_Name {
            get {
                return Manager.GetString("VWP1S4_Name");
            }
        }

        public static string VWP1S4_Software_Version {
            get {
                return Manager.GetString("VWP1S4_Software_Version");
            }
        }

        /// <summary>
        /// VWP1S6 follows the same ModelID, Name and Software_Version pattern; adding a model means
        /// adding its properties with key strings that match their names.
        /// </summary>
        public static string VWP1S6_ModelID {
            get {
                return Manager.GetString("VWP1S6_ModelID");
            }
        }

        public static string VWP1S6_Name {
            get {
                return Manager.GetString("VWP1S6_Name");
            }
        }

        public static string VWP1S6_Software_Version {
            get {
                return Manager.GetString("VWP1S6_Software_Version");
            }
        }

        /// <summary>
        /// The Mk2 keys are separate entries from the VWP2S17 keys that follow, so the two models'
        /// texts are kept apart.
        /// </summary>
        public static string VWP2S17Mk2_ModelID {
            get {
                return Manager.GetString("VWP2S17Mk2_ModelID");
            }
        }

        public static string VWP2S17Mk2_Software_Version {
            get {
                return Manager.GetString("VWP2S17Mk2_Software_Version");
            }
        }

        public static string VWP2S17_ModelID {
            get {
                return Manager.GetString("VWP2S17_ModelID");
            }
        }

        public static string VWP2S17_Name {
            get {
                return Manager.GetString("VWP2S17_Name");
            }
        }

        public static string VWP2S17_Software_Version {
            get {
                return Manager.GetString("VWP2S17_Software_Version");
            }
        }

        public static string VWP2S3_ModelID {
            get {
                return Manager.GetString("VWP2S3_ModelID");
            }
        }

        public static string VWP2S3_Name {
            get {
                return Manager.GetString("VWP2S3_Name");
            }
        }

        public static string VWP2S3_Software_Version {
            get {
                return Manager.GetString("VWP2S3_Software_Version");
            }
        }

        public static string VWP2_ConfigurationRoot {
            get {
                return Manager.GetString("VWP2_ConfigurationRoot");
            }
        }

        /// <summary>
        /// The VWP2 and VWP help sets each cover four topics, Encoder100, Home, Media4KInputModule
        /// and SystemAlertsErrors, without the ChooseOperatingMode topic of the MWP sets.
        /// </summary>
        public static string VWP2_VisitHelp_Encoder100 {
            get {
                return Manager.GetString("VWP2_VisitHelp_Encoder100");
            }
        }

        public static string VWP2_VisitHelp_Home {
            get {
                return Manager.GetString("VWP2_VisitHelp_Home");
            }
        }

        public static string VWP2_VisitHelp_Media4KInputModule {
            get {
                return Manager.GetString("VWP2_VisitHelp_Media4KInputModule");
            }
        }

        public static string VWP2_VisitHelp_SystemAlertsErrors {
            get {
                return Manager.GetString("VWP2_VisitHelp_SystemAlertsErrors");
            }
        }

        /// <summary>
        /// The keys from here on use the plain VWP prefix; a property named with VWP2 reads a
        /// different entry even for the same topic.
        /// </summary>
        public static string VWP_ConfigurationRoot {
            get {
                return Manager.GetString("VWP_ConfigurationRoot");
            }
        }

        public static string VWP_VisitHelp_Encoder100 {
            get {
                return Manager.GetString("VWP_VisitHelp_Encoder100");
            }
        }

        public static string VWP_VisitHelp_Home {
            get {
                return Manager.GetString("VWP_VisitHelp_Home");
            }
        }

        public static string VWP_VisitHelp_Media4KInputModule {
            get {
                return Manager.GetString("VWP_VisitHelp_Media4KInputModule");
            }
        }

        public static string VWP_VisitHelp_SystemAlertsErrors {
            get {
                return Manager.GetString("VWP_VisitHelp_SystemAlertsErrors");
            }
        }

        /// <summary>
        /// Each family has one file extension key; the text returned is used as stored, so any
        /// leading dot or letter case comes from the resource, not from this code.
        /// </summary>
        public static string Vendor_MWP_FileExtension {
            get {
                return Manager.GetString("Vendor_MWP_FileExtension");
            }
        }

        public static string Vendor_VWP2_FileExtension {
            get {
                return Manager.GetString("Vendor_VWP2_FileExtension");
            }
        }

        public static string Vendor_VWP_FileExtension {
            get {
                return Manager.GetString("Vendor_VWP_FileExtension");
            }
        }
    }
}
