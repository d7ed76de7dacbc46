using CalviNor.Utils;

namespace CalviNor.Shared.Business.Views
{
    /// <summary>
    /// Classe Base para todos os relatrios que precisam de incio e de fim de calculo e tambm logo da aplicao/cliente
    /// </summary>
    public class BaseReport
    {
        /// <summary>
        /// incio de calculo do relatorio
        /// </summary>
        public System.DateTime StartInstant { get; set; }
        /// <summary>
        /// fim de calculo do relatorio
        /// </summary>
        public System.DateTime FinalInstant { get; set; }
        /// <summary>
        /// Logo da aplicao
        /// </summary>
        public byte[] ApplicationLogo { get; set; }

		/// <summary>
		/// Logo da entidade (cliente) que est a usar a aplicao
		/// </summary>
		public byte[] ClientLogo { get; set; }

		/// <summary>
		/// Loo da aplicao esttico - deve atualizar quando a aplicao inicia com os dados da aplicao
		/// </summary>
		public static byte[] ApplicationLogoStatic;

		/// <summary>
		/// Logo da entidade que est a usar a aplicao esttico - deve atualizar quando a aplicao inicia com os dados da entidade
		/// </summary>
		public static byte[] ClientLogoStatic;


		/// <summary>
		/// Start dates on or before 1900-01-01, including the DateTime default, are treated as
		/// unset and print "Not defined".
		/// </summary>
		public string StartInstantFormatted { get {
            if (StartInstant > new System.DateTime(1900, 1, 1))
            {
                return DateTimeManager.FormattedDate(StartInstant, DateTimeManager.DateTimeFormats.DefaultDate);
            }

            return "Not defined";
        } }
        public string FinalInstantFormatted
        {
            get {
                // End dates on or after 2100-01-01, including DateTime.MaxValue, are treated as an
                // open end and print "Not defined".
                if (FinalInstant < new System.DateTime(2100, 1, 1))
                {
                    return DateTimeManager.FormattedDate(FinalInstant, DateTimeManager.DateTimeFormats.DefaultDate);
                }

                return "Not defined";
            }
        }

        public BaseReport()
        {
        }
        /// <summary>
        /// Calcula uma view com os dados e o tempo de inicio e de fim associados e o logo da aplicao
        /// </summary>
        /// <param name="startInstant">incio de calculo do relatrio</param>
        /// <param name="endInstant">fim de calculo do relatrio</param>
        public virtual void CalculateModel(System.DateTime startInstant, System.DateTime endInstant)
        {
            // Derived reports must call this base first so that dates and logos are set before
            // their own loading.
            StartInstant = startInstant;
            FinalInstant = endInstant;
            // Copies the static logo references at calculation time, so the statics must be loaded
            // before any report is calculated.
            ApplicationLogo = ApplicationLogoStatic;
			ClientLogo = ClientLogoStatic;
		}
    }
}
