/*
 * Seeds the environmental monitoring database with a fixed list of hydrometric monitoring
 * stations. It also links a fixed set of INAG parameter IDs to the program's own Parameter
 * records. Each public method opens its own session scope, and the two share no state apart from
 * the database. SetupINAGParameter first initializes ParameterManager, then calls
 * CheckOrCreateParameter once per ID. That helper creates a link only when none exists for the ID,
 * and it inserts the named Parameter first if that Parameter has no database row yet.
 */
using System.Linq;

using PT.FrameworkIntegration.DAL;

using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;

using CalviNor.EnvironmentalMonitoring.DAL;
using CalviNor.EnvironmentalMonitoring.Business;


namespace CalviNor.EnvironmentalMonitoring.Business
{
   /// <summary>
   /// Static holder with no fields; all state lives in the database reached through the session
   /// scopes that each method opens and disposes.
   /// </summary>
   public static  class ActionEnvironmentalDeploy
   {


       /// <summary>
       /// Faz a setup das tablas da framework
       /// </summary>
       public static void SetUpActionEnvironmental()
       {
            // One scope covers every station save, so they all go through a single session, which
            // is disposed when the block ends.
            using (ISessionScope scope = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                //Adicionar os monitoring station's

                scope.Save(new MonitoringStation("Álamos I", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(245616.32,152183.76)));
                // Each station is saved as a new object with no lookup first, so running this
                // method again issues the same saves again. Names are stored exactly as written,
                // including their spacing, hyphens and accents.
                scope.Save(new MonitoringStation("Álamos II", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(244522.09,153190.71)));
                scope.Save(new MonitoringStation("Álamos II/I-Jusante", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(246716.53,154054.24)));
                scope.Save(new MonitoringStation("Álamos III", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(270867.68,150623.95)));
                scope.Save(new MonitoringStation("ÁlamosIII-Jusante", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(247338.31,152011.68)));
                scope.Save(new MonitoringStation("Alcarrache", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(270674.54,150274.89)));
                scope.Save(new MonitoringStation("Alqueva-Captação", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(248937.44,152468.92)));
                scope.Save(new MonitoringStation("Alqueva - Jusante", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(256441.28,134014.09)));
                scope.Save(new MonitoringStation("Alqueva-Montante", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(258459.9,139221.63)));
                scope.Save(new MonitoringStation("Alqueva-Mourão", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(265091.12,158935.91)));
                scope.Save(new MonitoringStation("Alvito", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(219813.06,146270.72)));
                scope.Save(new MonitoringStation("Alvito-Jusante", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(218937.8,145153.17)));
                scope.Save(new MonitoringStation("Alvito-Montante", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(226872.62,148954.98)));
                scope.Save(new MonitoringStation("Alvito - Túnel", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(225209.79,149204.04)));
                scope.Save(new MonitoringStation("Amoreira", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(250459.48,125570.44)));
                scope.Save(new MonitoringStation("Amoreira-Jusante", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(248788.53,126405.92)));
                scope.Save(new MonitoringStation("Ardila", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(0,0)));
                scope.Save(new MonitoringStation("Brinches", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(248392.77,121612.9)));
                scope.Save(new MonitoringStation("Brinches-Jusante", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(246545.92,121656.88)));
                scope.Save(new MonitoringStation("Loureiro", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(234804.16,155884.53)));
                scope.Save(new MonitoringStation("Loureiro-Jusante", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(235919.55,156620.22)));
                scope.Save(new MonitoringStation("Loureiro-Tomada", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(234428.61,155204.44)));
                scope.Save(new MonitoringStation("Lucefécit", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(272674.75,176727.73)));
                scope.Save(new MonitoringStation("Pedrógão/Ardila-Captação", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(244186.78,127240.16)));
                scope.Save(new MonitoringStation("Pedrógão-Jusante", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(243727.56,126666.91)));
                scope.Save(new MonitoringStation("Pisão", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(213311.78,123845.28)));
                scope.Save(new MonitoringStation("Pisão-Jusante", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(212325.04,124518.06)));
                scope.Save(new MonitoringStation("Reservatório R4", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(235240.87,169221.83)));
                scope.Save(new MonitoringStation("Reservatório R4-Jusante", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(235498.16,168099.09)));
                scope.Save(new MonitoringStation("Serpa", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(246721.81,114049.61)));
                scope.Save(new MonitoringStation("Serpa-Jusante", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(245974.28,114181.53)));
                scope.Save(new MonitoringStation("Sra da Ajuda", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(282908.66,201221.97)));
                // The last two stations use the constructor without a point, so no coordinates are
                // passed for them.
                scope.Save(new MonitoringStation("Pedrogão- Captação", MonitoringStation.MonitoringStationTypes.Hydrometric));
                scope.Save(new MonitoringStation("Ardila - Captação", MonitoringStation.MonitoringStationTypes.Hydrometric));

            }
        }

        /// <summary>
        /// Verifica se cada parâmetro da INAG tem registado na nossa base de dados
        /// Caso não exista fazer a devida operação.
        /// </summary>
        public static void SetupINAGParameter()
       {
           // The DAL and the parameter saves below share this scope, so the lookups and inserts go
           // through one session.
           using (ISessionScope scope = BDManagerBaseClass.GetInstance().NewISessionScope())
           {
               IEnvironmentalMonitoringDAL dal = new EnvironmentalMonitoringDAL(scope);
               // Init runs before any CheckOrCreateParameter call because those calls resolve
               // Parameters through ParameterManager.Instance.GetByName.
               ParameterManager.Instance.Init();
               //Verificar se o parametro de cada um dos IDs se já existe algum registo. Caso não exista criar o devido registo e associar o InagID a esse parametro
               CheckOrCreateParameter(scope, dal, 100744007, "Precipitação horária calculada", "precipitation");
                // Each call pairs an INAG ID with a Portuguese description and the English name
                // used to find the program's Parameter. The calls are independent, so an ID that
                // is already linked is skipped without affecting the others.
                CheckOrCreateParameter(scope, dal, 100745177, "Temperatura do ar horária", "air temperature");
                CheckOrCreateParameter(scope, dal, 100750599, "Humidade relativa média horária", "relative humidity");
                CheckOrCreateParameter(scope, dal, 100750606, "Velocidade do vento médio horário", "wind modulus");
                CheckOrCreateParameter(scope, dal, 1629555930, "Caudal instantâneo", "channel flow");
                // The name passed here is the only key used to look up the Parameter, so it must
                // match a name that ParameterManager knows.
                CheckOrCreateParameter(scope, dal, 1843, "Nível hidrométrico instantâneo", "channel water depth");


           }
       }

        /// <summary>
        /// Verifica se temos o parametro da INAG relacionado com o pametro correspondente da nossa Base de Dádos
        /// Criando caso não exista
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="dal"></param>
        /// <param name="inagID"></param>
        /// <param name="paramDetail"></param>
        /// <param name="paramName"></param>

        private static void CheckOrCreateParameter(ISessionScope scope, IEnvironmentalMonitoringDAL dal, int inagID, string paramDetail, string paramName)
        {
            CalviNor.Shared.Domain.Parameter param;
            // SingleOrDefault returns null when no InagParameter has this ID, and that is the only
            // case that creates a link. If two or more rows share the ID, it throws
            // InvalidOperationException instead of returning either of them.
            if (dal.InagParameter.GetAllQueryable().SingleOrDefault(x => x.InagID == inagID) == null)
            {
                // The Parameter is found by its name, not by the INAG ID; paramDetail is used only
                // for the new InagParameter.
                param = ParameterManager.Instance.GetByName(paramName);

                // An ID of 0 marks a Parameter that has no database row yet, so it is added to the
                // database before anything refers to it.
                if (param.ID == 0)
                {
                    ParameterManager.Instance.AddParameterToDatabase(scope, param);
                    // Flushing sends the new Parameter's insert before the InagParameter that
                    // refers to it is saved.
                    scope.Flush();
                }

                // The link stores the ID, the description and the Parameter. For example, for 1843
                // with no existing link, the "channel water depth" Parameter is looked up by name,
                // inserted and flushed if its ID is 0, and then linked under 1843.
                scope.Save(new CalviNor.EnvironmentalMonitoring.Domain.InagParameter(inagID, paramDetail, param));

            }

        }
   }
}
