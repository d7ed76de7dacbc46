/*
 * Module data access: DALBase supplies generic persistence and the session scope used here.
 */
using System;

using PT.FrameworkIntegration.DAL;

using NHibernate.Criterion;

using MOHID.Studio.Domain;

namespace MOHID.Studio.DAL
{
    public class ModuleDAL:DALBase<Module>,IModuleDAL
    {
        public ModuleDAL(ISessionScope scope)
            : base(scope)
        {

        }

        public Module GetByType(Module.ModuleTypes type)
        {
            // UniqueResult yields null when no module has this type and throws when several do.
            return Scope.Session.CreateQuery("from Module m where m.Type = :t").SetEnum("t",type).UniqueResult<Module>();
        }
    }
}
