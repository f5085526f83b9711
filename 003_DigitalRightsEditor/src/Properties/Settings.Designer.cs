namespace DigitalRightsEditor.Properties {
    
    /// <summary>
    ///   Application settings; App.config holds the values, the attributes below the defaults.
    ///   DrmPassword is the shared key for encrypted .drm files (EncryptDrm); the reader app must
    ///   know the same value, so it is not kept in the repository.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LastSettings.drm")]
        public string LastSettingsDrm {
            get {
                return ((string)(this["LastSettingsDrm"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EncryptDrm {
            get {
                return ((bool)(this["EncryptDrm"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DrmPassword {
            get {
                return ((string)(this["DrmPassword"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(".aestoc")]
        public string TOCExtension {
            get {
                return ((string)(this["TOCExtension"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("6")]
        public int MinPinLength {
            get {
                return ((int)(this["MinPinLength"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool GenerateTOC {
            get {
                return ((bool)(this["GenerateTOC"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WhatNext.html")]
        public string WhatNextFilePath {
            get {
                return ((string)(this["WhatNextFilePath"]));
            }
        }
    }
}
