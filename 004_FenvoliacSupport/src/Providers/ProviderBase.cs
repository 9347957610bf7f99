using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Data.Access;
using System.Data.SqlClient;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// The base class for all data provider classes.
	/// </summary>
	public abstract class ProviderBase : IDisposable
	{
		#region Constants

		/// <summary>
		/// The command timeout in seconds of a read that is given neither a query nor a timeout of
		/// its own; the same value a new <see cref="EntityQuery"/> carries in its SqlTimeout.
		/// </summary>
		protected internal const int DefaultCommandTimeout = EntityQuery.DEFAULT_SQL_COMMAND_TIMEOUT;

		#endregion

		#region Instance Fields

		/// <summary>
		/// Each provider owns one DataAccessService. It is created in the constructor and released
		/// in Dispose.
		/// </summary>
		private DataAccessService dataAccessService;

		#endregion

		#region Instance Properties

		/// <summary>
		/// Gets the instance of the <see cref="Fenvolia.Data.Access.DataAccessService"/> class associated with the 
		/// provider.
		/// </summary>
		/// <value>
		/// An instance of the <see cref="Fenvolia.Data.Access.DataAccessService"/> class.
		/// </value>
		protected DataAccessService DataAccessService
		{
			get
			{
				return this.dataAccessService;
			}
		}

		#endregion

		#region Contructors & Destructors

		/// <summary>
		/// Under C# rules, an explicit static constructor, even an empty one, keeps the type from
		/// being marked beforefieldinit.
		/// </summary>
		static ProviderBase()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ProviderBase"/> class.
		/// </summary>
		public ProviderBase() : this(WebConfigProxyService.ConnectionString)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ProviderBase"/> class by the specified connection string.
		/// </summary>
		/// <param name="connectionString">The connection string.</param>
		/// <exception cref="T:System.ArgumentException">
		/// <paramref name="connectionString"/> is <see langword="null"/> or <see cref="String.Empty"/>.
		/// </exception>
		public ProviderBase(String connectionString)
		{
			// Only null and the empty string are rejected, so a whitespace-only string gets
			// through. The parameterless constructor reaches this check with the configured
			// connection string, so a missing setting fails here.
			if (connectionString == null || connectionString.Length == 0)
			{
				throw new ArgumentException("A connection string was not specified.", "connectionString");
			}			
			this.dataAccessService = new DataAccessService(connectionString);
		}

		/// <summary>
		/// Disposes all resources held by the current instance.
		/// </summary>
		public virtual void Dispose()
		{
			// The field is not cleared afterwards, so a second call passes Dispose to the same
			// service again. Overrides must call this method to release the service.
			if (this.dataAccessService != null)
			{
				this.dataAccessService.Dispose();
			}
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Validates the specified entity. The following circumstances will cause validation to fail:
		/// <list type="bullet">
		/// <item>The specified entity is <see langword="null"/></item>
		/// <item>The identifier of the specified entity is less than or equal to zero.</item>
		/// </list>
		/// </summary>
		/// <param name="entity">The entity to validate.</param>
		/// <param name="paramName">The name of the parameter that specifies the entity.</param>
		/// <exception cref="T:System.ArgumentNullException">
		/// <paramref name="entity"/> is <see langword="null"/>.
		/// </exception>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// <paramref name="entity.Identifier"/> is less than or equal to zero.
		/// </exception>
		protected void ValidateEntity(EntityBase entity, String paramName)
		{
			// The identifier is checked by default. Use the three-argument overload to skip that
			// check.
			this.ValidateEntity(entity, paramName, true);
		}

		/// <summary>
		/// Validates the specified entity. The following circumstances will cause validation to fail:
		/// <list type="bullet">
		/// <item>The specified entity is <see langword="null"/></item>
		/// <item>The identifier of the specified entity is less than or equal to zero.</item>
		/// </list>
		/// </summary>
		/// <param name="entity">The entity to validate.</param>
		/// <param name="paramName">The name of the parameter that specifies the entity.</param>
		/// <param name="validateIdentifier">if set to <see langword="true"/> [validate identifier].</param>
		/// <exception cref="T:System.ArgumentNullException">
		/// <paramref name="entity"/> is <see langword="null"/>.
		/// </exception>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// <paramref name="entity.Identifier"/> is less than or equal to zero.
		/// </exception>
		protected void ValidateEntity(EntityBase entity, String paramName, Boolean validateIdentifier)
		{
			// The null check comes first, so a null entity reports paramName. A bad identifier is
			// reported under the name "identifier" instead of paramName.
			if (entity == null)
			{
				throw new ArgumentNullException(paramName);
			}
			if (validateIdentifier)
			{
				this.ValidateIdentifier(entity.Identifier);
			}
		}

		/// <summary>
		/// Validates the specified identifier. The following circumstances will cause validation to fail:
		/// <list type="bullet">
		/// <item>The specified identifier is less than or equal to zero.</item>
		/// </list>
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// <paramref name="identifier"/> is less than or equal to zero.
		/// </exception>
		protected void ValidateIdentifier(Int32 identifier)
		{
			// Zero is rejected as well. An entity built with the parameterless constructor, which
			// passes 0, fails here.
			if (identifier <= 0)
			{
				throw new ArgumentOutOfRangeException("identifier", identifier, "An identifier cannot be less than or equal to zero.");
			}
		}
		
		/// <summary>
		/// Validates the specified load span. The following circumstances will cause validation to fail:
		/// <list type="bullet">
		/// <item>The specified load span is <see langword="null"/></item>
		/// </list>
		/// </summary>
		/// <param name="loadSpan">The load span of the entity.</param>
		/// <param name="paramName">The name of the parameter that specifies the load span.</param>
		/// <exception cref="T:System.ArgumentNullException">
		/// <paramref name="loadSpan"/> is <see langword="null"/>.
		/// </exception>
		protected void ValidateLoadSpan(LoadSpanBase loadSpan, String paramName)
		{
			// Only null is rejected. The span's flags and state are not inspected.
			if (loadSpan == null)
			{
				throw new ArgumentNullException(paramName);
			}
		}

		#endregion
	}
}
