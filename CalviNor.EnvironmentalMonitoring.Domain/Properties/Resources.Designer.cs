namespace CalviNor.EnvironmentalMonitoring.Domain.Properties {
    /// <summary>
    ///   Uma classe de recurso fortemente tipado, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CalviNor.EnvironmentalMonitoring.Domain.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipada.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Moderate.
        /// </summary>
        internal static string StrRainModerate {
            get {
                return ResourceManager.GetString("StrRainModerate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string StrRainNone {
            get {
                return ResourceManager.GetString("StrRainNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Define.
        /// </summary>
        internal static string StrRainNotDefine {
            get {
                return ResourceManager.GetString("StrRainNotDefine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Possible Recent Rain.
        /// </summary>
        internal static string StrRainPossibleRecentRain {
            get {
                return ResourceManager.GetString("StrRainPossibleRecentRain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Strong.
        /// </summary>
        internal static string StrRainStrong {
            get {
                return ResourceManager.GetString("StrRainStrong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Weak.
        /// </summary>
        internal static string StrRainWeak {
            get {
                return ResourceManager.GetString("StrRainWeak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cloudy.
        /// </summary>
        internal static string StrSkyCloudy {
            get {
                return ResourceManager.GetString("StrSkyCloudy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Define.
        /// </summary>
        internal static string StrSkyNotDefine {
            get {
                return ResourceManager.GetString("StrSkyNotDefine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overcast.
        /// </summary>
        internal static string StrSkyOvercast {
            get {
                return ResourceManager.GetString("StrSkyOvercast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Partly Cloudy.
        /// </summary>
        internal static string StrSkyPartlyCloudy {
            get {
                return ResourceManager.GetString("StrSkyPartlyCloudy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sunny.
        /// </summary>
        internal static string StrSkySunny {
            get {
                return ResourceManager.GetString("StrSkySunny", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Moderate.
        /// </summary>
        internal static string StrWaveModerate {
            get {
                return ResourceManager.GetString("StrWaveModerate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string StrWaveNone {
            get {
                return ResourceManager.GetString("StrWaveNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Define.
        /// </summary>
        internal static string StrWaveNotDefine {
            get {
                return ResourceManager.GetString("StrWaveNotDefine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Weak.
        /// </summary>
        internal static string StrWaveWeak {
            get {
                return ResourceManager.GetString("StrWaveWeak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E.
        /// </summary>
        internal static string StrWindDirectionE {
            get {
                return ResourceManager.GetString("StrWindDirectionE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to N.
        /// </summary>
        internal static string StrWindDirectionN {
            get {
                return ResourceManager.GetString("StrWindDirectionN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NE.
        /// </summary>
        internal static string StrWindDirectionNE {
            get {
                return ResourceManager.GetString("StrWindDirectionNE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Define.
        /// </summary>
        internal static string StrWindDirectionNotDefine {
            get {
                return ResourceManager.GetString("StrWindDirectionNotDefine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NW.
        /// </summary>
        internal static string StrWindDirectionNW {
            get {
                return ResourceManager.GetString("StrWindDirectionNW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to S.
        /// </summary>
        internal static string StrWindDirectionS {
            get {
                return ResourceManager.GetString("StrWindDirectionS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SE.
        /// </summary>
        internal static string StrWindDirectionSE {
            get {
                return ResourceManager.GetString("StrWindDirectionSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SW.
        /// </summary>
        internal static string StrWindDirectionSW {
            get {
                return ResourceManager.GetString("StrWindDirectionSW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to W.
        /// </summary>
        internal static string StrWindDirectionW {
            get {
                return ResourceManager.GetString("StrWindDirectionW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Moderate.
        /// </summary>
        internal static string StrWindModerate {
            get {
                return ResourceManager.GetString("StrWindModerate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string StrWindNone {
            get {
                return ResourceManager.GetString("StrWindNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Define.
        /// </summary>
        internal static string StrWindNotDefine {
            get {
                return ResourceManager.GetString("StrWindNotDefine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Strong.
        /// </summary>
        internal static string StrWindStrong {
            get {
                return ResourceManager.GetString("StrWindStrong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Weak.
        /// </summary>
        internal static string StrWindWeak {
            get {
                return ResourceManager.GetString("StrWindWeak", resourceCulture);
            }
        }
    }
}
