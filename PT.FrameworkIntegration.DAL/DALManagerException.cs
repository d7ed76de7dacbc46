/*
 * Exception raised by the data access layer, carrying a category from ExceptionTypes alongside the
 * usual message and inner exception.
 */
using System;

namespace PT.FrameworkIntegration.DAL
{
    public class DALManagerException : Exception
    {
        #region Enumeration

        public enum ExceptionTypes { UNKNOWN_ID = 1, UNKOWN_ERROR = 2, SESSION_SCOPE_ALREADY_CREATED = 3, BAD_INITIALIZATION = 4, INTERNAL_ERROR = 5 };

        #endregion

        #region Properties

        /// <summary>
        /// Every constructor sets this, so the category is present even when no message or inner
        /// exception is given.
        /// </summary>
        public DALManagerException.ExceptionTypes type;

        #endregion

        #region Constructor and destructure

        public DALManagerException(DALManagerException.ExceptionTypes type, string desc, Exception inner)
            : base(desc, inner)
        {
            this.type = type;
        }

        public DALManagerException(DALManagerException.ExceptionTypes type, string desc)
            : base(desc)
        {
            this.type = type;
        }

        public DALManagerException(DALManagerException.ExceptionTypes type)
        {
            this.type = type;
        }

        #endregion

    }//Class DALManagerException
}
