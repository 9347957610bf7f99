/*
 * Tests that ConnectionString.Parse reads back the encoded text made by ToString(true) as well as
 * plain connection text, and that text it cannot read builds back to an empty string instead of
 * throwing.
 */
using Fenvolia.Data.Access;
using Xunit;

namespace Fenvolia.Tests
{
	public class ConnectionStringTests
	{
		[Fact]
		public void EncodedConnectionStringIsParsedAndBuiltBack()
		{
			ConnectionString original = ConnectionString.Parse("Data Source=127.0.0.1,1433;Initial Catalog=cSupport;User ID=csupport;Password=secret", false);
			string encoded = original.ToString(true);

			ConnectionString parsed = ConnectionString.Parse(encoded);

			// The encoded text must not show the database name, yet parsing it restores every
			// part.
			Assert.DoesNotContain("cSupport", encoded);
			Assert.Equal("127.0.0.1,1433", parsed.Server);
			Assert.Equal("cSupport", parsed.DatabaseName);
			Assert.Equal("csupport", parsed.UserName);
			Assert.Equal("secret", parsed.Password);
			Assert.Equal(ConnectionString.AuthenticationModeEnum.MixedModeAuthentication, parsed.AuthenticationMode);
		}

		[Fact]
		public void PlainAndUnparsableTextAreHandledWithoutThrowing()
		{
			Assert.Equal("cAsset", ConnectionString.Parse("Server=.;Database=cAsset;Integrated Security=true").DatabaseName);
			Assert.Equal(ConnectionString.AuthenticationModeEnum.WindowsAuthentication, ConnectionString.Parse("Server=.;Integrated Security=true").AuthenticationMode);
			// Text without key=value pairs builds back to nothing.
			Assert.Equal(string.Empty, ConnectionString.Parse("this is no connection string", false).ToString());
		}

		[Fact]
		public void TextWithAValueOfTheWrongKindParsesWithoutThrowing()
		{
			// A timeout that is not a number does not throw; the whole string is dropped.
			Assert.Equal(string.Empty, ConnectionString.Parse("Server=.;Connect Timeout=thirty", false).ToString());
		}
	}
}
