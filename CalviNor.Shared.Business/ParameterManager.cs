/*
 * Keeps process-wide parameter lists and resolves parameter names to Parameter objects. One list
 * mirrors the database. Init and InitDefault replace it with every stored parameter, and the
 * lookup-or-create and add methods append each parameter they save through the caller's session
 * scope. A separate in-memory list backs GetByName, which creates unsaved parameters on demand by
 * case-insensitive name. Access to both lists goes through one static lock, and TranslateXYNames
 * maps a vector parameter's name to the names of its two components.
 */
namespace CalviNor.Shared.Business
{
    using CalviNor.Shared.DAL;
    using CalviNor.Shared.Domain;
    using PT.FrameworkIntegration.DAL;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// ParameterManager Singleton Class
    /// </summary>
    public sealed class ParameterManager
    {
        #region Static Controller for the Parameters identification
        public const string ChannelFlow = "channel flow";
        /// <summary>
        /// Static, so shared by every caller; Init and InitDefault replace it wholesale, and the
        /// save methods append to it.
        /// </summary>
        private static IList<Parameter> parametersInDb = new List<Parameter>();
        /// <summary>
        /// Filled only by GetByName; this class never saves the parameters it holds.
        /// </summary>
        private static IList<Parameter> parametersInMem = new List<Parameter>();
        /// <summary>
        /// Guards both lists: every read or write of them in this class takes this lock.
        /// </summary>
        private static object locker = new object();
        private static ParameterManager instance = null;
        #endregion

        #region Parameter Manager Constructors.

        /// <summary>
        /// Gets the singleton instance of the class parameter manager.
        /// </summary>
        /// <value>The instance.</value>
        public static ParameterManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ParameterManager();
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets the vector parameters, currently always an empty list.
        /// </summary>
        /// <value>The vector parameter.</value>
        public IList<Parameter> VectorParameter
        {
            // Each call builds a new list, so anything a caller adds to it is not kept.
            get
            {
                return new List<Parameter>();
            }
        }

        #endregion

        /// <summary>
        /// Replaces the cached list with all stored parameters, discarding whatever the save
        /// methods appended since the last load.
        /// </summary>
        public void Init()
        {
            using (PT.FrameworkIntegration.DAL.ISessionScope scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                CalviNor.Shared.DAL.ISharedDAL dalObject = new CalviNor.Shared.DAL.SharedDAL(scope);

                lock (locker)
                {
                    parametersInDb = dalObject.Parameter.GetAll();
                }
            }
        }

        /// <summary>
        /// Checks the parameter existance in db.
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="parameterName">Name of the name.</param>
        /// <returns></returns>
        public Parameter CheckParameterExistenceInDb(PT.FrameworkIntegration.DAL.ISessionScope scope, string parameterName)
        {
            CalviNor.Shared.DAL.ISharedDAL dalObject = new CalviNor.Shared.DAL.SharedDAL(scope);

            // Looks the name up through the DAL. When it is absent, a parameter is created using
            // the name as both its name and display name, saved in the caller's scope and appended
            // to the cached list.
            Parameter parameter = dalObject.Parameter.GetByName(parameterName);
            if (parameter == null)
            {
                parameter = new Parameter(parameterName, parameterName);
                scope.Save(parameter);
                lock (locker)
                {
                    parametersInDb.Add(parameter);
                }
            }

            return parameter;
        }

        public Parameter CheckParameterExistenceInDb(PT.FrameworkIntegration.DAL.ISessionScope scope, Parameter parameter)
        {
            CalviNor.Shared.DAL.ISharedDAL dalObject = new CalviNor.Shared.DAL.SharedDAL(scope);

            // Only the name of the argument is used. The argument itself is never saved; a fresh
            // parameter with that name as both names is saved instead, so the argument's display
            // name and other fields are not carried over.
            Parameter paramToReturn = dalObject.Parameter.GetByName(parameter.Name);
            if (paramToReturn == null)
            {
                paramToReturn = new Parameter(parameter.Name, parameter.Name);
                scope.Save(paramToReturn);
                lock (locker)
                {
                    parametersInDb.Add(paramToReturn);
                }
            }

            return paramToReturn;
        }

        public void AddParameterToDatabase(PT.FrameworkIntegration.DAL.ISessionScope scope, Parameter parameter)
        {
            // ID 0 marks a parameter not yet stored. Any other ID throws
            // InvalidOperationException, and nothing is saved or cached.
            if (parameter.ID != 0)
                throw new System.InvalidOperationException("This should not happen!");

            scope.Save(parameter);
            lock (locker)
            {
                parametersInDb.Add(parameter);
            }
        }

        public Parameter GetByName(string name)
        {
            Parameter param;
            lock (locker)
            {
                // Both sides are lowercased, so "Flow" finds a cached "flow". The first call for a
                // name creates and caches an unsaved parameter, and later calls in any casing
                // return that same object.
                param = parametersInMem.Where(obj => obj.Name.ToLower() == name.ToLower()).SingleOrDefault();
                if (param == null)
                {
                    param = new Parameter(name, name);
                    parametersInMem.Add(param);
                }
                return param;
            }
        }

        /// <summary>
        /// Translates the name of the XY.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="nameX">The name X.</param>
        /// <param name="nameY">The name Y.</param>
        public void TranslateXYNames(string name, out string nameX, out string nameY)
        {
            // Any name that matches no case below leaves both outputs empty.
            nameX = string.Empty;
            nameY = string.Empty;

            // Comparisons are exact and case-sensitive, so "Flow", "flow" and "FlowAux" each give
            // different component names. For example, "velocity modulus" gives "velocity U" and
            // "velocity V".
            if (name == "Flow")
            {
                nameX = "Flow X";
                nameY = "Flow Y";
            }
            else if (name == "velocity modulus" || name == "velocity")
            {
                nameX = "velocity U";
                nameY = "velocity V";
            }
            else if (name == "wind modulus")
            {
                nameX = "wind velocity X";
                nameY = "wind velocity Y";
            }
            else if (name == "wind velocity")
            {
                nameX = "wind velocity X";
                nameY = "wind velocity Y";
            }
            else if (name == "wind stress")
            {
                nameX = "wind stress X";
                nameY = "wind stress Y";
            }
            else if (name == "Velocity")
            {
                nameX = "velocity U";
                nameY = "velocity V";
            }
            else if (name == "Vel.")
            {
                nameX = "Vel. X";
                nameY = "Vel. Y";
            }
            else if (name == "flow")
            {
                nameX = "flow X";
                nameY = "flow Y";
            }
            else if (name == "wave stress")
            {
                nameX = "wave stress X";
                nameY = "wave stress Y";
            }
            else if (name == "wave direction")
            {
                nameX = "wave direction X";
                nameY = "wave direction Y";
            }
            else if (name == "Flux")
            {
                nameX = "Flux X";
                nameY = "Flux Y";
            }
            else if (name == "FlowAux")
            {
                nameX = "FlowX";
                nameY = "FlowY";
            }
            else if (name == "storm water flow")
            {
                nameX = "storm water flow X";
                nameY = "storm water flow Y";
            }
            else if (name == "baroclinic force")
            {
                nameX = "baroclinic force X";
                nameY = "baroclinic force Y";
            }
        }

        /// <summary>
        /// Same effect as Init: reloads the cached database list with every stored parameter.
        /// </summary>
        public void InitDefault()
        {
            using (PT.FrameworkIntegration.DAL.ISessionScope scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                CalviNor.Shared.DAL.ISharedDAL dalObject = new CalviNor.Shared.DAL.SharedDAL(scope);
                lock (locker)
                {
                    parametersInDb = dalObject.Parameter.GetAll();
                }
            }
        }
    }
}
