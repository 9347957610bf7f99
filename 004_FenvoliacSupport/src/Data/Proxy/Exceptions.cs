using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Summary description for IncidentConstraintException.
	/// </summary>
	public class IncidentConstraintException : FenvoliaConstraintException
	{
		/// <summary>
		/// These types add no members and pass both constructors straight to
		/// FenvoliaConstraintException. They differ only in type, so a catch block can pick one
		/// area's constraint failures.
		/// </summary>
		public IncidentConstraintException()
			: base() { ; }

		/// <summary>
		/// The message is handed to the base type unchanged.
		/// </summary>
		public IncidentConstraintException(string message)
			: base(message) { ; }
	}

	public class CustomerConstraintException : FenvoliaConstraintException
	{
		public CustomerConstraintException()
			: base() { ; }

		public CustomerConstraintException(string message)
			: base(message) { ; }
	}

	public class CategoryConstraintException : FenvoliaConstraintException
	{
		public CategoryConstraintException()
			: base() { ; }

		public CategoryConstraintException(string message)
			: base(message) { ; }
	}

	public class AssetConstraintException : FenvoliaConstraintException
	{
		public AssetConstraintException()
			: base() { ; }

		public AssetConstraintException(string message)
			: base(message) { ; }
	}
	public class RepConstraintException : FenvoliaConstraintException
	{
		public RepConstraintException()
			: base() { ; }

		public RepConstraintException(string message)
			: base(message) { ; }
	}

	public class RepSkillsConstraintException : FenvoliaConstraintException
	{
		public RepSkillsConstraintException()
			: base() { ; }

		public RepSkillsConstraintException(string message)
			: base(message) { ; }
	}

	/// <summary>
	/// Summary description for IncidentTemplateConstraintException.
	/// </summary>
	public class IncidentTemplateConstraintException : FenvoliaConstraintException
	{
		public IncidentTemplateConstraintException()
			: base() { ; }

		public IncidentTemplateConstraintException(string message)
			: base(message) { ; }
	}

	/// <summary>
	/// Summary description for KnowledgeConstraintException.
	/// </summary>
	public class KnowledgeConstraintException : FenvoliaConstraintException
	{
		public KnowledgeConstraintException()
			: base() { ; }

		public KnowledgeConstraintException(string message)
			: base(message) { ; }
	}


	/// <summary>
	/// Summary description for ConfigEUDConstraintException.
	/// </summary>
	public class ConfigEUDConstraintException : FenvoliaConstraintException
	{
		public ConfigEUDConstraintException()
			: base() { ; }

		public ConfigEUDConstraintException(string message)
			: base(message) { ; }
	}

	/// <summary>
	/// Summary description for ConfigConstraintException.
	/// </summary>
	public class ConfigConstraintException : FenvoliaConstraintException
	{
		public ConfigConstraintException()
			: base() { ; }

		public ConfigConstraintException(string message)
			: base(message) { ; }
	}

	/// <summary>
	/// Same pattern as the types above: the constructors hold no logic of their own.
	/// </summary>
	public class IncidentHistoryConstraintException : FenvoliaConstraintException
	{
		public IncidentHistoryConstraintException()
			: base() { ; }

		public IncidentHistoryConstraintException(string message)
			: base(message) { ; }
	}
}
