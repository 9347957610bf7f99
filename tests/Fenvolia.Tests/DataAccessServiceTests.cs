/*
 * Runs DataAccessService against a real SQL Server database that the TestDatabase fixture drops
 * and recreates once for this test class. The database has a GROUPS table, a REPS table whose
 * ID_GROUP must match a group, and a COUNT_REPS procedure that returns a count through an output
 * parameter. Because every test shares this database, rows from one test stay visible to the
 * others, so each test queries only the rows it inserted itself. The tests cover identity inserts,
 * parameterised selects into a DataSet, output parameters, ambient transactions started through
 * TransactionManager, and the exception a constraint violation is turned into.
 */
using System;
using System.Configuration;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Xunit;

namespace Fenvolia.Tests
{
	/// <summary>
	/// Creates a fresh database with two related tables and a procedure on the SQL Server stand-in.
	/// </summary>
	public sealed class TestDatabase
	{
		public readonly string ConnectionString;

		public TestDatabase()
		{
			// The configured string points at master so the test database can be dropped and
			// created from outside it.
			string master = ConfigurationManager.AppSettings["TestDatabase"];
			using (DataAccessService das = new DataAccessService(master))
			{
				das.Execute(CommandType.Text, "IF DB_ID('FenvoliaTests') IS NOT NULL DROP DATABASE FenvoliaTests");
				das.Execute(CommandType.Text, "CREATE DATABASE FenvoliaTests");
			}
			// This swap only works if the configured string contains exactly "Initial
			// Catalog=master"; otherwise the tables would be created in master.
			ConnectionString = master.Replace("Initial Catalog=master", "Initial Catalog=FenvoliaTests");
			using (DataAccessService das = new DataAccessService(ConnectionString))
			{
				das.Execute(CommandType.Text, "CREATE TABLE [GROUPS] ([ID] int IDENTITY(1,1) PRIMARY KEY, [NAME] nvarchar(50) NOT NULL)");
				das.Execute(CommandType.Text, "CREATE TABLE [REPS] ([ID] int IDENTITY(1,1) PRIMARY KEY, [LOGIN] nvarchar(50) NOT NULL, [ID_GROUP] int NOT NULL REFERENCES [GROUPS]([ID]))");
				das.Execute(CommandType.Text, "CREATE PROCEDURE [COUNT_REPS] @id_group int, @count int OUTPUT AS BEGIN SELECT @count = COUNT(*) FROM [REPS] WHERE [ID_GROUP] = @id_group; RETURN 0 END");
			}
		}
	}

	/// <summary>
	/// xUnit builds one TestDatabase for the whole class and passes it to every test's constructor.
	/// </summary>
	public class DataAccessServiceTests : IClassFixture<TestDatabase>
	{
		private readonly string connectionString;

		public DataAccessServiceTests(TestDatabase database)
		{
			connectionString = database.ConnectionString;
		}

		private int InsertGroup(DataAccessService das, string name)
		{
			// Parameters stay on the service between calls, so they are cleared before each
			// command.
			das.ClearParameters();
			das.AddParameter("@name", ParameterDirection.Input, ParameterType.String, 50, name);
			// SCOPE_IDENTITY returns a decimal, so Convert turns it into the new group's int key.
			return Convert.ToInt32(das.ExecuteScalar(CommandType.Text, "INSERT INTO [GROUPS] ([NAME]) VALUES (@name); SELECT SCOPE_IDENTITY()"));
		}

		[Fact]
		public void InsertReturnsItsIdentityAndParameterisedSelectFillsDataSet()
		{
			using (DataAccessService das = new DataAccessService(connectionString))
			{
				int first = InsertGroup(das, "Hardware");
				int second = InsertGroup(das, "Software");

				das.ClearParameters();
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int32, 4, second);
				DataSet dataSet;
				das.Execute(CommandType.Text, "SELECT [ID], [NAME] FROM [GROUPS] WHERE [ID] = @id", "GROUPS", out dataSet);

				// Within this one connection the identity grows by one per insert, so the second
				// key is the first plus one.
				Assert.Equal(first + 1, second);
				Assert.Single(dataSet.Tables["GROUPS"].Rows);
				Assert.Equal("Software", dataSet.Tables["GROUPS"].Rows[0]["NAME"]);
			}
		}

		[Fact]
		public void StoredProcedureGivesItsOutputParameter()
		{
			using (DataAccessService das = new DataAccessService(connectionString))
			{
				int group = InsertGroup(das, "Network");
				for (int i = 0; i < 2; i++)
				{
					das.ClearParameters();
					das.AddParameter("@group", ParameterDirection.Input, ParameterType.Int, 4, group);
					das.Execute(CommandType.Text, "INSERT INTO [REPS] ([LOGIN], [ID_GROUP]) VALUES ('rep" + i + "', @group)");
				}

				das.ClearParameters();
				das.AddParameter("@id_group", ParameterDirection.Input, ParameterType.Int, 4, group);
				// The output parameter has no value on input; its value is read back after the
				// procedure runs.
				das.AddParameter("@count", ParameterDirection.Output, ParameterType.Int);
				das.Execute(CommandType.StoredProcedure, "COUNT_REPS");
				int count;
				das.GetParameterValue("@count", out count);

				Assert.Equal(2, count);
			}
		}

		[Fact]
		public void DataSetFillGivesItsOutputParameter()
		{
			using (DataAccessService das = new DataAccessService(connectionString))
			{
				int group = InsertGroup(das, "Printers");
				das.ClearParameters();
				das.AddParameter("@group", ParameterDirection.Input, ParameterType.Int, 4, group);
				das.Execute(CommandType.Text, "INSERT INTO [REPS] ([LOGIN], [ID_GROUP]) VALUES ('printer', @group)");

				das.ClearParameters();
				das.AddParameter("@id_group", ParameterDirection.Input, ParameterType.Int, 4, group);
				das.AddParameter("@count", ParameterDirection.Output, ParameterType.Int);
				DataSet dataSet;
				// This overload fills a DataSet and must still copy the output value back, just as
				// the plain Execute above does.
				das.Execute(CommandType.StoredProcedure, "COUNT_REPS", "REPS", out dataSet);
				int count;
				das.GetParameterValue("@count", out count);

				Assert.Equal(1, count);
			}
		}

		[Fact]
		public void CommittedInnerTransactionLeavesTheOuterOneToCommit()
		{
			// A DataAccessService created while this transaction is open takes part in it, as the
			// rollback test below shows.
			Transaction outer = TransactionManager.BeginTransaction();
			try
			{
				using (DataAccessService das = new DataAccessService(connectionString))
				{
					InsertGroup(das, "Nested");
				}
				Transaction inner = TransactionManager.BeginTransaction();
				// Committing the inner transaction must not end the outer one; the outer commit is
				// what makes the row stay.
				inner.Commit();
				inner.Dispose();
				outer.Commit();
			}
			finally
			{
				outer.Dispose();
			}

			using (DataAccessService das = new DataAccessService(connectionString))
			{
				das.ClearParameters();
				das.AddParameter("@name", ParameterDirection.Input, ParameterType.String, 50, "Nested");
				// No other test inserts the name "Nested", so exactly one row proves the outer
				// commit went through.
				Assert.Equal(1, Convert.ToInt32(das.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM [GROUPS] WHERE [NAME] = @name")));
			}
		}

		[Fact]
		public void RolledBackTransactionLeavesNoRows()
		{
			Transaction transaction = TransactionManager.BeginTransaction();
			try
			{
				using (DataAccessService das = new DataAccessService(connectionString))
				{
					InsertGroup(das, "Rolled back");
				}
				// Rolling back after the service has been disposed must still undo the insert it
				// made.
				transaction.Rollback();
			}
			finally
			{
				transaction.Dispose();
			}

			using (DataAccessService das = new DataAccessService(connectionString))
			{
				das.ClearParameters();
				das.AddParameter("@name", ParameterDirection.Input, ParameterType.String, 50, "Rolled back");
				Assert.Equal(0, Convert.ToInt32(das.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM [GROUPS] WHERE [NAME] = @name")));
			}
		}

		[Fact]
		public void ConstraintViolationBecomesFenvoliaConstraintException()
		{
			using (DataAccessService das = new DataAccessService(connectionString))
			{
				FenvoliaConstraintException ex = Assert.Throws<FenvoliaConstraintException>(
					() => das.Execute(CommandType.Text, "INSERT INTO [REPS] ([LOGIN], [ID_GROUP]) VALUES ('orphan', -1)"));
				// The original SqlException is kept as the inner exception, so its server error
				// number can be read.
				Assert.Equal(547, ((System.Data.SqlClient.SqlException)ex.InnerException).Number);
			}
		}
	}
}
