namespace CalviNor.Shared.Domain.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal Resources() {}
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CalviNor.Shared.Domain.Properties.Resources", typeof(Resources).Assembly);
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
        public static global::System.Drawing.Bitmap GridData {
            get {
                object obj = ResourceManager.GetObject("GridData", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static string MonitoringStationTypesOther {
            get {
                return ResourceManager.GetString("MonitoringStationTypesOther", resourceCulture);
            }
        }
        public static string ObjectValidator_WorkspaceNameGenerator_New_Workspace {
            get {
                return ResourceManager.GetString("ObjectValidator_WorkspaceNameGenerator_New_Workspace", resourceCulture);
            }
        }
        public static string StrMonitoringStationTypesAirQuality {
            get {
                return ResourceManager.GetString("StrMonitoringStationTypesAirQuality", resourceCulture);
            }
        }
        public static string StrMonitoringStationTypesHydrological {
            get {
                return ResourceManager.GetString("StrMonitoringStationTypesHydrological", resourceCulture);
            }
        }
        public static string StrMonitoringStationTypesMeteorological {
            get {
                return ResourceManager.GetString("StrMonitoringStationTypesMeteorological", resourceCulture);
            }
        }
        public static string StrMonitoringStationTypesTide {
            get {
                return ResourceManager.GetString("StrMonitoringStationTypesTide", resourceCulture);
            }
        }
        public static string StrMonitoringStationTypesWaterQuality {
            get {
                return ResourceManager.GetString("StrMonitoringStationTypesWaterQuality", resourceCulture);
            }
        }
        public static string StrMonitoringStationTypesWaves {
            get {
                return ResourceManager.GetString("StrMonitoringStationTypesWaves", resourceCulture);
            }
        }
        public static string StrTimeSeriesTypeBottom {
            get {
                return ResourceManager.GetString("StrTimeSeriesTypeBottom", resourceCulture);
            }
        }
        public static string StrTimeSeriesTypeBottomPT {
            get {
                return ResourceManager.GetString("StrTimeSeriesTypeBottomPT", resourceCulture);
            }
        }
        public static string StrTimeSeriesTypeComposed {
            get {
                return ResourceManager.GetString("StrTimeSeriesTypeComposed", resourceCulture);
            }
        }
        public static string StrTimeSeriesTypeComposedPT {
            get {
                return ResourceManager.GetString("StrTimeSeriesTypeComposedPT", resourceCulture);
            }
        }
        public static string StrTimeSeriesTypeMiddle {
            get {
                return ResourceManager.GetString("StrTimeSeriesTypeMiddle", resourceCulture);
            }
        }
        public static string StrTimeSeriesTypeMiddlePT {
            get {
                return ResourceManager.GetString("StrTimeSeriesTypeMiddlePT", resourceCulture);
            }
        }
        public static string StrTimeSeriesTypeNotDefine {
            get {
                return ResourceManager.GetString("StrTimeSeriesTypeNotDefine", resourceCulture);
            }
        }
        public static string StrTimeSeriesTypeNotDefinePT {
            get {
                return ResourceManager.GetString("StrTimeSeriesTypeNotDefinePT", resourceCulture);
            }
        }
        public static string StrTimeSeriesTypeSurface {
            get {
                return ResourceManager.GetString("StrTimeSeriesTypeSurface", resourceCulture);
            }
        }
        public static string StrTimeSeriesTypeSurfacePT {
            get {
                return ResourceManager.GetString("StrTimeSeriesTypeSurfacePT", resourceCulture);
            }
        }
        public static string StrTimeSeriesTypeUnknown {
            get {
                return ResourceManager.GetString("StrTimeSeriesTypeUnknown", resourceCulture);
            }
        }
        public static string StrTimeSeriesTypeUnknownPT {
            get {
                return ResourceManager.GetString("StrTimeSeriesTypeUnknownPT", resourceCulture);
            }
        }
    }
}
