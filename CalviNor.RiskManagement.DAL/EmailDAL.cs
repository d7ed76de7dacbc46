/*
 * Fetches every email whose SuccessSend flag is still false, sorted by SendDate ascending so the
 * earliest comes first. It returns an empty list when none are pending.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using NHibernate.Criterion;
using CalviNor.RiskManagement.Domain;

namespace CalviNor.RiskManagement.DAL
{
    public class EmailDAL : DALBase<Email>, IEmailDAL 
    {
        public EmailDAL(ISessionScope sc)
            : base(sc)
        { }

        public IList<Email> GetEmailNotSend()
        {
            return Scope.Session.CreateCriteria(typeof(Email))
                .Add(Restrictions.Eq("SuccessSend", false))
                .AddOrder(Order.Asc("SendDate"))
                .List<Email>();
        }
    }
}
