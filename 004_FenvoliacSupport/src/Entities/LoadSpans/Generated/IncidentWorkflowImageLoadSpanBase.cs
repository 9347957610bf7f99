/*
 * Describes which IncidentWorkflowImage columns a query should fetch, and whether to follow the
 * related Incident, as one LoadSpanProperty flag per column plus a nested IncidentLoadSpan. Each
 * flag object and the child span are created lazily by their getters, so any read may allocate
 * one, including the reads inside LoadProperties, IsBaseDirty, Merge and LoadAllProperties. The
 * copy constructor clones the flags, Merge unions another span's flags into this one and then
 * takes that span's states, and LoadAllProperties switches every flag on.
 */
using System;
using System.Linq;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Contains information about what data to load when retrieving a <see cref="IncidentWorkflowImage"/> instance from
	/// the database.
	/// </summary>
	public abstract class IncidentWorkflowImageLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// Each holder stays null until its getter first runs; all other code in this class goes
		/// through the getters. The one exception is the copy constructor, which assigns incident
		/// directly.
		/// </summary>
		private LoadSpanProperty createdDate;
		private LoadSpanProperty compleatedDate;
		private LoadSpanProperty imageMimeType;
		private LoadSpanProperty imageData;
		private LoadSpanProperty image;
		private IncidentLoadSpan incident;

		/// <summary>
		/// Copies only Load flags, not State values; chaining to this(false, null) means the copy
		/// has no instantiating span.
		/// </summary>
		protected IncidentWorkflowImageLoadSpanBase(IncidentWorkflowImageLoadSpanBase loadSpan)
			: this(false, null)
		{
			Load = loadSpan.Load;
			CreatedDate.Load = loadSpan.CreatedDate.Load;
			CompleatedDate.Load = loadSpan.CompleatedDate.Load;
			ImageMimeType.Load = loadSpan.ImageMimeType.Load;
			ImageData.Load = loadSpan.ImageData.Load;
			Image.Load = loadSpan.Image.Load;
			// Incident is deep-copied only when the source enables it. Otherwise incident stays
			// null, and a fresh span owned by this instance is built on first access. The check
			// itself creates an IncidentLoadSpan on the source if it had none.
			if (loadSpan.Incident.Load)
				incident = new IncidentLoadSpan(loadSpan.Incident);
		}

		protected IncidentWorkflowImageLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		public LoadSpanProperty CreatedDate
		{
			get
			{
				if (createdDate == null)
					createdDate = new LoadSpanProperty(this);
				return createdDate;
			}
		}

		public LoadSpanProperty CompleatedDate
		{
			get
			{
				if (compleatedDate == null)
					compleatedDate = new LoadSpanProperty(this);
				return compleatedDate;
			}
		}

		public LoadSpanProperty ImageMimeType
		{
			get
			{
				if (imageMimeType == null)
					imageMimeType = new LoadSpanProperty(this);
				return imageMimeType;
			}
		}

		public LoadSpanProperty ImageData
		{
			get
			{
				if (imageData == null)
					imageData = new LoadSpanProperty(this);
				return imageData;
			}
		}

		public LoadSpanProperty Image
		{
			get
			{
				if (image == null)
					image = new LoadSpanProperty(this);
				return image;
			}
		}

		/// <summary>
		/// Unlike the column flags, the child span is built with loadAllProperties false and with
		/// this instance passed as its instantiating span.
		/// </summary>
		public IncidentLoadSpan Incident
		{
			get 
			{
				if (incident == null)
					incident = new IncidentLoadSpan(false, this);
				return incident;
			}
		}

		/// <summary>
		/// Short-circuit OR: it returns at the first enabled flag, so only the getters up to that
		/// flag run. Example: with only ImageMimeType on, CreatedDate, CompleatedDate and
		/// ImageMimeType are read, and Image and Incident are never touched.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return
					CreatedDate.Load
					|| CompleatedDate.Load
					|| ImageMimeType.Load
					|| ImageData.Load
					|| Image.Load
					|| Incident.Load
				;
			}
		}

		internal bool IsBaseDirty
		{
			get 
			{
				return
					CreatedDate.State.Equals(LoadSpanState.Dirty)
					|| CompleatedDate.State.Equals(LoadSpanState.Dirty)
					|| ImageMimeType.State.Equals(LoadSpanState.Dirty)
					|| ImageData.State.Equals(LoadSpanState.Dirty)
					|| Image.State.Equals(LoadSpanState.Dirty)
					|| Incident.State.Equals(LoadSpanState.Dirty)
				;
			}
		}

		/// <summary>
		/// A union of load requests, so merging never turns loading off. Example: CreatedDate off
		/// here and on in the argument ends on; on here and off there stays on. The Incident child
		/// is merged only when the argument asks for it. Every State, Incident's included, is still
		/// copied from the argument afterwards.
		/// </summary>
		internal virtual void Merge(IncidentWorkflowImageLoadSpan loadSpan)
		{
			CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
			CompleatedDate.Load = CompleatedDate.Load || loadSpan.CompleatedDate.Load;
			ImageMimeType.Load = ImageMimeType.Load || loadSpan.ImageMimeType.Load;
			ImageData.Load = ImageData.Load || loadSpan.ImageData.Load;
			Image.Load = Image.Load || loadSpan.Image.Load;
			if (loadSpan.Incident.Load)
				Incident.Merge(loadSpan.Incident);

			CreatedDate.SetState(loadSpan.CreatedDate.State);
			CompleatedDate.SetState(loadSpan.CompleatedDate.State);
			ImageMimeType.SetState(loadSpan.ImageMimeType.State);
			ImageData.SetState(loadSpan.ImageData.State);
			Image.SetState(loadSpan.Image.State);
			Incident.SetState(loadSpan.Incident.State);
		}

		/// <summary>
		/// Sets flags on this level only. The Incident child gets its Load set, but this method
		/// does not set the child's own column flags.
		/// </summary>
		public override void LoadAllProperties()
		{
			CreatedDate.Load = true;
			CompleatedDate.Load = true;
			ImageMimeType.Load = true;
			ImageData.Load = true;
			Image.Load = true;
			Incident.Load = true;
		}
	}
}
