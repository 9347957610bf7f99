using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
		/// <summary>
		/// BuiltServiceCatalogEntryBase is an abstract base class for BuiltServiceCatalogEntryBase.
		/// </summary>
		public abstract class BuiltServiceCatalogEntryBase : EntityBase
		{
				/// <summary>
				/// Constructor for an existing BuiltServiceCatalogEntry.
				/// </summary>
				public BuiltServiceCatalogEntryBase() : this(0)
				{
				}

				/// <summary>
				/// Constructor for a BuiltServiceCatalogEntry.
				/// </summary>
				/// <param name="identifier">The identifier for this BuiltServiceCatalogEntry.</param>
				public BuiltServiceCatalogEntryBase(int identifier) : this(identifier, null)
				{
				}

				/// <summary>
				/// Strings start empty, and the setters keep them non-null and trimmed. The cost
				/// starts at zero.
				/// </summary>
				protected string name = string.Empty;
				protected decimal associatedCost = 0.00m;
				protected bool isPlaceHolder;
				protected string selectedTemplateProductIds = string.Empty;
				protected string link = string.Empty;
				protected Change change;
				protected Purchase purchase;
				protected ServiceCatalog serviceCatalog;
				protected BuiltServiceCatalogEntry parent;
				protected ConfigurationItem configurationItem;
				protected ChangeTemplate changeTemplate;
				protected PurchaseTemplate purchaseTemplate;

				/// <summary>
				/// Holds the per-field state (NotLoaded, Loaded, Dirty) and the Load request flag
				/// that drive lazy loading and change tracking.
				/// </summary>
				private BuiltServiceCatalogEntryLoadSpan loadSpan;

				/// <summary>
				/// Constructor for existing BuiltServiceCatalogEntry based on load span.
				/// </summary>
				public BuiltServiceCatalogEntryBase(int identifier, BuiltServiceCatalogEntryLoadSpan builtServiceCatalogEntryLoadSpan) : base(identifier)
				{
						if (builtServiceCatalogEntryLoadSpan == null)
						{
								loadSpan = new BuiltServiceCatalogEntryLoadSpan(false);
								return;
						}

						// A new span is built from the one passed in, so this entry never holds
						// the caller's instance. Unlike SetLoadSpan, it shares no span with the
						// caller.
						loadSpan = new BuiltServiceCatalogEntryLoadSpan(builtServiceCatalogEntryLoadSpan);
				}

				/// <summary>
				/// Gets the load span for this object.
				/// </summary>
				public BuiltServiceCatalogEntryLoadSpan LoadSpan
				{
						get
						{
								// Keeps the property from ever returning null, even though every
								// constructor already assigns the field.
								if (loadSpan == null)
								{
										loadSpan = new BuiltServiceCatalogEntryLoadSpan(false);
								}

								return loadSpan;
						}
				}

				/// <summary>
				/// The free-form name of this built service catalog entry
				/// </summary>
				public virtual string Name
				{
						get
						{
								// New entities and entities in the middle of a fill never trigger
								// a fill. Otherwise a getter called from inside Fill could start
								// another Fill.
								if (!IsLoading && !IsNew)
								{
										if (LoadSpan.Name.State == LoadSpanState.NotLoaded)
										{
												// The Load flag is set before Fill so that Fill also
												// fetches this field. The lazy load is logged only
												// when the field had not already been requested in
												// the span.
												if (!LoadSpan.Name.Load)
												{
														LogLazyLoad();
														loadSpan.Name.Load = true;
												}

												// Fill loads the whole entity, not just this field.
												// The cast means only BuiltServiceCatalogEntry
												// instances can take this path; any other subclass
												// gets an InvalidCastException.
												BuiltServiceCatalogEntryService.Fill((BuiltServiceCatalogEntry)this);
										}
								}

								return name;
						}
						set
						{
								// This runs first, ahead of any change to the value or its load
								// state.
								VerifyIsEditable();
								// Null becomes empty and whitespace is trimmed before comparing.
								// If the loaded name is "abc", assigning " abc " leaves the state
								// unchanged.
								var value2 = value == null ? string.Empty : value.Trim();

								// Values assigned while the entity is being filled are marked
								// Loaded, not Dirty, so data read from the store never counts as
								// an edit.
								if (IsLoading)
								{
										LoadSpan.Name.SetState(LoadSpanState.Loaded);
								}
								else if (LoadSpan.Name.State == LoadSpanState.NotLoaded || name != value2)
								{
										// A field that was never loaded is marked Dirty even when
										// the new value equals the default in the field. Its
										// stored value is unknown, so any write counts as a
										// change.
										LoadSpan.Name.SetState(LoadSpanState.Dirty);
								}

								name = value2;
						}
				}

				/// <summary>
				/// The cost per month associated with the built service catalog entry
				/// </summary>
				public virtual decimal AssociatedCost
				{
						get
						{
								if (!IsLoading && !IsNew)
								{
										if (LoadSpan.AssociatedCost.State == LoadSpanState.NotLoaded)
										{
												if (!LoadSpan.AssociatedCost.Load)
												{
														LogLazyLoad();
														loadSpan.AssociatedCost.Load = true;
												}

												BuiltServiceCatalogEntryService.Fill((BuiltServiceCatalogEntry)this);
										}
								}

								return associatedCost;
						}
						set
						{
								VerifyIsEditable();
								// Decimal equality compares values, not scale. Assigning 10.00m
								// over a loaded 10.0m does not mark the field Dirty.
								var value2 = value;

								if (IsLoading)
								{
										LoadSpan.AssociatedCost.SetState(LoadSpanState.Loaded);
								}
								else if (LoadSpan.AssociatedCost.State == LoadSpanState.NotLoaded || associatedCost != value2)
								{
										LoadSpan.AssociatedCost.SetState(LoadSpanState.Dirty);
								}

								associatedCost = value2;
						}
				}

				/// <summary>
				/// Indicates whether or not this entity is a placeholder for sections which have not been created via the user interface (i.e., Adaptive Workflow).
				/// </summary>
				public virtual bool IsPlaceHolder
				{
						get
						{
								if (!IsLoading && !IsNew)
								{
										if (LoadSpan.IsPlaceHolder.State == LoadSpanState.NotLoaded)
										{
												if (!LoadSpan.IsPlaceHolder.Load)
												{
														LogLazyLoad();
														loadSpan.IsPlaceHolder.Load = true;
												}

												BuiltServiceCatalogEntryService.Fill((BuiltServiceCatalogEntry)this);
										}
								}

								return isPlaceHolder;
						}
						set
						{
								VerifyIsEditable();
								var value2 = value;

								if (IsLoading)
								{
										LoadSpan.IsPlaceHolder.SetState(LoadSpanState.Loaded);
								}
								else if (LoadSpan.IsPlaceHolder.State == LoadSpanState.NotLoaded || isPlaceHolder != value2)
								{
										LoadSpan.IsPlaceHolder.SetState(LoadSpanState.Dirty);
								}

								isPlaceHolder = value2;
						}
				}

				/// <summary>
				/// A comma-delimited string to indicate selected product IDs
				/// </summary>
				public virtual string SelectedTemplateProductIds
				{
						get
						{
								if (!IsLoading && !IsNew)
								{
										if (LoadSpan.SelectedTemplateProductIds.State == LoadSpanState.NotLoaded)
										{
												if (!LoadSpan.SelectedTemplateProductIds.Load)
												{
														LogLazyLoad();
														loadSpan.SelectedTemplateProductIds.Load = true;
												}

												BuiltServiceCatalogEntryService.Fill((BuiltServiceCatalogEntry)this);
										}
								}

								return selectedTemplateProductIds;
						}
						set
						{
								VerifyIsEditable();
								// As with Name, null becomes empty and trimming happens before
								// comparing. Other whitespace inside the list is kept as given.
								var value2 = value == null ? string.Empty : value.Trim();

								if (IsLoading)
								{
										LoadSpan.SelectedTemplateProductIds.SetState(LoadSpanState.Loaded);
								}
								else if (LoadSpan.SelectedTemplateProductIds.State == LoadSpanState.NotLoaded || selectedTemplateProductIds != value2)
								{
										LoadSpan.SelectedTemplateProductIds.SetState(LoadSpanState.Dirty);
								}

								selectedTemplateProductIds = value2;
						}
				}

				/// <summary>
				/// Link to this built service catalog entry or where it could be referenced.
				/// </summary>
				public virtual string Link
				{
						get
						{
								if (!IsLoading && !IsNew)
								{
										if (LoadSpan.Link.State == LoadSpanState.NotLoaded)
										{
												if (!LoadSpan.Link.Load)
												{
														LogLazyLoad();
														loadSpan.Link.Load = true;
												}

												BuiltServiceCatalogEntryService.Fill((BuiltServiceCatalogEntry)this);
										}
								}

								return link;
						}
						set
						{
								VerifyIsEditable();
								// As with Name, null becomes empty and trimming happens before
								// comparing.
								var value2 = value == null ? string.Empty : value.Trim();

								if (IsLoading)
								{
										LoadSpan.Link.SetState(LoadSpanState.Loaded);
								}
								else if (LoadSpan.Link.State == LoadSpanState.NotLoaded || link != value2)
								{
										LoadSpan.Link.SetState(LoadSpanState.Dirty);
								}

								link = value2;
						}
				}

				/// <summary>
				/// Gets and sets the Change object for this BuiltServiceCatalogEntry.
				/// </summary>
				public virtual Change Change
				{
						get
						{
								if (!IsLoading && !IsNew)
								{
										if (LoadSpan.Change.State == LoadSpanState.NotLoaded)
										{
												if (!LoadSpan.Change.Load)
												{
														LogLazyLoad();
														LoadSpan.Change.Load = true;
												}

												BuiltServiceCatalogEntryService.Fill((BuiltServiceCatalogEntry)this);
										}
								}

								// This getter never returns null. When nothing is set or loaded,
								// it returns an empty read-only Change attached to this entry's
								// sub-span. This also happens after the setter was given null.
								if (change == null)
								{
										change = new Change();
										// The new object's span is merged into the sub-span before
										// the object switches to it, so its settings are kept in
										// the shared span.
										LoadSpan.Change.Merge(change.LoadSpan);
										change.SetLoadSpan(LoadSpan.Change);
										change.SetReadOnly(); // a child of Load cannot be directly modified as it must go through its parent.
								}

								return change;
						}
						set
						{
								VerifyIsEditable();
								var value2 = value;

								if (IsLoading)
								{
										LoadSpan.Change.SetState(LoadSpanState.Loaded);
								}
								else if (LoadSpan.Change.State == LoadSpanState.NotLoaded || change != value2)
								{
										LoadSpan.Change.SetState(LoadSpanState.Dirty);
								}

								// Null is stored as given and is not replaced here. The next get
								// substitutes an empty placeholder object.
								change = value2;

								if (change != null)
								{
										// The merge is skipped when the object already uses this
										// entry's sub-span, so a span is never merged into itself.
										if (change.LoadSpan != LoadSpan.Change)
										{
												LoadSpan.Change.Merge(change.LoadSpan);
												change.SetLoadSpan(LoadSpan.Change);
										}

										// The assigned object becomes read-only even though the
										// caller still holds it. Later edits must go through this
										// entry.
										change.SetReadOnly(); // a child of Load cannot be directly modified as it must go through its parent.
								}
						}
				}

				/// <summary>
				/// Gets and sets the Purchase object for this BuiltServiceCatalogEntry.
				/// </summary>
				public virtual Purchase Purchase
				{
						get
						{
								if (!IsLoading && !IsNew)
								{
										if (LoadSpan.Purchase.State == LoadSpanState.NotLoaded)
										{
												if (!LoadSpan.Purchase.Load)
												{
														LogLazyLoad();
														LoadSpan.Purchase.Load = true;
												}

												BuiltServiceCatalogEntryService.Fill((BuiltServiceCatalogEntry)this);
										}
								}

								// As with Change, an empty read-only Purchase stands in for null.
								if (purchase == null)
								{
										purchase = new Purchase();
										LoadSpan.Purchase.Merge(purchase.LoadSpan);
										purchase.SetLoadSpan(LoadSpan.Purchase);
										purchase.SetReadOnly(); // a child of Load cannot be directly modified as it must go through its parent.
								}

								return purchase;
						}
						set
						{
								VerifyIsEditable();
								var value2 = value;

								if (IsLoading)
								{
										LoadSpan.Purchase.SetState(LoadSpanState.Loaded);
								}
								else if (LoadSpan.Purchase.State == LoadSpanState.NotLoaded || purchase != value2)
								{
										LoadSpan.Purchase.SetState(LoadSpanState.Dirty);
								}

								purchase = value2;

								if (purchase != null)
								{
										if (purchase.LoadSpan != LoadSpan.Purchase)
										{
												LoadSpan.Purchase.Merge(purchase.LoadSpan);
												purchase.SetLoadSpan(LoadSpan.Purchase);
										}

										purchase.SetReadOnly(); // a child of Load cannot be directly modified as it must go through its parent.
								}
						}
				}

				/// <summary>
				/// Gets and sets the ServiceCatalog object for this BuiltServiceCatalogEntry.
				/// </summary>
				public virtual ServiceCatalog ServiceCatalog
				{
						get
						{
								if (!IsLoading && !IsNew)
								{
										if (LoadSpan.ServiceCatalog.State == LoadSpanState.NotLoaded)
										{
												if (!LoadSpan.ServiceCatalog.Load)
												{
														LogLazyLoad();
														LoadSpan.ServiceCatalog.Load = true;
												}

												BuiltServiceCatalogEntryService.Fill((BuiltServiceCatalogEntry)this);
										}
								}

								// As with Change, an empty read-only ServiceCatalog stands in for
								// null.
								if (serviceCatalog == null)
								{
										serviceCatalog = new ServiceCatalog();
										LoadSpan.ServiceCatalog.Merge(serviceCatalog.LoadSpan);
										serviceCatalog.SetLoadSpan(LoadSpan.ServiceCatalog);
										serviceCatalog.SetReadOnly(); // a child of Load cannot be directly modified as it must go through its parent.
								}

								return serviceCatalog;
						}
						set
						{
								VerifyIsEditable();
								var value2 = value;

								if (IsLoading)
								{
										LoadSpan.ServiceCatalog.SetState(LoadSpanState.Loaded);
								}
								else if (LoadSpan.ServiceCatalog.State == LoadSpanState.NotLoaded || serviceCatalog != value2)
								{
										LoadSpan.ServiceCatalog.SetState(LoadSpanState.Dirty);
								}

								serviceCatalog = value2;

								if (serviceCatalog != null)
								{
										if (serviceCatalog.LoadSpan != LoadSpan.ServiceCatalog)
										{
												LoadSpan.ServiceCatalog.Merge(serviceCatalog.LoadSpan);
												serviceCatalog.SetLoadSpan(LoadSpan.ServiceCatalog);
										}

										serviceCatalog.SetReadOnly(); // a child of Load cannot be directly modified as it must go through its parent.
								}
						}
				}

				/// <summary>
				/// Gets and sets the Parent object for this BuiltServiceCatalogEntry.
				/// </summary>
				public virtual BuiltServiceCatalogEntry Parent
				{
						get
						{
								if (!IsLoading && !IsNew)
								{
										if (LoadSpan.Parent.State == LoadSpanState.NotLoaded)
										{
												if (!LoadSpan.Parent.Load)
												{
														LogLazyLoad();
														LoadSpan.Parent.Load = true;
												}

												BuiltServiceCatalogEntryService.Fill((BuiltServiceCatalogEntry)this);
										}
								}

								// As with Change, an empty read-only entry stands in for a missing
								// parent. Its span is this entry's Parent sub-span.
								if (parent == null)
								{
										parent = new BuiltServiceCatalogEntry();
										LoadSpan.Parent.Merge(parent.LoadSpan);
										parent.SetLoadSpan(LoadSpan.Parent);
										parent.SetReadOnly(); // a child of Load cannot be directly modified as it must go through its parent.
								}

								return parent;
						}
						set
						{
								VerifyIsEditable();
								var value2 = value;

								if (IsLoading)
								{
										LoadSpan.Parent.SetState(LoadSpanState.Loaded);
								}
								else if (LoadSpan.Parent.State == LoadSpanState.NotLoaded || parent != value2)
								{
										LoadSpan.Parent.SetState(LoadSpanState.Dirty);
								}

								parent = value2;

								if (parent != null)
								{
										if (parent.LoadSpan != LoadSpan.Parent)
										{
												LoadSpan.Parent.Merge(parent.LoadSpan);
												parent.SetLoadSpan(LoadSpan.Parent);
										}

										parent.SetReadOnly(); // a child of Load cannot be directly modified as it must go through its parent.
								}
						}
				}

				/// <summary>
				/// Gets and sets the ConfigurationItem object for this BuiltServiceCatalogEntry.
				/// </summary>
				public virtual ConfigurationItem ConfigurationItem
				{
						get
						{
								if (!IsLoading && !IsNew)
								{
										if (LoadSpan.ConfigurationItem.State == LoadSpanState.NotLoaded)
										{
												if (!LoadSpan.ConfigurationItem.Load)
												{
														LogLazyLoad();
														LoadSpan.ConfigurationItem.Load = true;
												}

												BuiltServiceCatalogEntryService.Fill((BuiltServiceCatalogEntry)this);
										}
								}

								// As with Change, an empty read-only ConfigurationItem stands in
								// for null.
								if (configurationItem == null)
								{
										configurationItem = new ConfigurationItem();
										LoadSpan.ConfigurationItem.Merge(configurationItem.LoadSpan);
										configurationItem.SetLoadSpan(LoadSpan.ConfigurationItem);
										configurationItem.SetReadOnly(); // a child of Load cannot be directly modified as it must go through its parent.
								}

								return configurationItem;
						}
						set
						{
								VerifyIsEditable();
								var value2 = value;

								if (IsLoading)
								{
										LoadSpan.ConfigurationItem.SetState(LoadSpanState.Loaded);
								}
								else if (LoadSpan.ConfigurationItem.State == LoadSpanState.NotLoaded || configurationItem != value2)
								{
										LoadSpan.ConfigurationItem.SetState(LoadSpanState.Dirty);
								}

								configurationItem = value2;

								if (configurationItem != null)
								{
										if (configurationItem.LoadSpan != LoadSpan.ConfigurationItem)
										{
												LoadSpan.ConfigurationItem.Merge(configurationItem.LoadSpan);
												configurationItem.SetLoadSpan(LoadSpan.ConfigurationItem);
										}

										configurationItem.SetReadOnly(); // a child of Load cannot be directly modified as it must go through its parent.
								}
						}
				}

				/// <summary>
				/// Gets and sets the ChangeTemplate object for this BuiltServiceCatalogEntry.
				/// </summary>
				public virtual ChangeTemplate ChangeTemplate
				{
						get
						{
								if (!IsLoading && !IsNew)
								{
										if (LoadSpan.ChangeTemplate.State == LoadSpanState.NotLoaded)
										{
												if (!LoadSpan.ChangeTemplate.Load)
												{
														LogLazyLoad();
														LoadSpan.ChangeTemplate.Load = true;
												}

												BuiltServiceCatalogEntryService.Fill((BuiltServiceCatalogEntry)this);
										}
								}

								// As with Change, an empty read-only ChangeTemplate stands in for
								// null.
								if (changeTemplate == null)
								{
										changeTemplate = new ChangeTemplate();
										LoadSpan.ChangeTemplate.Merge(changeTemplate.LoadSpan);
										changeTemplate.SetLoadSpan(LoadSpan.ChangeTemplate);
										changeTemplate.SetReadOnly(); // a child of Load cannot be directly modified as it must go through its parent.
								}

								return changeTemplate;
						}
						set
						{
								VerifyIsEditable();
								var value2 = value;

								if (IsLoading)
								{
										LoadSpan.ChangeTemplate.SetState(LoadSpanState.Loaded);
								}
								else if (LoadSpan.ChangeTemplate.State == LoadSpanState.NotLoaded || changeTemplate != value2)
								{
										LoadSpan.ChangeTemplate.SetState(LoadSpanState.Dirty);
								}

								changeTemplate = value2;

								if (changeTemplate != null)
								{
										if (changeTemplate.LoadSpan != LoadSpan.ChangeTemplate)
										{
												LoadSpan.ChangeTemplate.Merge(changeTemplate.LoadSpan);
												changeTemplate.SetLoadSpan(LoadSpan.ChangeTemplate);
										}

										changeTemplate.SetReadOnly(); // a child of Load cannot be directly modified as it must go through its parent.
								}
						}
				}

				/// <summary>
				/// Gets and sets the PurchaseTemplate object for this BuiltServiceCatalogEntry.
				/// </summary>
				public virtual PurchaseTemplate PurchaseTemplate
				{
						get
						{
								if (!IsLoading && !IsNew)
								{
										if (LoadSpan.PurchaseTemplate.State == LoadSpanState.NotLoaded)
										{
												if (!LoadSpan.PurchaseTemplate.Load)
												{
														LogLazyLoad();
														LoadSpan.PurchaseTemplate.Load = true;
												}

												BuiltServiceCatalogEntryService.Fill((BuiltServiceCatalogEntry)this);
										}
								}

								// As with Change, an empty read-only PurchaseTemplate stands in
								// for null.
								if (purchaseTemplate == null)
								{
										purchaseTemplate = new PurchaseTemplate();
										LoadSpan.PurchaseTemplate.Merge(purchaseTemplate.LoadSpan);
										purchaseTemplate.SetLoadSpan(LoadSpan.PurchaseTemplate);
										purchaseTemplate.SetReadOnly(); // a child of Load cannot be directly modified as it must go through its parent.
								}

								return purchaseTemplate;
						}
						set
						{
								VerifyIsEditable();
								var value2 = value;

								if (IsLoading)
								{
										LoadSpan.PurchaseTemplate.SetState(LoadSpanState.Loaded);
								}
								else if (LoadSpan.PurchaseTemplate.State == LoadSpanState.NotLoaded || purchaseTemplate != value2)
								{
										LoadSpan.PurchaseTemplate.SetState(LoadSpanState.Dirty);
								}

								purchaseTemplate = value2;

								if (purchaseTemplate != null)
								{
										if (purchaseTemplate.LoadSpan != LoadSpan.PurchaseTemplate)
										{
												LoadSpan.PurchaseTemplate.Merge(purchaseTemplate.LoadSpan);
												purchaseTemplate.SetLoadSpan(LoadSpan.PurchaseTemplate);
										}

										purchaseTemplate.SetReadOnly(); // a child of Load cannot be directly modified as it must go through its parent.
								}
						}
				}

				/// <summary>
				/// Unlike the constructor, this stores the given instance itself. The owning entity
				/// calls it so that this entry and the owner's sub-span are one object. Null is
				/// rejected because every getter and setter reads the span.
				/// </summary>
				internal void SetLoadSpan(BuiltServiceCatalogEntryLoadSpan loadSpan)
				{
						if (loadSpan == null)
						{
								throw new ArgumentNullException("loadSpan");
						}

						this.loadSpan = loadSpan;
				}

				/// <summary>
				/// Only related objects already held are marked here. Ones created later by a
				/// getter mark themselves read-only when they are made.
				/// </summary>
				internal override void SetReadOnly()
				{
						base.SetReadOnly();

						if (change != null)
						{
								change.SetReadOnly();
						}

						if (purchase != null)
						{
								purchase.SetReadOnly();
						}

						if (serviceCatalog != null)
						{
								serviceCatalog.SetReadOnly();
						}

						if (parent != null)
						{
								parent.SetReadOnly();
						}

						if (configurationItem != null)
						{
								configurationItem.SetReadOnly();
						}

						if (changeTemplate != null)
						{
								changeTemplate.SetReadOnly();
						}

						if (purchaseTemplate != null)
						{
								purchaseTemplate.SetReadOnly();
						}
				}
		}
}
