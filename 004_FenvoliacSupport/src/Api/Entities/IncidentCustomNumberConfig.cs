/*
 * Converts the incident custom-number settings entity into a serializable API object made of an
 * identifier and four boolean switches. The identifier is copied unconditionally. Each switch is
 * copied only when the entity's LoadSpan requests it or reports a state other than NotLoaded. A
 * switch that isn't copied serializes as false.
 */
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Api.Entities
{
	[DataContract(Namespace = "http://fenvolia.com/")]
	public class IncidentCustomNumberConfig
	{
		#region Explicit conversion

		/// <summary>
		/// The argument is read without a null check, so a null entity throws
		/// NullReferenceException.
		/// </summary>
		public static explicit operator IncidentCustomNumberConfig(Fenvolia.cSupport.Entities.IncidentCustomNumberConfig incidentCustomNumberConfigEntity)
		{
			IncidentCustomNumberConfig apiIncidentCustomNumberConfig = new IncidentCustomNumberConfig();
			apiIncidentCustomNumberConfig.Identifier = incidentCustomNumberConfigEntity.Identifier;
			// All four flags follow the same guard. Example: with Enable's Load false and State
			// NotLoaded, Enable stays false and looks identical to a stored false.
			if (incidentCustomNumberConfigEntity.LoadSpan.Enable.Load || incidentCustomNumberConfigEntity.LoadSpan.Enable.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncidentCustomNumberConfig.Enable = incidentCustomNumberConfigEntity.Enable;
			if (incidentCustomNumberConfigEntity.LoadSpan.AutoGenerate.Load || incidentCustomNumberConfigEntity.LoadSpan.AutoGenerate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncidentCustomNumberConfig.AutoGenerate = incidentCustomNumberConfigEntity.AutoGenerate;
			if (incidentCustomNumberConfigEntity.LoadSpan.RequireOnSave.Load || incidentCustomNumberConfigEntity.LoadSpan.RequireOnSave.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncidentCustomNumberConfig.RequireOnSave = incidentCustomNumberConfigEntity.RequireOnSave;
			if (incidentCustomNumberConfigEntity.LoadSpan.ReadOnlyOnceSaved.Load || incidentCustomNumberConfigEntity.LoadSpan.ReadOnlyOnceSaved.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncidentCustomNumberConfig.ReadOnlyOnceSaved = incidentCustomNumberConfigEntity.ReadOnlyOnceSaved;

			return apiIncidentCustomNumberConfig;
		}

		#endregion

		#region Fields and accessors

		private int _identifier;
		[DataMember]
		public int Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}
		
		/// <summary>
		/// Plain bool fields with no initializer, so every unloaded switch defaults to false.
		/// </summary>
		private bool _enable;
		[DataMember]
		public bool Enable
		{
			get { return _enable; }
			set { _enable = value; }
		}

		private bool _autoGenerate;
		[DataMember]
		public bool AutoGenerate
		{
			get { return _autoGenerate; }
			set { _autoGenerate = value; }
		}

		private bool _requireOnSave;
		[DataMember]
		public bool RequireOnSave
		{
			get { return _requireOnSave; }
			set { _requireOnSave = value; }
		}

		private bool _readOnlyOnceSaved;
		[DataMember]
		public bool ReadOnlyOnceSaved
		{
			get { return _readOnlyOnceSaved; }
			set { _readOnlyOnceSaved = value; }
		}

		#endregion
	}
}
