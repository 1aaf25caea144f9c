/*
 * Exposes the application-scoped settings through one shared instance that is wrapped by
 * ApplicationSettingsBase.Synchronized. Each property reads its value by name through the
 * base-class indexer. When the configuration file supplies no value, the indexer falls back to the
 * text in the DefaultSettingValue attribute. The properties have getters only because
 * application-scoped settings cannot be written through this class at run time.
 */
namespace WELTEREN.WPServer.Standard.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        /// <summary>
        /// The instance is created once, when the class is first used, and the Synchronized wrapper
        /// makes it safe to read from several threads.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Every caller receives the same instance, so values loaded from configuration are shared
        /// across the process.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
        
        /// <summary>
        /// The SpecialSetting attribute marks this value as a database connection string rather
        /// than ordinary text.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Data Source=dbserver.example;Initial Catalog=prism;Integrated Security=True")]
        public string prismConnectionString {
            get {
                // The indexer key must match the setting name exactly; an unknown key throws at
                // run time instead of returning null.
                return ((string)(this["prismConnectionString"]));
            }
        }
        
        /// <summary>
        /// This default signs in with a SQL user id rather than Integrated Security, and it targets
        /// the security catalog.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Data Source=localhost;Initial Catalog=prism_security;User ID=wpadmin")]
        public string prism_securityConnectionString {
            get {
                return ((string)(this["prism_securityConnectionString"]));
            }
        }
        
        /// <summary>
        /// This and the next two numbered variants differ from the first only in the server named
        /// in their defaults.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Data Source=localhost;Initial Catalog=prism;Integrated Security=True")]
        public string prismConnectionString1 {
            get {
                return ((string)(this["prismConnectionString1"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Data Source=(local);Initial Catalog=prism;Integrated Security=True")]
        public string prismConnectionString2 {
            get {
                return ((string)(this["prismConnectionString2"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Data Source=(local);Initial Catalog=prism;Integrated Security=True")]
        public string prismConnectionString3 {
            get {
                return ((string)(this["prismConnectionString3"]));
            }
        }
    }
}
