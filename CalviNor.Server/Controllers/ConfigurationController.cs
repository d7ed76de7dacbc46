/*
 * Exposes the current configuration object over Web API: Get wraps it in a one-element list, and
 * Base returns the same object directly.
 */
using System;
using System.Collections.Generic;
using System.Web.Http;
using CalviNor.Utils;

namespace CalviNor.Server.Controllers
{
    public class ConfigurationController : ApiController
    {

        public IEnumerable<object> Get()
        {
            IList<Object> list = new List<object>();
            list.Add(CalviNor.Utils.Configuration.CurrentConfiguration);
            return list;
        }

        public Configuration Base()
        {
            return CalviNor.Utils.Configuration.CurrentConfiguration;
        }
    }
}
