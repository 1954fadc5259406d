/*
 * Wraps Properties.Settings for the forms and diagrams. The getters read the user's stored values,
 * while the folder, file and timestamp setters write the new value and save at once through Save.
 * The diagram colours and the about-form flag have only getters here, so they cannot be changed
 * through this class. Each setter saves every setting, not just the one it changed.
 */
using System.Configuration;
using System.Drawing;

using iValidator.Properties;

namespace iValidator.Core
{
    /// <summary>
    /// The settings the forms and diagrams use, persisted for the user through Properties.Settings.
    /// </summary>
    public static class clsAppSettings
    {
        /// <summary>
        /// This flag is only read here and has no setter.
        /// </summary>
        public static bool Application_ShowAboutFormAtStartup
        {
            get
            {
                return Settings.Default.Application_ShowAboutFormAtStartup;
            }
        }

        public static string Application_ExecutableTimestamp
        {
            get
            {
                return Settings.Default.Application_ExecutableTimestamp;
            }
            set
            {
                // The value is written to disk at once, so it survives even if the application
                // does not exit normally.
                Settings.Default.Application_ExecutableTimestamp = value;
                Save();
            }
        }

        public static string Application_OpenFileFolder
        {
            get
            {
                return Settings.Default.Application_OpenFileFolder;
            }
            set
            {
                Settings.Default.Application_OpenFileFolder = value;
                Save();
            }
        }

        public static string Application_LastSaveFileFolder
        {
            get
            {
                return Settings.Default.Application_LastSaveFileFolder;
            }
            set
            {
                Settings.Default.Application_LastSaveFileFolder = value;
                Save();
            }
        }

        public static string Application_DiagramFolder
        {
            get
            {
                return Settings.Default.Application_DiagramFolder;
            }
            set
            {
                Settings.Default.Application_DiagramFolder = value;
                Save();
            }
        }

        public static string Application_RepositoryClientFile
        {
            get
            {
                return Settings.Default.Application_RepositoryClientFile;
            }
            set
            {
                Settings.Default.Application_RepositoryClientFile = value;
                Save();
            }
        }

        /// <summary>
        /// The diagram colours below are read only here; their values come straight from the stored
        /// settings.
        /// </summary>
        public static Color Application_DiagramSourceColor
        {
            get
            {
                return Settings.Default.Application_DiagramSourceColor;
            }
        }

        public static Color Application_DiagramTargetColor
        {
            get
            {
                return Settings.Default.Application_DiagramTargetColor;
            }
        }

        public static Color Application_DiagramMappletColor
        {
            get
            {
                return Settings.Default.Application_DiagramMappletColor;
            }
        }

        public static Color Application_DiagramTransformationColor
        {
            get
            {
                return Settings.Default.Application_DiagramTransformationColor;
            }
        }

        public static Color Application_DiagramSessionColor
        {
            get
            {
                return Settings.Default.Application_DiagramSessionColor;
            }
        }

        public static Color Application_DiagramTaskColor
        {
            get
            {
                return Settings.Default.Application_DiagramTaskColor;
            }
        }

        public static Color Application_DiagramDisconnectedLookupColor
        {
            get
            {
                return Settings.Default.Application_DiagramDisconnectedLookupColor;
            }
        }

        public static Color Application_DiagramDisconnectedStoredProcedureColor
        {
            get
            {
                return Settings.Default.Application_DiagramDisconnectedStoredProcedureColor;
            }
        }

        public static Color Application_DiagramUserDefinedFunctionColor
        {
            get
            {
                return Settings.Default.Application_DiagramUserDefinedFunctionColor;
            }
        }

        public static Color Application_DiagramMappingVariableColor
        {
            get
            {
                return Settings.Default.Application_DiagramMappingVariableColor;
            }
        }

        /// <summary>
        /// Mono writes a setting that was never set as empty, so each is set to its own value
        /// before saving.
        /// </summary>
        private static void Save()
        {
            // Assigning each property its own value through the indexer marks it as set, so Save
            // writes its current value even when that is still the default.
            foreach (SettingsProperty property in Settings.Default.Properties)
            {
                Settings.Default[property.Name] = Settings.Default[property.Name];
            }
            // This writes all properties at once, including the ones just reassigned above.
            Settings.Default.Save();
        }
    }
}
