namespace CalviNor.RiskManagement.UI.Properties {
    /// <summary>
    ///   Uma classe de recurso de tipo de alta segurança, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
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
        ///   Retorna a instância de ResourceManager armazenada em cache utilizada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CalviNor.RiskManagement.UI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso de tipo de alta segurança.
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
        ///   Consulta um recurso localizado do tipo System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Add {
            get {
                object obj = ResourceManager.GetObject("Add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

		/// <summary>
		///   Consulta um recurso localizado do tipo System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap Delete {
			get {
				object obj = ResourceManager.GetObject("Delete", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Do you want to remove &apos;{0}&apos; from area at risk?&quot;.
        /// </summary>
        internal static string DlgAreaAtRisk_btnRemove_Click_Do_you_want_to_remove__0__from_area_at_risk_ {
            get {
                return ResourceManager.GetString("DlgAreaAtRisk_btnRemove_Click_Do_you_want_to_remove__0__from_area_at_risk_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Remove Area at Risk&quot;.
        /// </summary>
        internal static string DlgAreaAtRisk_btnRemove_Click_Eliminar_painel {
            get {
                return ResourceManager.GetString("DlgAreaAtRisk_btnRemove_Click_Eliminar_painel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Area At Risk - {0}&quot;.
        /// </summary>
        internal static string DlgAreaAtRisk_DlgAreaAtRisk_Area_At_Risk___0__ {
            get {
                return ResourceManager.GetString("DlgAreaAtRisk_DlgAreaAtRisk_Area_At_Risk___0__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Area At Risk Empty:\r\n{0} must be choosen.&quot;.
        /// </summary>
        internal static string DlgAreaAtRiskAddOrEdit_btnOK_Click_Area_at_Risk_Empty {
            get {
                return ResourceManager.GetString("DlgAreaAtRiskAddOrEdit_btnOK_Click_Area_at_Risk_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Area At Risk - {0}&quot;.
        /// </summary>
        internal static string DlgAreaAtRiskAddOrEdit_DlgAreaAtRiskAddOrEdit_Area_At_Risk___0__ {
            get {
                return ResourceManager.GetString("DlgAreaAtRiskAddOrEdit_DlgAreaAtRiskAddOrEdit_Area_At_Risk___0__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;FTP Connection&quot;.
        /// </summary>
        internal static string DlgConfigFTP_kryptonButton2_Click_1 {
            get {
                return ResourceManager.GetString("DlgConfigFTP_kryptonButton2_Click_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;File sucessfully transfered.&quot;.
        /// </summary>
        internal static string DlgConfigFTP_kryptonButton2_Click_2 {
            get {
                return ResourceManager.GetString("DlgConfigFTP_kryptonButton2_Click_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Ligação FTP&quot;.
        /// </summary>
        internal static string DlgConfigFTP_kryptonButton2_Click_Ligação_FTP {
            get {
                return ResourceManager.GetString("DlgConfigFTP_kryptonButton2_Click_Ligação_FTP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Tarefa concluída com êxito.&quot;.
        /// </summary>
        internal static string DlgConfigFTP_kryptonButton2_Click_Tarefa_concluída_com_êxito {
            get {
                return ResourceManager.GetString("DlgConfigFTP_kryptonButton2_Click_Tarefa_concluída_com_êxito", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Tarefa interrompida.&quot;.
        /// </summary>
        internal static string DlgConfigFTP_kryptonButton2_Click_Tarefa_interrompida {
            get {
                return ResourceManager.GetString("DlgConfigFTP_kryptonButton2_Click_Tarefa_interrompida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Transferência concluída ! &quot;.
        /// </summary>
        internal static string DlgConfigFTP_kryptonButton2_Click_Transferência_concluída_ {
            get {
                return ResourceManager.GetString("DlgConfigFTP_kryptonButton2_Click_Transferência_concluída_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Tarefa interrompida.&quot;.
        /// </summary>
        internal static string DlgConfigMap_kryptonLoadShapeButton_Click_2 {
            get {
                return ResourceManager.GetString("DlgConfigMap_kryptonLoadShapeButton_Click_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Mapas de Distritos/Concelhos&quot;.
        /// </summary>
        internal static string DlgConfigMap_kryptonLoadShapeButton_Click_3 {
            get {
                return ResourceManager.GetString("DlgConfigMap_kryptonLoadShapeButton_Click_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Deseja inserir os mapas dos distritos e concelhos?&quot;.
        /// </summary>
        internal static string DlgConfigMap_kryptonLoadShapeButton_Click_Deseja_inserir_os_mapas_dos_distritos_e_concelhos_ {
            get {
                return ResourceManager.GetString("DlgConfigMap_kryptonLoadShapeButton_Click_Deseja_inserir_os_mapas_dos_distritos_e_concelhos_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Inserção de mapas&quot;.
        /// </summary>
        internal static string DlgConfigMap_kryptonLoadShapeButton_Click_Inserção_de_mapas {
            get {
                return ResourceManager.GetString("DlgConfigMap_kryptonLoadShapeButton_Click_Inserção_de_mapas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Os mapas foram introduzidos com sucesso.&quot;.
        /// </summary>
        internal static string DlgConfigMap_kryptonLoadShapeButton_Click_Os_mapas_foram_introduzidos_com_sucesso_ {
            get {
                return ResourceManager.GetString("DlgConfigMap_kryptonLoadShapeButton_Click_Os_mapas_foram_introduzidos_com_sucesso_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Tarefa concluída com êxito.&quot;.
        /// </summary>
        internal static string DlgConfigMap_kryptonLoadShapeButton_Click_Tarefa_concluída_com_êxito {
            get {
                return ResourceManager.GetString("DlgConfigMap_kryptonLoadShapeButton_Click_Tarefa_concluída_com_êxito", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Tarefa interrompida.&quot;.
        /// </summary>
        internal static string DlgConfigMap_kryptonLoadShapeButton_Click_Tarefa_interrompida {
            get {
                return ResourceManager.GetString("DlgConfigMap_kryptonLoadShapeButton_Click_Tarefa_interrompida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Port Connection&quot;.
        /// </summary>
        internal static string DlgConfigModem_kryptonButton1_Click_1 {
            get {
                return ResourceManager.GetString("DlgConfigModem_kryptonButton1_Click_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Test message transmitted sucessfully.&quot;.
        /// </summary>
        internal static string DlgConfigModem_kryptonButton1_Click_2 {
            get {
                return ResourceManager.GetString("DlgConfigModem_kryptonButton1_Click_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Erro a despachar mensagem&quot;.
        /// </summary>
        internal static string DlgConfigModem_kryptonButton1_Click_4 {
            get {
                return ResourceManager.GetString("DlgConfigModem_kryptonButton1_Click_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Envio de um SMS de teste&quot;.
        /// </summary>
        internal static string DlgConfigModem_kryptonButton1_Click_Envio_de_um_SMS_de_teste {
            get {
                return ResourceManager.GetString("DlgConfigModem_kryptonButton1_Click_Envio_de_um_SMS_de_teste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Mensagem de teste transmitida com sucesso.&quot;.
        /// </summary>
        internal static string DlgConfigModem_kryptonButton1_Click_Mensagem_de_teste_transmitida_com_sucesso_ {
            get {
                return ResourceManager.GetString("DlgConfigModem_kryptonButton1_Click_Mensagem_de_teste_transmitida_com_sucesso_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Tarefa concluída&quot;.
        /// </summary>
        internal static string DlgConfigModem_kryptonButton1_Click_Tarefa_concluída {
            get {
                return ResourceManager.GetString("DlgConfigModem_kryptonButton1_Click_Tarefa_concluída", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Tarefa interrompida.&quot;.
        /// </summary>
        internal static string DlgConfigModem_kryptonButton1_Click_Tarefa_interrompida {
            get {
                return ResourceManager.GetString("DlgConfigModem_kryptonButton1_Click_Tarefa_interrompida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Número de telefone é inválido.&quot;.
        /// </summary>
        internal static string DlgConfigModem_kryptonMaskedTextBox1_Validating_Número_de_telefone_inválido {
            get {
                return ResourceManager.GetString("DlgConfigModem_kryptonMaskedTextBox1_Validating_Número_de_telefone_inválido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Do you want to remove the maintenance operation of panel &apos;{0}&apos;?&quot;.
        /// </summary>
        internal static string DlgMaintenance_btnRemove_Click_Deseja_remover_esta_manutenção_sobre_o_painel_ {
            get {
                return ResourceManager.GetString("DlgMaintenance_btnRemove_Click_Deseja_remover_esta_manutenção_sobre_o_painel_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Remove maintenance operation&quot;.
        /// </summary>
        internal static string DlgMaintenance_btnRemove_Click_Eliminar_manutenção {
            get {
                return ResourceManager.GetString("DlgMaintenance_btnRemove_Click_Eliminar_manutenção", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Do you want to remove Panel &apos;{0}&apos;?&quot;.
        /// </summary>
        internal static string DlgOutdoor_btnRemove_Click_Deseja_remover_o_painel__0__ {
            get {
                return ResourceManager.GetString("DlgOutdoor_btnRemove_Click_Deseja_remover_o_painel__0__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Remove Panel&quot;.
        /// </summary>
        internal static string DlgOutdoor_btnRemove_Click_Eliminar_painel {
            get {
                return ResourceManager.GetString("DlgOutdoor_btnRemove_Click_Eliminar_painel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Invalid Character&quot;.
        /// </summary>
        internal static string DlgOutdoorAddOrEdit_kryptonMaskedTextBox1_MaskInputRejected_1 {
            get {
                return ResourceManager.GetString("DlgOutdoorAddOrEdit_kryptonMaskedTextBox1_MaskInputRejected_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Carácter inválido&quot;.
        /// </summary>
        internal static string DlgOutdoorAddOrEdit_kryptonMaskedTextBox1_MaskInputRejected_Carácter_inválido {
            get {
                return ResourceManager.GetString("DlgOutdoorAddOrEdit_kryptonMaskedTextBox1_MaskInputRejected_Carácter_inválido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot; Não Definido&quot;.
        /// </summary>
        internal static string DlgOutdoorAddOrEdit_LatLonTextBox_Validated_Não_Definido {
            get {
                return ResourceManager.GetString("DlgOutdoorAddOrEdit_LatLonTextBox_Validated_Não_Definido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Nome de painel repetido.&quot;.
        /// </summary>
        internal static string DlgOutdoorAddOrEdit_nameTextBox_Validating_Nome_de_painel_repetido_ {
            get {
                return ResourceManager.GetString("DlgOutdoorAddOrEdit_nameTextBox_Validating_Nome_de_painel_repetido_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Número de telefone é inválido.&quot;.
        /// </summary>
        internal static string DlgOutdoorAddOrEdit_textBox1_Validating_Número_de_telefone_inválido {
            get {
                return ResourceManager.GetString("DlgOutdoorAddOrEdit_textBox1_Validating_Número_de_telefone_inválido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Número de telefone já existente.&quot;.
        /// </summary>
        internal static string DlgOutdoorAddOrEdit_textBox1_Validating_Número_de_telefone_já_existente_ {
            get {
                return ResourceManager.GetString("DlgOutdoorAddOrEdit_textBox1_Validating_Número_de_telefone_já_existente_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Inoperacional&quot;.
        /// </summary>
        internal static string DlgOutdoorConfig_DlgOutdoorConfig_Load_Inoperacional {
            get {
                return ResourceManager.GetString("DlgOutdoorConfig_DlgOutdoorConfig_Load_Inoperacional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Sending SMS Configurations&quot;.
        /// </summary>
        internal static string DlgOutdoorConfig_kryptonButtonUpdateConfigurations_Click_1 {
            get {
                return ResourceManager.GetString("DlgOutdoorConfig_kryptonButtonUpdateConfigurations_Click_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Actualização dos números de alerta&quot;.
        /// </summary>
        internal static string DlgOutdoorConfig_kryptonButtonUpdateConfigurations_Click_Actualização_dos_números_de_alerta {
            get {
                return ResourceManager.GetString("DlgOutdoorConfig_kryptonButtonUpdateConfigurations_Click_Actualização_dos_números_de_alerta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Sending Risk Status&quot;.
        /// </summary>
        internal static string DlgOutdoorConfig_kryptonButtonUpdateRiskStatus_Click_1 {
            get {
                return ResourceManager.GetString("DlgOutdoorConfig_kryptonButtonUpdateRiskStatus_Click_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Actualização do risco de incêndio&quot;.
        /// </summary>
        internal static string DlgOutdoorConfig_kryptonButtonUpdateRiskStatus_Click_Actualização_do_risco_de_incêndio {
            get {
                return ResourceManager.GetString("DlgOutdoorConfig_kryptonButtonUpdateRiskStatus_Click_Actualização_do_risco_de_incêndio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Remove User&quot;.
        /// </summary>
        internal static string DlgPerson_btnRemove_Click_1 {
            get {
                return ResourceManager.GetString("DlgPerson_btnRemove_Click_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Do you want to remove &apos;{0}&apos;?&quot;.
        /// </summary>
        internal static string DlgPerson_btnRemove_Click_2 {
            get {
                return ResourceManager.GetString("DlgPerson_btnRemove_Click_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Eliminar utilizador&quot;.
        /// </summary>
        internal static string DlgPerson_btnRemove_Click_Eliminar_utilizador {
            get {
                return ResourceManager.GetString("DlgPerson_btnRemove_Click_Eliminar_utilizador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Remover utilizador&quot;.
        /// </summary>
        internal static string DlgPerson_btnRemove_Click_Remover_utilizador {
            get {
                return ResourceManager.GetString("DlgPerson_btnRemove_Click_Remover_utilizador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Endereço de e-mail já existente&quot;.
        /// </summary>
        internal static string DlgPersonAddOrEdit_emailKryptonTextBox_Validating_Endereço_de_e_mail_já_existente_ {
            get {
                return ResourceManager.GetString("DlgPersonAddOrEdit_emailKryptonTextBox_Validating_Endereço_de_e_mail_já_existente_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Número de telefone é inválido&quot;.
        /// </summary>
        internal static string DlgPersonAddOrEdit_kryptonMaskedTextBox1_Validating_Número_de_telefone_inválido {
            get {
                return ResourceManager.GetString("DlgPersonAddOrEdit_kryptonMaskedTextBox1_Validating_Número_de_telefone_inválido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Número de telefone já existente&quot;.
        /// </summary>
        internal static string DlgPersonAddOrEdit_kryptonMaskedTextBox1_Validating_Número_de_telefone_já_existente_ {
            get {
                return ResourceManager.GetString("DlgPersonAddOrEdit_kryptonMaskedTextBox1_Validating_Número_de_telefone_já_existente_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Remove Group&quot;.
        /// </summary>
        internal static string DlgPersonGroup_btnRemove_Click_1 {
            get {
                return ResourceManager.GetString("DlgPersonGroup_btnRemove_Click_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Do you want to remove &apos;{0}&apos;?&quot;.
        /// </summary>
        internal static string DlgPersonGroup_btnRemove_Click_2 {
            get {
                return ResourceManager.GetString("DlgPersonGroup_btnRemove_Click_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Eliminar grupo&quot;.
        /// </summary>
        internal static string DlgPersonGroup_btnRemove_Click_Eliminar_grupo {
            get {
                return ResourceManager.GetString("DlgPersonGroup_btnRemove_Click_Eliminar_grupo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Remover grupo&quot;.
        /// </summary>
        internal static string DlgPersonGroup_btnRemove_Click_Remover_grupo {
            get {
                return ResourceManager.GetString("DlgPersonGroup_btnRemove_Click_Remover_grupo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Nome de Grupo:&apos;&quot;.
        /// </summary>
        internal static string DlgPersonGroupAddOrEdit_btnOK_Click_Invalid_Group {
            get {
                return ResourceManager.GetString("DlgPersonGroupAddOrEdit_btnOK_Click_Invalid_Group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Tarefa não realizada&quot;.
        /// </summary>
        internal static string DlgRiskInfo_btnAdd_Click_2 {
            get {
                return ResourceManager.GetString("DlgRiskInfo_btnAdd_Click_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Tarefa ainda não realizada.&quot;.
        /// </summary>
        internal static string DlgRiskInfo_btnAdd_Click_Tarefa_não_realizada {
            get {
                return ResourceManager.GetString("DlgRiskInfo_btnAdd_Click_Tarefa_não_realizada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Deseja remover a regra de divulgação com o nome \&apos;{0}\&apos;?&quot;.
        /// </summary>
        internal static string DlgRiskInfo_btnRemove_Click_Deseja_remover_a_regra_de_divulgação_com_o_nome___0__ {
            get {
                return ResourceManager.GetString("DlgRiskInfo_btnRemove_Click_Deseja_remover_a_regra_de_divulgação_com_o_nome___0__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Remover regra de divulgação de Risco de Incêndio&quot;.
        /// </summary>
        internal static string DlgRiskInfo_btnRemove_Click_Eliminar_regra_de_divulgação_de_Risco_de_Incêndio {
            get {
                return ResourceManager.GetString("DlgRiskInfo_btnRemove_Click_Eliminar_regra_de_divulgação_de_Risco_de_Incêndio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Área inválida.&quot;.
        /// </summary>
        internal static string DlgRiskInfoAddOrEdit_areaAtRiskKryptonComboBox_Validating_Área_inválida_ {
            get {
                return ResourceManager.GetString("DlgRiskInfoAddOrEdit_areaAtRiskKryptonComboBox_Validating_Área_inválida_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;A área não pode ser nula.&quot;.
        /// </summary>
        internal static string DlgRiskInfoAddOrEdit_btnOK_Click_A_área_não_pode_ser_nula_ {
            get {
                return ResourceManager.GetString("DlgRiskInfoAddOrEdit_btnOK_Click_A_área_não_pode_ser_nula_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Nome de regra inválido.&quot;.
        /// </summary>
        internal static string DlgRiskInfoAddOrEdit_btnOK_Click_Nome_de_regra_inválido_ {
            get {
                return ResourceManager.GetString("DlgRiskInfoAddOrEdit_btnOK_Click_Nome_de_regra_inválido_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;O destinatário não pode ser nulo.&quot;.
        /// </summary>
        internal static string DlgRiskInfoAddOrEdit_btnOK_Click_O_destinatário_não_pode_ser_nulo_ {
            get {
                return ResourceManager.GetString("DlgRiskInfoAddOrEdit_btnOK_Click_O_destinatário_não_pode_ser_nulo_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;O nível de risco não pode ser nula.&quot;.
        /// </summary>
        internal static string DlgRiskInfoAddOrEdit_btnOK_Click_O_nível_de_risco_não_pode_ser_nula_ {
            get {
                return ResourceManager.GetString("DlgRiskInfoAddOrEdit_btnOK_Click_O_nível_de_risco_não_pode_ser_nula_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot; [Pessoas]&quot;.
        /// </summary>
        internal static string DlgRiskInfoAddOrEdit_JoinGroupsAndPersons____Pessoas_ {
            get {
                return ResourceManager.GetString("DlgRiskInfoAddOrEdit_JoinGroupsAndPersons____Pessoas_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Seleccionar&quot;.
        /// </summary>
        internal static string DlgRiskInfoAddOrEdit_JoinGroupsAndPersons_Seleccionar {
            get {
                return ResourceManager.GetString("DlgRiskInfoAddOrEdit_JoinGroupsAndPersons_Seleccionar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Nome de regra repetido.&quot;.
        /// </summary>
        internal static string DlgRiskInfoAddOrEdit_nameKryptonTextBox_Validating_Nome_de_regra_repetido_ {
            get {
                return ResourceManager.GetString("DlgRiskInfoAddOrEdit_nameKryptonTextBox_Validating_Nome_de_regra_repetido_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;[Grupos]&quot;.
        /// </summary>
        internal static string DlgRiskInfoAddOrEdit_riskInformationRecipientKryptonComboBox_Validating____Grupos_ {
            get {
                return ResourceManager.GetString("DlgRiskInfoAddOrEdit_riskInformationRecipientKryptonComboBox_Validating____Grupos_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Destinatário inválido.&quot;.
        /// </summary>
        internal static string DlgRiskInfoAddOrEdit_riskInformationRecipientKryptonComboBox_Validating_Destinatário_inválido_ {
            get {
                return ResourceManager.GetString("DlgRiskInfoAddOrEdit_riskInformationRecipientKryptonComboBox_Validating_Destinatário_inválido_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Nível de Risco inválido.&quot;.
        /// </summary>
        internal static string DlgRiskInfoAddOrEdit_riskLevelKryptonComboBox_Validating_Nível_de_Risco_inválido_ {
            get {
                return ResourceManager.GetString("DlgRiskInfoAddOrEdit_riskLevelKryptonComboBox_Validating_Nível_de_Risco_inválido_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;O nível de risco não pode ser nulo.&quot;.
        /// </summary>
        internal static string DlgRiskInfoAddOrEdit_riskLevelKryptonComboBox_Validating_O_nível_de_risco_não_pode_ser_nulo_ {
            get {
                return ResourceManager.GetString("DlgRiskInfoAddOrEdit_riskLevelKryptonComboBox_Validating_O_nível_de_risco_não_pode_ser_nulo_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;The Level Risk selected already exists&quot;.
        /// </summary>
        internal static string DlgRiskLevel_btnCancel_Click_The_level_risk_selected_already_exists {
            get {
                return ResourceManager.GetString("DlgRiskLevel_btnCancel_Click_The_level_risk_selected_already_exists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Do you want to remome the Risk Level &apos;{0}&apos;?&quot;.
        /// </summary>
        internal static string DlgRiskLevel_btnRemove_Click_Do_you_want_to_remome_the_Risk_Level___0__ {
            get {
                return ResourceManager.GetString("DlgRiskLevel_btnRemove_Click_Do_you_want_to_remome_the_Risk_Level___0__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Remove risk level&quot;.
        /// </summary>
        internal static string DlgRiskLevel_btnRemove_Click_Remove_risk_level {
            get {
                return ResourceManager.GetString("DlgRiskLevel_btnRemove_Click_Remove_risk_level", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;This risk level is in use by one or more Areas at risk and it is unable to remove it.&quot;.
        /// </summary>
        internal static string DlgRiskLevel_btnRemove_Click_This_risk_level_is_unable_to_remove_ {
            get {
                return ResourceManager.GetString("DlgRiskLevel_btnRemove_Click_This_risk_level_is_unable_to_remove_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;The Level Risk selected already exists&quot;.
        /// </summary>
        internal static string DlgRiskLevelAddOrEdit_btnOK_Click_The_level_risk_selected_already_exists {
            get {
                return ResourceManager.GetString("DlgRiskLevelAddOrEdit_btnOK_Click_The_level_risk_selected_already_exists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot; [Groups]&quot;.
        /// </summary>
        internal static string DlgSendCustomNotification_JoinGroupsAndPersons____Grupos_ {
            get {
                return ResourceManager.GetString("DlgSendCustomNotification_JoinGroupsAndPersons____Grupos_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot; [Persons]&quot;.
        /// </summary>
        internal static string DlgSendCustomNotification_JoinGroupsAndPersons____Pessoas_ {
            get {
                return ResourceManager.GetString("DlgSendCustomNotification_JoinGroupsAndPersons____Pessoas_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot; Select&quot;.
        /// </summary>
        internal static string DlgSendCustomNotification_JoinGroupsAndPersons_Seleccionar {
            get {
                return ResourceManager.GetString("DlgSendCustomNotification_JoinGroupsAndPersons_Seleccionar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Message&quot;.
        /// </summary>
        internal static string DlgSendCustomNotification_kryptonButtonSendNotification_Click_Message {
            get {
                return ResourceManager.GetString("DlgSendCustomNotification_kryptonButtonSendNotification_Click_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Message is empty.&quot;.
        /// </summary>
        internal static string DlgSendCustomNotification_kryptonButtonSendNotification_Click_Message_is_empty_ {
            get {
                return ResourceManager.GetString("DlgSendCustomNotification_kryptonButtonSendNotification_Click_Message_is_empty_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot; Messages Sent.&quot;.
        /// </summary>
        internal static string DlgSendCustomNotification_kryptonButtonSendNotification_Click_Messages_Sent_ {
            get {
                return ResourceManager.GetString("DlgSendCustomNotification_kryptonButtonSendNotification_Click_Messages_Sent_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;The destination must be selected.&quot;.
        /// </summary>
        internal static string DlgSendCustomNotification_kryptonButtonSendNotification_Click_The_destination_must_be_selected_ {
            get {
                return ResourceManager.GetString("DlgSendCustomNotification_kryptonButtonSendNotification_Click_The_destination_must_be_selected_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;The destination must select Email or SMS.&quot;.
        /// </summary>
        internal static string DlgSendCustomNotification_kryptonButtonSendNotification_Click_The_destination_must_select_Email_or_SMS_ {
            get {
                return ResourceManager.GetString("DlgSendCustomNotification_kryptonButtonSendNotification_Click_The_destination_must_select_Email_or_SMS_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;WARNING&quot;.
        /// </summary>
        internal static string DlgSendCustomNotification_kryptonButtonSendNotification_Click_WARNING {
            get {
                return ResourceManager.GetString("DlgSendCustomNotification_kryptonButtonSendNotification_Click_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Mensagem&quot;.
        /// </summary>
        internal static string DlgSendCustomNotification_SendEmailSMSToPerson_Mensagem {
            get {
                return ResourceManager.GetString("DlgSendCustomNotification_SendEmailSMSToPerson_Mensagem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta um recurso localizado do tipo System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Edit {
            get {
                object obj = ResourceManager.GetObject("Edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Consulta um recurso localizado do tipo System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Folder {
            get {
                object obj = ResourceManager.GetObject("Folder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Consulta um recurso localizado do tipo System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Left {
            get {
                object obj = ResourceManager.GetObject("Left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Consulta um recurso localizado do tipo System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PropertiesMulti {
            get {
                object obj = ResourceManager.GetObject("PropertiesMulti", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Consulta um recurso localizado do tipo System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Right {
            get {
                object obj = ResourceManager.GetObject("Right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot; Administration&quot;.
        /// </summary>
        internal static string RiskManagementModule_InitializeModule_Administration {
            get {
                return ResourceManager.GetString("RiskManagementModule_InitializeModule_Administration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Risk Management&quot;.
        /// </summary>
        internal static string RiskManagementModule_InitializeModule_Risk_Management {
            get {
                return ResourceManager.GetString("RiskManagementModule_InitializeModule_Risk_Management", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;RiskManagement.Module : Plugin for evaulating the Risks and emiting alerts&quot;.
        /// </summary>
        internal static string RiskManagementModule_PluginDescription_RiskManagement_Module_Plugin_for_evaulating_the_Risks_and_emiting_alerts {
            get {
                return ResourceManager.GetString("RiskManagementModule_PluginDescription_RiskManagement_Module_Plugin_for_evaulating_the_Ri" +
                        "sks_and_emiting_alerts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;There are no Areas At Risk. Define first Areas At Risk&quot;.
        /// </summary>
        internal static string RiskManagementModule_qRibbonItemFloodRiskLevel_ItemActivated_There_are_no_Areas_At_Risk__Define_First_Areas_At_Risk {
            get {
                return ResourceManager.GetString("RiskManagementModule_qRibbonItemFloodRiskLevel_ItemActivated_There_are_no_Areas_At_Risk__Def" +
                        "ine_First_Areas_At_Risk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Error&quot;.
        /// </summary>
        internal static string RiskManagementModule_qRibbonItemForceNotification_ItemActivated_Error {
            get {
                return ResourceManager.GetString("RiskManagementModule_qRibbonItemForceNotification_ItemActivated_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Error executing the Risk Notification Task:\n{0}&quot;.
        /// </summary>
        internal static string RiskManagementModule_qRibbonItemForceNotification_ItemActivated_Error_executing_the_Risk_Notification_Task_ {
            get {
                return ResourceManager.GetString("RiskManagementModule_qRibbonItemForceNotification_ItemActivated_Error_executing_the_Risk_Not" +
                        "ification_Task_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Notification Task Concluded OK!&quot;.
        /// </summary>
        internal static string RiskManagementModule_qRibbonItemForceNotification_ItemActivated_Notification_Task_Concluded_OK_ {
            get {
                return ResourceManager.GetString("RiskManagementModule_qRibbonItemForceNotification_ItemActivated_Notification_Task_Concluded_" +
                        "OK_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Success&quot;.
        /// </summary>
        internal static string RiskManagementModule_qRibbonItemForceNotification_ItemActivated_Success {
            get {
                return ResourceManager.GetString("RiskManagementModule_qRibbonItemForceNotification_ItemActivated_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a &quot;Error executing the Dialog:\n{0}&quot;.
        /// </summary>
        internal static string RiskManagementModule_qRibbonItemSendMessage_ItemActivated_Error_executing_the_Dialog_ {
            get {
                return ResourceManager.GetString("RiskManagementModule_qRibbonItemSendMessage_ItemActivated_Error_executing_the_Dialog_", resourceCulture);
            }
        }
    }
}
