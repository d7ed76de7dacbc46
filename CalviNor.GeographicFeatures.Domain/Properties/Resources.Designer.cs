namespace CalviNor.GeographicFeatures.Domain.Properties {
    /// <summary>
    ///   Uma classe de recurso de tipo de associação, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen
    // novamente, ou reconstrua o projeto VS.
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
        ///   Retorna a instância de ResourceManager armazenada em cache utilizada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CalviNor.GeographicFeatures.Domain.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso de associação, fortemente tipada.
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
        ///   Procura uma cadeia de caracteres localizada semelhante a Edifícios.
        ///
        /// </summary>
        internal static string StrGeoTypeBuildings {
            get {
                return ResourceManager.GetString("StrGeoTypeBuildings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Limites de concelho.
        ///
        /// </summary>
        internal static string StrGeoTypeCountyLimits {
            get {
                return ResourceManager.GetString("StrGeoTypeCountyLimits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Desconhecido.
        /// </summary>
        internal static string StrGeoTypeDefault {
            get {
                return ResourceManager.GetString("StrGeoTypeDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Limites de distrito.
        ///
        /// </summary>
        internal static string StrGeoTypeDistrictLimits {
            get {
                return ResourceManager.GetString("StrGeoTypeDistrictLimits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Ensino.
        /// </summary>
        internal static string StrGeoTypeEducation {
            get {
                return ResourceManager.GetString("StrGeoTypeEducation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Exploração Agrícola.
        ///
        /// </summary>
        internal static string StrGeoTypeFarm {
            get {
                return ResourceManager.GetString("StrGeoTypeFarm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Corpo de Bombeiros.
        ///
        /// </summary>
        internal static string StrGeoTypeFireDepartment {
            get {
                return ResourceManager.GetString("StrGeoTypeFireDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Medicina e Assistência.
        ///
        /// </summary>
        internal static string StrGeoTypeMedicalCenter {
            get {
                return ResourceManager.GetString("StrGeoTypeMedicalCenter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Reservas Naturais e Parques.
        ///
        /// </summary>
        internal static string StrGeoTypeNaturalReserves {
            get {
                return ResourceManager.GetString("StrGeoTypeNaturalReserves", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Outros.
        /// </summary>
        internal static string StrGeoTypeOther {
            get {
                return ResourceManager.GetString("StrGeoTypeOther", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Limites de freguesia.
        ///
        /// </summary>
        internal static string StrGeoTypeParishLimits {
            get {
                return ResourceManager.GetString("StrGeoTypeParishLimits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Pontos de Aglomeração de Pessoas.
        ///
        /// </summary>
        internal static string StrGeoTypePeopleAglomeration {
            get {
                return ResourceManager.GetString("StrGeoTypePeopleAglomeration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Posto Policial.
        /// </summary>
        internal static string StrGeoTypePoliceDepartment {
            get {
                return ResourceManager.GetString("StrGeoTypePoliceDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Estradas e Caminhos.
        ///
        /// </summary>
        internal static string StrGeoTypeRoads {
            get {
                return ResourceManager.GetString("StrGeoTypeRoads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Pecuária.
        /// </summary>
        internal static string StrGeoTypeSmallPopulation {
            get {
                return ResourceManager.GetString("StrGeoTypeSmallPopulation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Transportes.
        /// </summary>
        internal static string StrGeoTypeTransportation {
            get {
                return ResourceManager.GetString("StrGeoTypeTransportation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Massas de Água.
        ///
        /// </summary>
        internal static string StrGeoTypeWaterPoints {
            get {
                return ResourceManager.GetString("StrGeoTypeWaterPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Rede de Abastecimento de Águas.
        ///
        /// </summary>
        internal static string StrGeoTypeWaterSupplyNetwork {
            get {
                return ResourceManager.GetString("StrGeoTypeWaterSupplyNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Zonas de Rega.
        /// </summary>
        internal static string StrIrrigationZones {
            get {
                return ResourceManager.GetString("StrIrrigationZones", resourceCulture);
            }
        }
    }
}
