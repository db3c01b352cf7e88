namespace ExploradorDocumentos.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc. The images are blank
    ///   16x16 placeholders.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ExploradorDocumentos.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap copiar_16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("copiar_16"); }
        }
        
        internal static System.Drawing.Bitmap pegar_16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pegar_16"); }
        }
        
        internal static System.Drawing.Bitmap excel_16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("excel_16"); }
        }
        
        internal static System.Drawing.Bitmap opuscad_ayuda_16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("opuscad_ayuda_16"); }
        }
    }
}
