/*
 * Exposes the program's user settings as typed properties. Each getter reads the value stored
 * under a key equal to the property name and casts it to the property's type, and each setter
 * stores the new value under that same key. DefaultSettingValue gives, as a string converted to
 * the property's type, the value that applies until one is stored; the colors are written as known
 * color names. Keep each key equal to its property name when renaming.
 */
namespace iValidator.Properties {
    
    
    // User settings that clsAppSettings reads and writes.
    internal sealed partial class Settings {
        
        /// <summary>
        /// UserScopedSetting makes the value per Windows user and changeable at run time; every
        /// property in this class carries it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Application_ShowAboutFormAtStartup {
            get {
                // The default "False" is converted to a bool, so this yields false until a value
                // is stored. The cast is an unboxing, and the typed setter ensures only a bool is
                // stored under this key.
                return ((bool)(this["Application_ShowAboutFormAtStartup"]));
            }
            set {
                this["Application_ShowAboutFormAtStartup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Application_ExecutableTimestamp {
            get {
                // With the empty default, this returns an empty string rather than null until
                // another value is stored.
                return ((string)(this["Application_ExecutableTimestamp"]));
            }
            set {
                this["Application_ExecutableTimestamp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Application_OpenFileFolder {
            get {
                return ((string)(this["Application_OpenFileFolder"]));
            }
            set {
                this["Application_OpenFileFolder"] = value;
            }
        }
        
        /// <summary>
        /// This key is separate from Application_OpenFileFolder, so the folders for opening and
        /// saving are kept apart; it also starts empty.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Application_LastSaveFileFolder {
            get {
                return ((string)(this["Application_LastSaveFileFolder"]));
            }
            set {
                this["Application_LastSaveFileFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Application_DiagramFolder {
            get {
                return ((string)(this["Application_DiagramFolder"]));
            }
            set {
                this["Application_DiagramFolder"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to a bare file name. The repository dialog, reading it through clsAppSettings,
        /// combines it with the program's startup folder, so "pmrep.exe" is looked for beside the
        /// program. An absolute path stored here is used as it stands, because Path.Combine keeps a
        /// rooted second part.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("pmrep.exe")]
        public string Application_RepositoryClientFile {
            get {
                // If null was stored, the string cast returns null rather than throwing.
                return ((string)(this["Application_RepositoryClientFile"]));
            }
            set {
                this["Application_RepositoryClientFile"] = value;
            }
        }
        
        /// <summary>
        /// Known color names convert to Color values, so "PaleGreen" yields Color.PaleGreen. The
        /// ten diagram colors from here to the end each default to a different name.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PaleGreen")]
        public global::System.Drawing.Color Application_DiagramSourceColor {
            get {
                return ((global::System.Drawing.Color)(this["Application_DiagramSourceColor"]));
            }
            set {
                this["Application_DiagramSourceColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LightPink")]
        public global::System.Drawing.Color Application_DiagramTargetColor {
            get {
                return ((global::System.Drawing.Color)(this["Application_DiagramTargetColor"]));
            }
            set {
                this["Application_DiagramTargetColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Khaki")]
        public global::System.Drawing.Color Application_DiagramMappletColor {
            get {
                return ((global::System.Drawing.Color)(this["Application_DiagramMappletColor"]));
            }
            set {
                this["Application_DiagramMappletColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LightSteelBlue")]
        public global::System.Drawing.Color Application_DiagramTransformationColor {
            get {
                return ((global::System.Drawing.Color)(this["Application_DiagramTransformationColor"]));
            }
            set {
                this["Application_DiagramTransformationColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LightSkyBlue")]
        public global::System.Drawing.Color Application_DiagramSessionColor {
            get {
                return ((global::System.Drawing.Color)(this["Application_DiagramSessionColor"]));
            }
            set {
                this["Application_DiagramSessionColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Gainsboro")]
        public global::System.Drawing.Color Application_DiagramTaskColor {
            get {
                return ((global::System.Drawing.Color)(this["Application_DiagramTaskColor"]));
            }
            set {
                this["Application_DiagramTaskColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Plum")]
        public global::System.Drawing.Color Application_DiagramDisconnectedLookupColor {
            get {
                return ((global::System.Drawing.Color)(this["Application_DiagramDisconnectedLookupColor"]));
            }
            set {
                this["Application_DiagramDisconnectedLookupColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Wheat")]
        public global::System.Drawing.Color Application_DiagramDisconnectedStoredProcedureColor {
            get {
                return ((global::System.Drawing.Color)(this["Application_DiagramDisconnectedStoredProcedureColor"]));
            }
            set {
                this["Application_DiagramDisconnectedStoredProcedureColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Aquamarine")]
        public global::System.Drawing.Color Application_DiagramUserDefinedFunctionColor {
            get {
                return ((global::System.Drawing.Color)(this["Application_DiagramUserDefinedFunctionColor"]));
            }
            set {
                this["Application_DiagramUserDefinedFunctionColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LightYellow")]
        public global::System.Drawing.Color Application_DiagramMappingVariableColor {
            get {
                return ((global::System.Drawing.Color)(this["Application_DiagramMappingVariableColor"]));
            }
            set {
                this["Application_DiagramMappingVariableColor"] = value;
            }
        }
    }
}
