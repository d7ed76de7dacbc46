/*
 * Lazily builds one process-wide database manager by loading an implementation assembly from disk
 * with reflection, and picks which one by the static CompanyType. CompanyType must be set before
 * the first GetInstance or Instance call, because once the instance exists later changes to it are
 * ignored. Named connection strings are also kept here, filled through CreateNamedBDManager.
 */
using System;
using NHibernate;
using System.Runtime.CompilerServices;

namespace PT.FrameworkIntegration.DAL
{
    public class BDManagerBaseClass
    {
        /// <summary>
        /// Three names share the value 1 and select the same implementation; only the value 2
        /// selects the other.
        /// </summary>
        public enum CompanyTypes { DalsaLio = 1, Caldetia = 2, calvinor = DalsaLio, ActionTelnovio = DalsaLio }

        /// <summary>
        /// Left unset it is 0, which matches no case, so GetInstance throws NotSupportedException.
        /// </summary>
        static CompanyTypes companyType;
        public static CompanyTypes CompanyType { get { return companyType; } set { companyType = value; } }

        static IBDManagerBaseClass _instance = null;

        /// <summary>
        /// Connection strings of the named databases that NewNamedISessionScope opens, by name.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<string, string> NamedConnectionStrings = new System.Collections.Generic.Dictionary<string, string>();

        public static void CreateNamedBDManager(string name, string connectionString)
        {
            // Registering an existing name again replaces its connection string.
            lock (NamedConnectionStrings) NamedConnectionStrings[name] = connectionString;
        }

        /// <summary>
        /// On a static method this locks on the type, so concurrent first calls build only one
        /// instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static IBDManagerBaseClass GetInstance()
        {

            if (_instance == null)
            {
                string searchPath = AppDomain.CurrentDomain.RelativeSearchPath;
                // When no relative search path is configured, the assembly is looked for in the
                // application base directory.
                if (searchPath == string.Empty || searchPath == null) searchPath = AppDomain.CurrentDomain.BaseDirectory;

                switch (CompanyType)
                {
                    case CompanyTypes.DalsaLio:
                        _instance = (IBDManagerBaseClass)System.Activator.CreateInstance(System.Reflection.Assembly.LoadFrom(System.IO.Path.Combine(searchPath, "CalviNor.DALManager.dll"))
                          .GetType("CalviNor.BDManager.BDManagerBaseClassNH"), true);
                        break;
                    case CompanyTypes.Caldetia:
                        _instance = (IBDManagerBaseClass)System.Activator.CreateInstance(System.Reflection.Assembly.LoadFrom(System.IO.Path.Combine(searchPath, "DALManager.DLL"))
                          .GetType("PT.Caldetia.XTraN.BDManager.BDManagerBaseClass2"), true);

                        break;
                    default:
                        throw new NotSupportedException("Invalid Company Type");
                }
                return _instance;
            }
            else
            {
                return _instance;
            }
        }

        public static IBDManagerBaseClass Instance
        {

            get
            {
                return GetInstance();

            }
        }



    }//Class BDManagerBaseClass
}
