using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;
using System.Linq;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Summary description for RiskLevelDAL
    /// </summary>
    public class RiskLevelDAL : DALBase<RiskLevel>, IRiskLevelDAL
    {
        /// <summary>
        /// inicialização da ISession
        /// </summary>
        /// <param name="sc">ISession</param>
        public RiskLevelDAL(ISessionScope sc)
            : base(sc)
        {

        }

        /// <summary>
        /// Devolve todos os níveis de risco consoante o tipo de risco
        /// </summary>
        /// <param name="RiskTypeName">Tipo de risco</param>
        /// <returns>Retorna uma coleçåo com os riscos que existem</returns>
        public IList<RiskLevel> GetRiskLevelSortByName(RiskType.RiskTypes RiskTypeName)
        {
            // Every level is loaded and filtered in memory. Despite the name, no sorting is
            // applied.
            IList<RiskLevel> rl = base.GetAll();
            return rl.Where(i => i.TypeOfRisk == RiskTypeName).ToList();
        }

        /// <summary>
        /// Devolve todos os níveis de risco por ordem decrescente de nível consoante o tipo de risco
        /// </summary>
        /// <param name="riskTypeName">tipo de risco</param>
        /// <returns></returns>
        public IList<RiskLevel> GetSortByNameOrder(RiskType.RiskTypes riskTypeName)
        {
            IList<RiskLevel> rl = base.GetAll();
            // Results come back highest Level first, despite "Name" in the method name.
            return rl.Where(i => i.TypeOfRisk == riskTypeName).OrderByDescending(j => j.Level).ToList();
        }

        /// <summary>
        /// Devolve o risco consoante o nome e o tipo
        /// </summary>
        /// <param name="name">nome do risco</param>
        /// <param name="riskTypeName">tipo de risco</param>
        /// <returns></returns>
        public RiskLevel GetRiskLevelByNameAndType(string name, RiskType.RiskTypes riskTypeName)
        {
            IList<RiskLevel> rl = base.GetAll();

            // The name comparison is exact and case-sensitive. It returns null when nothing
            // matches.
            return rl.FirstOrDefault(i => i.TypeOfRisk == riskTypeName && i.Name == name);
        }

        /// <summary>
        /// Devolve o risco consoante o nível e o tipo
        /// </summary>
        /// <param name="level">número do risco</param>
        /// <param name="riskTypeName">tipo de risco</param>
        /// <returns></returns>
        public RiskLevel GetRiskLevel(int level, RiskType.RiskTypes riskTypeName)
        {
            IList<RiskLevel> rl = base.GetAll();
            // First throws InvalidOperationException when no level of that type and number exists.
            return rl.First(i => i.TypeOfRisk == riskTypeName && i.Level == level);
        }

        /// <summary>
        /// Devolve o nível de risco mais alto do tipo indicado
        /// </summary>
        /// <param name="riskTypeName">tipo de risco</param>
        /// <returns></returns>
        public RiskLevel GetRiskLevelSortByLevelNumber( RiskType.RiskTypes riskTypeName)
        {
            IList<RiskLevel> rl = base.GetAll();
            // The list is sorted descending before filtering by type, so the first hit is the
            // highest level of that type. It throws if the type has no levels.
            return rl.OrderByDescending(o => o.Level)
                .First(i => i.TypeOfRisk == riskTypeName);
        }

        /// <summary>
        /// Devolve os níveis de risco por ordem alfabética de nome
        /// </summary>
        /// <param name="riskTypeName">tipo de risco (incêndio ou cheias)</param>
        public IList<RiskLevel> GetAllSortByNameOrder(RiskType.RiskTypes riskTypeName)
        {
            IList<RiskLevel> rl = base.GetAll();
            // OrderBy on Name uses the current culture's string comparison, not the database
            // collation.
            return rl.Where(i => i.TypeOfRisk == riskTypeName).OrderBy(j => j.Name).ToList();
        }
    }
}
