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

        internal static System.Drawing.Bitmap GetBitmapOne() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText095(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetBitmapTwo() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText096(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetBitmapThree() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText097(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetBitmapFour() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText098(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetBitmapFive() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText099(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetBitmapSix() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText100(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetBitmapSeven() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText101(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetBitmapEight() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText102(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetBitmapNine() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText103(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetBitmapTen() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText104(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap GetBitmapEleven() {
            object obj = ResourceManager.GetObject(StringTables.StringTable.CachedText105(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
}
