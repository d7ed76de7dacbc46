/*
 * Declares an interface and a DALBase subclass for each entity whose access needs only the generic
 * operations inherited from DALBase. Each class only forwards the session scope to the base
 * constructor, and SharedDAL builds them that way.
 */
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    // DALs of the entities that need no query beyond those of DALBase.
    public interface IActionServerDAL : IDALBase<ActionServer> { }
    public interface IUsageReportDAL : IDALBase<UsageReport> { }
    public interface IRecentFileDAL : IDALBase<RecentFile> { }
    public interface IOnlineDemoFileDal : IDALBase<OnlineDemoFile> { }
    public interface IPatternDal : IDALBase<Pattern> { }

    /// <summary>
    /// To give one of these entities its own queries, add them to its interface and class, as
    /// ParameterDAL does.
    /// </summary>
    public class ActionServerDAL : DALBase<ActionServer>, IActionServerDAL
    {
        public ActionServerDAL(ISessionScope sc) : base(sc) { }
    }

    public class UsageReportDAL : DALBase<UsageReport>, IUsageReportDAL
    {
        public UsageReportDAL(ISessionScope sc) : base(sc) { }
    }

    public class RecentFileDAL : DALBase<RecentFile>, IRecentFileDAL
    {
        public RecentFileDAL(ISessionScope sc) : base(sc) { }
    }

    public class OnlineDemoFileDal : DALBase<OnlineDemoFile>, IOnlineDemoFileDal
    {
        public OnlineDemoFileDal(ISessionScope sc) : base(sc) { }
    }

    public class PatternDal : DALBase<Pattern>, IPatternDal
    {
        public PatternDal(ISessionScope sc) : base(sc) { }
    }
}
