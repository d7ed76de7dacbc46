/*
 * NHibernate user type that stores a geometry as its well-known-text string in one string column
 * and parses it back on load. Reads take the first mapped column, return null for SQL NULL, and
 * parse the text with a NetTopologySuite WKTReader; writes put DBNull or the geometry's AsText
 * output into the command parameter. Geometries are declared immutable, so copying, caching and
 * merging pass the same reference through.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NHibernate.UserTypes;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using NHibernate.Engine;
using NHibernate.SqlTypes;
using NetTopologySuite.IO;
using NHibernate;
using GeoAPI.Geometries;

namespace PT.FrameworkIntegration.DAL
{
    public class GeometryWKTMapper : IUserType
    {
        #region IUserType Members
        public object Assemble(object cached, Object owner)
        {
            return DeepCopy(cached);
        }

        public object DeepCopy(object value)
        {
            // The same reference is returned, and Assemble and Disassemble call this, so cached
            // entries hold the geometry object itself.
            return value; // IUserType implementations should implement deep copy
        }

        public object Disassemble(object value)
        {
            return DeepCopy(value);
        }

        public new bool Equals(Object x, Object y)
        {
            if (object.ReferenceEquals(x, y))
                return true;
            if ((x == null) || (y == null))
                return false;

            return x.Equals(y);
        }

        public int GetHashCode(object x)
        {
            return x.GetHashCode();
        }

        public bool IsMutable
        {
            get { return false; }
        }

        public object NullSafeGet(DbDataReader rs, string[] names, ISessionImplementor session, object owner)
        {
            var obj = NHibernateUtil.String.NullSafeGet(rs, names[0], session);
            if (obj == null)
                return null;

            var strGeometry = obj as string;
            var geometryReader = new WKTReader();
            return geometryReader.Read(strGeometry);
        }

        public void NullSafeSet(DbCommand cmd, object value, int index, ISessionImplementor session)
        {
            IDataParameter parameter = ((IDataParameter)((IList)cmd.Parameters)[index]);
            if (value == null)
                parameter.Value = DBNull.Value;
            else
            {
                // The value must be an IGeometry; any other type leaves geometry null and the
                // AsText call throws.
                var geometry = value as IGeometry;
                parameter.Value = geometry.AsText();
            }
        }

        public object Replace(object original, object target, object owner)
        {
            return original;
        }

        public Type ReturnedType
        {
            get { return typeof(IGeometry); }
        }

        public SqlType[] SqlTypes
        {
            // The column is declared as a string of length 8192, so longer WKT text may not fit.
            get { return new SqlType[] { new SqlType(DbType.String, 8192) }; }
        }
        #endregion
    }
}
