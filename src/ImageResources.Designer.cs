namespace App {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ImageResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ImageResources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringTables.StringTable.CachedText094(), typeof(ImageResources).Assembly);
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
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap GetCheckBitmap() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText095(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetCloseBitmap() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText096(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetUnknownBitmap() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText097(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetCrossBitmap() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText098(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetInfoBitmap() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText099(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetLogBitmap() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText100(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetOpenBitmap() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText101(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetFlashBitmap() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText102(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetRetrieveBitmap() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText103(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetSaveBitmap() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText104(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetMismatchBitmap() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText105(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
}
