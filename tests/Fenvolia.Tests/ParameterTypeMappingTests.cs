/*
 * Writes values of three .NET types through ParameterType.Object parameters into an nvarchar, a
 * varbinary and a uniqueidentifier column, then a DBNull into the nvarchar, and reads both rows
 * back through the same DataAccessService to compare them. The TestDatabase fixture provides one
 * database for the whole class.
 */
using System;
using System.Data;
using Fenvolia.Data.Access;
using Xunit;

namespace Fenvolia.Tests
{
	/// <summary>
	/// ParameterType.Object, which the providers use for columns of several types: its value is
	/// sent as the type that it holds.
	/// </summary>
	public class ParameterTypeMappingTests : IClassFixture<TestDatabase>
	{
		private readonly string connectionString;

		public ParameterTypeMappingTests(TestDatabase database)
		{
			connectionString = database.ConnectionString;
		}

		[Fact]
		public void ObjectValuesReachTheirColumnsAsTheTypeTheyHold()
		{
			Guid guid = Guid.NewGuid();
			using (DataAccessService das = new DataAccessService(connectionString))
			{
				das.Execute(CommandType.Text, "CREATE TABLE [LAYOUTS] ([ID] int IDENTITY(1,1) PRIMARY KEY, [LAYOUT] nvarchar(max) NULL, [IMAGE] varbinary(max) NULL, [GUID] uniqueidentifier NULL)");
				das.AddParameter("@layout", ParameterDirection.Input, ParameterType.Object, "news:0,0;myIncidents:1,0");
				// The array goes with size 0 and the guid with size 16, and the reads below show
				// that both arrive whole.
				das.AddParameter("@image", ParameterDirection.Input, ParameterType.Object, 0, new byte[] { 71, 73, 70 });
				das.AddParameter("@guid", ParameterDirection.Input, ParameterType.Object, 16, guid);
				das.Execute(CommandType.Text, "INSERT INTO [LAYOUTS] ([LAYOUT], [IMAGE], [GUID]) VALUES (@layout, @image, @guid)");
				// Cleared before the next statement, which names only @layout.
				das.ClearParameters();
				// A null goes into a column of any type.
				das.AddParameter("@layout", ParameterDirection.Input, ParameterType.Object, DBNull.Value);
				das.Execute(CommandType.Text, "INSERT INTO [LAYOUTS] ([LAYOUT]) VALUES (@layout)");
				das.ClearParameters();

				DataSet read;
				// ORDER BY [ID] makes row 0 the first insert and row 1 the one holding the null.
				das.Execute(CommandType.Text, "SELECT [LAYOUT], [IMAGE], [GUID] FROM [LAYOUTS] ORDER BY [ID]", "LAYOUTS", out read);
				DataRow row = read.Tables["LAYOUTS"].Rows[0];
				Assert.Equal("news:0,0;myIncidents:1,0", row["LAYOUT"]);
				Assert.Equal(new byte[] { 71, 73, 70 }, row["IMAGE"]);
				Assert.Equal(guid, row["GUID"]);
				Assert.Equal(DBNull.Value, read.Tables["LAYOUTS"].Rows[1]["LAYOUT"]);
			}
		}
	}
}
