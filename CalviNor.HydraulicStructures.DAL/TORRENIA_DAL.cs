/*
 * Reads three database views as raw rows. Each method opens its own session scope from
 * BDManagerBaseClass.Instance instead of taking one in a constructor, runs a plain SQL select over
 * the session's connection, and copies each row into an object array in column order. The methods
 * differ only in the view name, so column meaning depends on the view, and an empty view yields an
 * empty list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;

using CalviNor.HydraulicStructures.Domain;
using PT.FrameworkIntegration.DAL;
using NHibernate.Criterion;

namespace CalviNor.HydraulicStructures.DAL
{
	public class TORRENIA_DAL : IEDIA_DAL
	{
		public IList<object[]> GetAllAreasEquipadas()
		{
			// A fresh scope per call keeps these reads apart from the scope used by the entity
			// DALs, and the using block disposes it once the rows are copied.
			using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope())
			{

				IDbCommand cmd = scope.Session.Connection.CreateCommand();
				cmd.CommandText = "Select * from areas_equipadas_view";
				IDataReader dr = cmd.ExecuteReader();

				var schemaTable = dr.GetSchemaTable();
				List<object[]> rows = new List<object[]>();

				while (dr.Read())
				{
					// Each row needs a new array, because GetValues fills the array it is given;
					// reusing one would leave every list entry holding the last row.
					var values = new object[dr.FieldCount];
					dr.GetValues(values);
					rows.Add(values);
				}
				dr.Close();

				return rows;
			}
		}

		/// <summary>
		/// Works like GetAllAreasEquipadas, reading areas_inscritas_view instead.
		/// </summary>
		public IList<object[]> GetAllAreasInscritas()
		{
			using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope())
			{

                IDbCommand cmd = scope.Session.Connection.CreateCommand();
                cmd.CommandText = "Select * from areas_inscritas_view";
				IDataReader dr = cmd.ExecuteReader();

				var schemaTable = dr.GetSchemaTable();
				List<object[]> rows = new List<object[]>();

				while (dr.Read())
				{
					var values = new object[dr.FieldCount];
					dr.GetValues(values);
					rows.Add(values);
				}
				dr.Close();

				return rows;
			}
		}

		/// <summary>
		/// Works like GetAllAreasEquipadas, reading future_equipadas_view instead.
		/// </summary>
		public IList<object[]> GetAllFutureAreasEquipadas()
		{
			using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope())
			{

                IDbCommand cmd = scope.Session.Connection.CreateCommand();
                cmd.CommandText = "Select * from future_equipadas_view";
				IDataReader dr = cmd.ExecuteReader();

				var schemaTable = dr.GetSchemaTable();
				List<object[]> rows = new List<object[]>();

				while (dr.Read())
				{
					var values = new object[dr.FieldCount];
					dr.GetValues(values);
					rows.Add(values);
				}
				dr.Close();

				return rows;
			}
		}

	}

	
}
