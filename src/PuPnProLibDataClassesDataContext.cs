/*
 * LINQ to SQL context for the PuPnProLibData database. Each constructor only chooses the
 * connection source; the parameterless one uses the connection string from Settings. The single
 * table is exposed through GetTable.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;

namespace PPProLib_02
{
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="PuPnProLibData")]
	public class PuPnProLibDataClassesDataContext : System.Data.Linq.DataContext
	{
		/// <summary>
		/// One static AttributeMappingSource is shared by every instance. It reads the Table and
		/// Column attributes on the entity classes.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		/// <summary>
		/// The connection string comes from application settings rather than from the caller.
		/// </summary>
		public PuPnProLibDataClassesDataContext() : 
				base(global::PPProLib_02.Properties.Settings.Default.PuPnProLibDataConnectionString, mappingSource)
		{
		}
		public PuPnProLibDataClassesDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		public PuPnProLibDataClassesDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		/// <summary>
		/// The mappingSource parameter hides the static field, so a caller-supplied mapping is used
		/// instead of the shared one.
		/// </summary>
		public PuPnProLibDataClassesDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		public PuPnProLibDataClassesDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		public System.Data.Linq.Table<PuPnProLibDataTable> PuPnProLibDataTable
		{
			get
			{
				// GetTable returns the table object for the entity type; rows are queried from it.
				return this.GetTable<PuPnProLibDataTable>();
			}
		}
	}
}
