/*
 * Holds a service catalog entry's name and position and loads them lazily through
 * ServiceCatalogService.Fill, using the per-field load-span scheme. Getters fetch only for a saved
 * entity outside a load whose field is still NotLoaded. Setters check editability, then mark the
 * field Loaded during a load, or Dirty when it was unloaded or changed.
 */
using System;
using Fenvolia;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated {
	public abstract class ServiceCatalogBase : EntityBase {
		protected string name = string.Empty;
		protected int position = 0;
		private ServiceCatalogLoadSpan loadSpan;

		public ServiceCatalogBase() : this(0) {}

		public ServiceCatalogBase(int identifier) : this(identifier , null) {}

		/// <summary>
		/// Null gives a fresh span built with false; otherwise a new ServiceCatalogLoadSpan is
		/// built from the given one.
		/// </summary>
		public ServiceCatalogBase(int identifier , ServiceCatalogLoadSpan serviceCatalogLoadSpan) : base(identifier) {
			if(serviceCatalogLoadSpan == null) {
				loadSpan = new ServiceCatalogLoadSpan(false);
			}
			else {
				loadSpan = new ServiceCatalogLoadSpan(serviceCatalogLoadSpan);//-V3009 Bug in plugin
			}
		}

		public ServiceCatalogLoadSpan LoadSpan {
			get {
				if(loadSpan == null) {
					loadSpan = new ServiceCatalogLoadSpan(false);
				}

				return loadSpan;
			}
		}

		public virtual string Name {
			get {
				// Fill populates the whole entity, so reading Name may also load Position.
				if(!IsLoading && !this.IsNew && LoadSpan.Name.State == LoadSpanState.NotLoaded) {
					if(!LoadSpan.Name.Load) {
						LogLazyLoad();
						loadSpan.Name.Load = true;
					}

					ServiceCatalogService.Fill((ServiceCatalog) (this));
				}

				return name;
			}

			set {
				VerifyIsEditable();
				// Null becomes empty and the name is trimmed before comparison, so "Main "
				// replacing a loaded "Main" leaves the state Loaded.
				string newValue = (value == null) ? string.Empty : value.Trim();

				if(IsLoading) {
					LoadSpan.Name.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.Name.State == LoadSpanState.NotLoaded || name != newValue) {
					LoadSpan.Name.SetState(LoadSpanState.Dirty);
				}

				name = newValue;
			}
		}

		public virtual int Position {
			get {
				if(!IsLoading && !this.IsNew && LoadSpan.Position.State == LoadSpanState.NotLoaded) {
					if(!LoadSpan.Position.Load) {
						LogLazyLoad();
						loadSpan.Position.Load = true;
					}

					ServiceCatalogService.Fill((ServiceCatalog) (this));
				}

				return position;
			}

			set {
				VerifyIsEditable();
				int newValue = value;

				if(IsLoading) {
					LoadSpan.Position.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.Position.State == LoadSpanState.NotLoaded || position != newValue) {
					LoadSpan.Position.SetState(LoadSpanState.Dirty);
				}

				position = newValue;
			}
		}

		/// <summary>
		/// Stores the caller's span object itself; null throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ServiceCatalogLoadSpan loadSpan) {
			if(loadSpan == null) {
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Only the base state changes, since this entity holds no child entity.
		/// </summary>
		internal override void SetReadOnly() {
			base.SetReadOnly();
		}
	}
}
