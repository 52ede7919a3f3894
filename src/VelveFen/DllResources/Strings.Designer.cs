namespace VelveFen.DllResources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("VelveFen.DllResources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string _0XXXX
        {
            get
            {
                return ResourceManager.GetString("_0XXXX", resourceCulture);
            }
        }

        public static string _1XXXX
        {
            get
            {
                return ResourceManager.GetString("_1XXXX", resourceCulture);
            }
        }

        public static string _3XXXX
        {
            get
            {
                return ResourceManager.GetString("_3XXXX", resourceCulture);
            }
        }

        public static string _4XXXX
        {
            get
            {
                return ResourceManager.GetString("_4XXXX", resourceCulture);
            }
        }

        public static string Disable
        {
            get
            {
                return ResourceManager.GetString("Disable", resourceCulture);
            }
        }

        public static string Enable
        {
            get
            {
                return ResourceManager.GetString("Enable", resourceCulture);
            }
        }

        public static string Ethernet
        {
            get
            {
                return ResourceManager.GetString("Ethernet", resourceCulture);
            }
        }

        public static string ExceptionExitTip
        {
            get
            {
                return ResourceManager.GetString("ExceptionExitTip", resourceCulture);
            }
        }

        public static string PatchDownloadAddress
        {
            get
            {
                return ResourceManager.GetString("PatchDownloadAddress", resourceCulture);
            }
        }

        public static string PatchReminder
        {
            get
            {
                return ResourceManager.GetString("PatchReminder", resourceCulture);
            }
        }

        public static string SerialPort
        {
            get
            {
                return ResourceManager.GetString("SerialPort", resourceCulture);
            }
        }
    }
}
