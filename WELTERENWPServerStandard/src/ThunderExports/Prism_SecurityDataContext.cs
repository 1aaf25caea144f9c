/*
 * Maps the Prism_Security database for LINQ to SQL. A context over a connection the caller
 * supplies exposes the PrismUser rows, whose attribute-mapped columns are read straight into
 * PrismUser objects.
 */
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
	/// <summary>
	/// LINQ to SQL context of the Prism_Security database: the users that become cashiers.
	/// </summary>
	[Database(Name="Prism_Security")]
	public partial class Prism_SecurityDataContext : DataContext
	{
		/// <summary>
		/// One attribute mapping is shared by every context, so the model read from the attributes
		/// is built once rather than once per instance.
		/// </summary>
		private static readonly MappingSource mappingSource = new AttributeMappingSource();

		public Prism_SecurityDataContext(IDbConnection connection) : base(connection, mappingSource)
		{
		}

		public Table<PrismUser> PrismUsers { get { return GetTable<PrismUser>(); } }
	}

	[Table(Name="dbo.PrismUser")]
	public partial class PrismUser
	{
		[Column(IsPrimaryKey=true)] public int SUID { get; set; }
		[Column] public string UserName { get; set; }
		[Column] public string Name { get; set; }
		[Column] public string Password { get; set; }
		[Column] public System.Nullable<byte> fDisabled { get; set; }
		[Column] public System.Nullable<byte> fMustChange { get; set; }
	}
}
