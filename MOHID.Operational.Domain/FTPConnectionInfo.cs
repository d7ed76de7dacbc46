using System;
using CalviNor.Shared.Domain;

namespace MOHID.Operational.Domain
{
    /// <summary>
    /// Class FTPConnectionInfo.
    /// </summary>
    [NHibernate.Mapping.Attributes.Class(DynamicUpdate = true)]
    public class FTPConnectionInfo
    {
        /// <summary>
        /// Enum FTPConnectionTypes
        /// </summary>
        public enum FTPConnectionTypes
        { 
            /// <summary>
            /// NHibernate stores this enum as its numeric value by default. Reordering or inserting
            /// members would change the meaning of rows already saved.
            /// </summary>
            Mercator,
            MM5_Portugal,
            WRF_Lisboa,
            GFS
        }

        #region Properties

        /// <summary>
        /// The database generates this on first save, and it is 0 until then. DynamicUpdate on the
        /// class makes updates write only the changed columns.
        /// </summary>
        private long _id;

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        [NHibernate.Mapping.Attributes.Id(Name = "ID")]
        [NHibernate.Mapping.Attributes.Generator(1, Class = "native")]
        public virtual long ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Host, credentials and directory are stored as given. Nothing here checks or requires
        /// them, so each may be null.
        /// </summary>
        private string _ftpHost;

        /// <summary>
        /// Gets or sets the FTP host.
        /// </summary>
        /// <value>The FTP host.</value>
        [NHibernate.Mapping.Attributes.Property]
        public virtual string FTPHost
        {
            get { return _ftpHost; }
            set { _ftpHost = value; }
        }

        private string _username;

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>The username.</value>
        [NHibernate.Mapping.Attributes.Property]
        public virtual string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        private string _password;

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        [NHibernate.Mapping.Attributes.Property]
        public virtual string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        private string _ftpDirectory;
        /// <summary>
        /// Gets or sets the FTP directory.
        /// </summary>
        /// <value>The FTP directory.</value>
        [NHibernate.Mapping.Attributes.Property]
        public virtual string FTPDirectory
        {
            get { return _ftpDirectory; }
            set { _ftpDirectory = value; }
        }

        /// <summary>
        /// This flag and ExtractTimeSeries are separate columns, so both, either or neither may be
        /// set. Both default to false.
        /// </summary>
        private bool _insertIntoDataBase;

        /// <summary>
        /// Gets or sets a value indicating whether [insert into data base].
        /// </summary>
        /// <value><c>true</c> if [insert into data base]; otherwise, <c>false</c>.</value>
        [NHibernate.Mapping.Attributes.Property]
        public virtual bool InsertIntoDataBase
        {
            get { return _insertIntoDataBase; }
            set { _insertIntoDataBase = value; }
        }

        private bool _extractTimeSeries;

        /// <summary>
        /// Gets or sets a value indicating whether [extract time series].
        /// </summary>
        /// <value><c>true</c> if [extract time series]; otherwise, <c>false</c>.</value>
        [NHibernate.Mapping.Attributes.Property]
        public virtual bool ExtractTimeSeries
        {
            get { return _extractTimeSeries; }
            set { _extractTimeSeries = value; }
        }

        /// <summary>
        /// An unset connection type reads as Mercator, the member with value 0.
        /// </summary>
        private FTPConnectionTypes _ftpConnectionType;

        /// <summary>
        /// Gets or sets the type of the FTP connection.
        /// </summary>
        /// <value>The type of the FTP connection.</value>
        [NHibernate.Mapping.Attributes.Property]
        public virtual FTPConnectionTypes FTPConnectionType
        {
            get { return _ftpConnectionType; }
            set { _ftpConnectionType = value; }
        }

        #endregion
    }
}
