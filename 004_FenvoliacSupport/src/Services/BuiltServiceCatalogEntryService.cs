/*
 * Builds, loads, saves and deletes built service catalog entries, and turns them into change and
 * purchase requests. OrderServices walks each ordered entry tree depth first through
 * EvaluateAndSaveService. For every change or purchase entry whose ServiceCatalogEntryDependencies
 * list is empty, that method creates the request, and it stores every built entry with its
 * children, dependency and parent links, notifications and audit history, each level in its own
 * transaction. Entries that have dependencies are stored without a request. Later,
 * EvaluateDependents takes a change or purchase, finds the built entry holding it, creates the
 * requests of dependents whose dependencies are all closed, and records the links through
 * SaveDependencyOpeningHistoryEntry. Get, Fill and Save drive the provider by the entity's load
 * span, reading or writing only the parts it marks.
 */
namespace Fenvolia.cSupport.Services {
    
    
    /// <summary>
    /// Represents a specific BuiltServiceCatalogEntry.
    /// </summary>
    public class BuiltServiceCatalogEntryService : ServiceBase {
        
        /// <summary>
        /// The private constructor stops instances being made; every member of the class is static
        /// and is called through the type.
        /// </summary>
        private BuiltServiceCatalogEntryService() {
        }
        
        /// <summary>
        /// Gets a BuiltServiceCatalogEntry entity based on the specified identifier.
        /// </summary>
        /// <param name="identifier">An integer value containing a valid identifier of an existing entry.</param>
        /// <param name="loadSpan">A collection of the properties of the entity that will be loaded from the database.</param>
        /// <returns>An entity based on the specified identifier.</returns>
        public static Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.BuiltServiceCatalogEntryLoadSpan loadSpan) {
            // Both arguments are validated before any provider is created, so an invalid
            // identifier or span throws from ServiceBase without a provider being opened.
            ServiceBase.ValidateIdentifier(identifier);
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry returnValue = null;
            // The provider is disposed as soon as the entity is read. The single references and
            // collections below are then filled by separate service calls, each made after this
            // using block has ended.
            using (Fenvolia.cSupport.Providers.BuiltServiceCatalogEntryProvider provider = new Fenvolia.cSupport.Providers.BuiltServiceCatalogEntryProvider()) {
                returnValue = provider.Get(identifier, loadSpan);
            }
            // A reference is filled only when three things hold: its span slot reports Loaded, the
            // referenced entity is not new, and its span asks for properties. For example, a
            // Change slot that is Loaded but whose Change has IsNew true is left as the object the
            // provider returned. The same three-part test repeats for the other six references.
            if (((returnValue.LoadSpan.Change.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded) 
                        && (!returnValue.Change.IsNew && returnValue.LoadSpan.Change.LoadProperties))) {
                ChangeService.Fill(returnValue.Change);
            }
            if (((returnValue.LoadSpan.Purchase.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded) 
                        && (!returnValue.Purchase.IsNew && returnValue.LoadSpan.Purchase.LoadProperties))) {
                PurchaseService.Fill(returnValue.Purchase);
            }
            if (((returnValue.LoadSpan.ServiceCatalog.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded) 
                        && (!returnValue.ServiceCatalog.IsNew && returnValue.LoadSpan.ServiceCatalog.LoadProperties))) {
                ServiceCatalogService.Fill(returnValue.ServiceCatalog);
            }
            if (((returnValue.LoadSpan.Parent.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded) 
                        && (!returnValue.Parent.IsNew && returnValue.LoadSpan.Parent.LoadProperties))) {
                // Parent is of this same type, so this calls this class's own Fill, which may in
                // turn load the parent's collections according to the parent's own span.
                Fill(returnValue.Parent);
            }
            if (((returnValue.LoadSpan.ConfigurationItem.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded) 
                        && (!returnValue.ConfigurationItem.IsNew && returnValue.LoadSpan.ConfigurationItem.LoadProperties))) {
                ConfigurationItemService.Fill(returnValue.ConfigurationItem);
            }
            if (((returnValue.LoadSpan.ChangeTemplate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded) 
                        && (!returnValue.ChangeTemplate.IsNew && returnValue.LoadSpan.ChangeTemplate.LoadProperties))) {
                ChangeTemplateService.Fill(returnValue.ChangeTemplate);
            }
            if (((returnValue.LoadSpan.PurchaseTemplate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded) 
                        && (!returnValue.PurchaseTemplate.IsNew && returnValue.LoadSpan.PurchaseTemplate.LoadProperties))) {
                PurchaseTemplateService.Fill(returnValue.PurchaseTemplate);
            }
            // Collection slots are tested only on their Load flag, not on the state test used
            // above. SetLoadingStatus(true) and SetLoadingStatus(false) bracket each assignment,
            // so the entity is marked as loading while the collection property is being set.
            if (returnValue.LoadSpan.Children.Load) {
                returnValue.SetLoadingStatus(true);
                EntityQuery children = new EntityQuery();
                // Children are found by a query for entries whose Parent.Identifier equals this
                // entry's identifier, and the Children sub-span decides what each child loads.
                children.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Parent.Identifier", EntityQuery.SearchFilterCondition.Is, returnValue.Identifier));
                returnValue.Children = BuiltServiceCatalogEntryCollectionService.Get(children, returnValue.LoadSpan.Children);
                returnValue.SetLoadingStatus(false);
            }
            if (returnValue.LoadSpan.Dependencies.Load) {
                returnValue.SetLoadingStatus(true);
                // GetDependencies returns the stored set that SaveDependencies compares against
                // and edits with AddDependency(entry, other), so it holds the entries this one is
                // recorded as depending on. GetDependents is read with its own sub-span in the
                // same way.
                returnValue.Dependencies = BuiltServiceCatalogEntryCollectionService.GetDependencies(returnValue, returnValue.LoadSpan.Dependencies);
                returnValue.SetLoadingStatus(false);
            }
            if (returnValue.LoadSpan.Dependents.Load) {
                returnValue.SetLoadingStatus(true);
                returnValue.Dependents = BuiltServiceCatalogEntryCollectionService.GetDependents(returnValue, returnValue.LoadSpan.Dependents);
                returnValue.SetLoadingStatus(false);
            }
            return returnValue;
        }
        
        /// <summary>
        /// Reloads an existing entity's own properties and, unless they were changed locally, its
        /// collections; Get calls it for the Parent reference. Nothing happens unless the span's
        /// LoadProperties flag is set. Unlike Get, it does not fill the Change, Purchase or other
        /// single references.
        /// </summary>
        internal static void Fill(Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry builtServiceCatalogEntry) {
            ServiceBase.ValidateEntity(builtServiceCatalogEntry, "builtServiceCatalogEntry");
            if (builtServiceCatalogEntry.LoadSpan.LoadProperties) {
                using (Fenvolia.cSupport.Providers.BuiltServiceCatalogEntryProvider provider = new Fenvolia.cSupport.Providers.BuiltServiceCatalogEntryProvider()) {
                    provider.Fill(builtServiceCatalogEntry);
                }
                // A collection whose span state is Dirty holds edits that Save has not yet
                // written, so it is left as it is. Reloading it here would replace those edits
                // with the stored rows.
                if ((builtServiceCatalogEntry.LoadSpan.Children.Load && (builtServiceCatalogEntry.LoadSpan.Children.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty))) {
                    builtServiceCatalogEntry.SetLoadingStatus(true);
                    EntityQuery children = new EntityQuery();
                    children.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Parent.Identifier", EntityQuery.SearchFilterCondition.Is, builtServiceCatalogEntry.Identifier));
                    builtServiceCatalogEntry.Children = BuiltServiceCatalogEntryCollectionService.Get(children, builtServiceCatalogEntry.LoadSpan.Children);
                    builtServiceCatalogEntry.SetLoadingStatus(false);
                }
                if ((builtServiceCatalogEntry.LoadSpan.Dependencies.Load && (builtServiceCatalogEntry.LoadSpan.Dependencies.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty))) {
                    builtServiceCatalogEntry.SetLoadingStatus(true);
                    builtServiceCatalogEntry.Dependencies = BuiltServiceCatalogEntryCollectionService.GetDependencies(builtServiceCatalogEntry, builtServiceCatalogEntry.LoadSpan.Dependencies);
                    builtServiceCatalogEntry.SetLoadingStatus(false);
                }
                if ((builtServiceCatalogEntry.LoadSpan.Dependents.Load && (builtServiceCatalogEntry.LoadSpan.Dependents.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty))) {
                    builtServiceCatalogEntry.SetLoadingStatus(true);
                    builtServiceCatalogEntry.Dependents = BuiltServiceCatalogEntryCollectionService.GetDependents(builtServiceCatalogEntry, builtServiceCatalogEntry.LoadSpan.Dependents);
                    builtServiceCatalogEntry.SetLoadingStatus(false);
                }
            }
        }
        
        /// <summary>
        /// Persists a new or altered entry.
        /// </summary>
        /// <param name="builtServiceCatalogEntry">The BuiltServiceCatalogEntry entity to persist.</param>
        public static void Save(Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry builtServiceCatalogEntry) {
            ServiceBase.ValidateEntity(builtServiceCatalogEntry, "builtServiceCatalogEntry", false);
            // An entity with no dirty span slots has nothing to write, so Save returns before any
            // provider is created or any check below runs.
            if (!builtServiceCatalogEntry.LoadSpan.IsDirty) {
                return;
            }
            // A new entry must have had Name assigned. If the entity has IsNew set and its Name
            // slot is not Dirty, Save throws an ArgumentException naming
            // builtServiceCatalogEntry.Name. Existing entries may be saved without touching Name.
            if ((builtServiceCatalogEntry.IsNew && (builtServiceCatalogEntry.LoadSpan.Name.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty))) {
                throw new System.ArgumentException("The field is required and must be assigned a value.", "builtServiceCatalogEntry.Name");
            }
            using (Fenvolia.cSupport.Providers.BuiltServiceCatalogEntryProvider provider = new Fenvolia.cSupport.Providers.BuiltServiceCatalogEntryProvider()) {
                // IsNew picks Insert or Update. Both run inside one provider, which is disposed
                // before the collections below are saved.
                if (builtServiceCatalogEntry.IsNew) {
                    provider.Insert(builtServiceCatalogEntry);
                } else {
                    provider.Update(builtServiceCatalogEntry);
                }
            }
            // Children and Dependencies are written only when their own span slots are Dirty. Save
            // does not write Dependents; a dependency link is stored from the dependent's side by
            // SaveDependencies.
            if ((builtServiceCatalogEntry.LoadSpan.Children.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)) {
                SaveChildren(builtServiceCatalogEntry);
            }
            if ((builtServiceCatalogEntry.LoadSpan.Dependencies.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)) {
                SaveDependencies(builtServiceCatalogEntry);
            }
            // This runs last, after the row and the collections are written, so the span's dirty
            // markers are updated only when every write above has returned without throwing.
            ServiceBase.UpdateDirtyLoadSpanStatuses(builtServiceCatalogEntry.LoadSpan);
        }
        
        private static void SaveChildren(Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry builtServiceCatalogEntry) {
        }
        
        /// <summary>
        /// Brings the stored dependency links in line with the entity's Dependencies collection by
        /// taking the difference both ways. Links that are stored but no longer present are
        /// removed, and links that are present but not stored are added. For example, stored {A, B}
        /// against current {B, C} gives RemoveDependency for A and AddDependency for C, and B is
        /// left alone.
        /// </summary>
        private static void SaveDependencies(Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry builtServiceCatalogEntry) {
            // The stored set is read with a span constructed with false. Only membership is used
            // below, as decided by each collection's Contains.
            Fenvolia.cSupport.Entities.Collections.BuiltServiceCatalogEntryCollection collection = BuiltServiceCatalogEntryCollectionService.GetDependencies(builtServiceCatalogEntry, new Fenvolia.cSupport.Entities.LoadSpans.BuiltServiceCatalogEntryLoadSpan(false));
            Fenvolia.cSupport.Entities.Collections.BuiltServiceCatalogEntryCollection removed = new Fenvolia.cSupport.Entities.Collections.BuiltServiceCatalogEntryCollection();
            foreach (Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry current in collection) {
                if (!builtServiceCatalogEntry.Dependencies.Contains(current)) {
                    removed.Add(current);
                }
            }
            // Removals are gathered in a separate list first, so collection is not changed while
            // the first loop is enumerating it.
            foreach (Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry current2 in removed) {
                RemoveDependency(builtServiceCatalogEntry, current2);
                // Dropping each removed entry leaves collection holding only the kept links, which
                // the add loop then checks against.
                collection.Remove(current2);
            }
            foreach (Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry current3 in builtServiceCatalogEntry.Dependencies) {
                if (!collection.Contains(current3)) {
                    AddDependency(builtServiceCatalogEntry, current3);
                }
            }
        }
        
        /// <summary>
        /// Deletes an entry and its whole subtree, children first. Each child is passed back to
        /// Delete before the provider removes this entry, so a three-level tree is deleted from the
        /// leaves upward. The Children span slot is switched on before Children is read.
        /// </summary>
        public static void Delete(Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry builtServiceCatalogEntry) {
            ServiceBase.ValidateEntity(builtServiceCatalogEntry, "builtServiceCatalogEntry");
            builtServiceCatalogEntry.LoadSpan.Children.Load = true;
            foreach (Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry current in builtServiceCatalogEntry.Children) {
                Delete(current);
            }
            using (Fenvolia.cSupport.Providers.BuiltServiceCatalogEntryProvider provider = new Fenvolia.cSupport.Providers.BuiltServiceCatalogEntryProvider()) {
                provider.Delete(builtServiceCatalogEntry);
            }
        }
        
        /// <summary>
        /// Called with a change or purchase, it finds the built entry whose Change or Purchase is
        /// that work item and creates requests for its dependents that are now ready. A dependent
        /// gets a request only if it has a template, has no change or purchase yet, is not a
        /// placeholder, and none of its dependencies has an existing change or purchase that is
        /// still open. These are the entries that EvaluateAndSaveService stored without a request
        /// because their catalog entry had dependencies.
        /// </summary>
        public static void EvaluateDependents(Fenvolia.cSupport.Entities.IWorkItem workItem) {
            Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry entry = GetBuiltServiceCatalogEntryForWorkItem(workItem);
            // Only DisplayName is loaded for the representative that is handed to
            // GetChangeFromTemplate and GetPurchaseFromTemplate below.
            Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(false);
            loadSpan.DisplayName.Load = true;
            Fenvolia.cSupport.Entities.SupportRepresentative rep;
            // Any exception raised while reading the current representative leads to this
            // fallback, which builds representative 0 with the same span.
            try {
                rep = new Fenvolia.cSupport.Entities.SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier, loadSpan);
            } catch (System.Exception) {
                //Not logged in, switch to public service catalog user
                rep = new Fenvolia.cSupport.Entities.SupportRepresentative(0, loadSpan);
            }
            
            // counter spaces the creation times of generated requests 10 ms apart: the first uses
            // Now + 0 ms, the second Now + 10 ms, the third Now + 20 ms. It is incremented only
            // when a change or purchase is actually generated.
            int counter = 0;
            bool skipServiceRequest;
            foreach (Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry entryRequest in entry.Dependents) {
                // skipServiceRequest is reset to true for each dependent. It stays true only if no
                // dependency has an existing change or purchase whose status is not Closed.
                skipServiceRequest = true;
                
                foreach (Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry dependency in entryRequest.Dependencies) {
                    // A dependency with an existing, unclosed change clears the flag. Its purchase
                    // is checked only when the change is new or Closed. For example, a dependency
                    // whose change is Closed but whose purchase is still open also clears the
                    // flag.
                    if (!dependency.Change.IsNew && dependency.Change.Status.Type != Fenvolia.cSupport.Entities.ChangeStatusTypes.Closed) {
                        skipServiceRequest = false;
                    } else if (!dependency.Purchase.IsNew && dependency.Purchase.Status.Type != Fenvolia.cSupport.Entities.PurchaseStatusTypes.Closed) {
                        skipServiceRequest = false;
                    }
                }
                
                // A dependent with neither a change template nor a purchase template cannot
                // produce a request, so it is skipped.
                if (entryRequest.ChangeTemplate.IsNew && entryRequest.PurchaseTemplate.IsNew) {
                    continue;
                }

                // A dependent that already has a change or purchase, or is a placeholder, is
                // skipped. So a dependent given a request by an earlier call is not given a second
                // one.
                if (!entryRequest.Change.IsNew || !entryRequest.Purchase.IsNew || entryRequest.IsPlaceHolder) {
                    continue;
                }
                
                // A false flag means at least one dependency is still open, so this dependent is
                // left for a later call.
                if (!skipServiceRequest) {
                    continue;
                }

                // When both templates are set, the change template is used and no purchase is
                // generated.
                if (!entryRequest.ChangeTemplate.IsNew) {
                    // Generate change
                    Fenvolia.cSupport.Entities.Change change = ChangeService.GetChangeFromTemplate(entryRequest.ChangeTemplate.Identifier, workItem.Customer, System.DateTime.Now.AddMilliseconds(counter * 10),
                        Fenvolia.cSupport.Entities.IncidentSource.Unspecified, rep);
                    // The entry's AssociatedCost is copied onto the change, and FromServiceCatalog
                    // is set before the change is first saved.
                    change.AssociatedCost = entryRequest.AssociatedCost;
                    change.FromServiceCatalog = true;
                    
                    // The configuration item is attached as a new object carrying only its
                    // identifier and a Name slot switched on, not as the entry's own instance.
                    if (!entryRequest.ConfigurationItem.IsNew) { 
                        Fenvolia.cSupport.Entities.ConfigurationItem configItem = new Fenvolia.cSupport.Entities.ConfigurationItem(entryRequest.ConfigurationItem.Identifier);
                        configItem.LoadSpan.Name.Load = true;
                        change.AssociatedConfigurationItems.Add(configItem);
                    }
                    counter++;
                    
                    // The change is saved before the entry stub below, because the stub refers to
                    // change.Identifier.
                    ChangeService.Save(change);
                    // Records the new change on the dependent entry by saving a stub that carries
                    // only the entry's identifier, a Change slot marked for loading, and a Change
                    // built from the new identifier. Once stored, the entry's Change is no longer
                    // new, so the skip check above excludes it on later calls.
                    Save(new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(entryRequest.Identifier) { LoadSpan = { Change = { Load = true } }, Change = new Fenvolia.cSupport.Entities.Change(change.Identifier) });
                    
                    // A workflow template gets a workflow built from the template's definition.
                    // The first hierarchy item is pointed at the new change, and the hierarchy is
                    // serialized into a new ChangeWorkflow. That workflow is saved before
                    // GenerateChangesForWorkflow and UpdateCurrentWorkflowIdentifier receive it.
                    // The definition's hierarchy must have at least one item for Items[0].
                    if (change.Template.IsWorkflowTemplate) {
                        Fenvolia.cSupport.Entities.ChangeWorkflow workflow = new Fenvolia.cSupport.Entities.ChangeWorkflow();
                        Fenvolia.cSupport.Entities.ChangeWorkflowHierarchy wfHierarchy = new Fenvolia.cSupport.Entities.ChangeWorkflowHierarchy();
                        Fenvolia.cSupport.Entities.LoadSpans.ChangeWorkflowDefinitionLoadSpan loadSpan2 = new Fenvolia.cSupport.Entities.LoadSpans.ChangeWorkflowDefinitionLoadSpan(true);
                        Fenvolia.cSupport.Entities.ChangeWorkflowDefinition def = Fenvolia.cSupport.Services.ChangeWorkflowDefinitionService.GetByTemplateId(change.Template.Identifier, loadSpan2);
                        wfHierarchy = def.WorkflowHierarchy;
                        wfHierarchy.Items[0].ChangeId = change.Identifier;
                        workflow.Workflow = wfHierarchy.Serialize();
                        Fenvolia.cSupport.Services.ChangeWorkflowService.Save(workflow);
                        // tmpRep starts as an empty representative and keeps that value if reading
                        // the current representative throws. Workflow changes are therefore
                        // generated with either the current representative or an empty one.
                        Fenvolia.cSupport.Entities.SupportRepresentative tmpRep = new Fenvolia.cSupport.Entities.SupportRepresentative();
                        try {
                            tmpRep = new Fenvolia.cSupport.Entities.SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                        } catch {/* Ignore*/
                        }
                        Fenvolia.cSupport.Services.ChangeService.GenerateChangesForWorkflow(workflow, tmpRep, change.Identifier);
                        Fenvolia.cSupport.Services.ChangeService.UpdateCurrentWorkflowIdentifier(change, workflow);
                    }
                    
                    // The notification records an assignment to the change's assignee, with empty
                    // representatives as author, initiator and old assignee.
                    ChangeNotificationService.Save(new Fenvolia.cSupport.Entities.ChangeNotification {
                        ChangeEvent = Fenvolia.cSupport.Entities.ChangeNotificationEvent.AssignmentChanged,
                        Author = new Fenvolia.cSupport.Entities.SupportRepresentative(),
                        DateCreated = change.CreatedDate,
                        Assignee = new Fenvolia.cSupport.Entities.SupportRepresentative(change.Assignee.Identifier),
                        Change = new Fenvolia.cSupport.Entities.Change(change.Identifier),
                        ChangeNumber = change.Number,
                        InitiatingSupportRep = new Fenvolia.cSupport.Entities.SupportRepresentative(),
                        OldAssignee = new Fenvolia.cSupport.Entities.SupportRepresentative()
                    });
                    
                    // History entries that link the new change are stamped 10 ms after its
                    // creation time, so they sort after entries written at CreatedDate itself. For
                    // a change created at time T, they carry T + 10 ms.
                    System.DateTime advancedSaveDateTime = change.CreatedDate.AddMilliseconds(10);
                    // A newly constructed Purchase is passed for the side that was not generated;
                    // its IsNew flag steers SaveDependencyOpeningHistoryEntry into one of its
                    // change branches.
                    SaveDependencyOpeningHistoryEntry(workItem, change, new Fenvolia.cSupport.Entities.Purchase(), advancedSaveDateTime);
                } else if (!entryRequest.PurchaseTemplate.IsNew) {
                    // Generate purchase
                    Fenvolia.cSupport.Entities.Purchase purchase = Fenvolia.cSupport.Services.PurchaseService.GetPurchaseFromTemplate(entryRequest.PurchaseTemplate.Identifier, workItem.Customer, string.Empty,
                        System.DateTime.Now.AddMilliseconds(counter * 10), rep);
                    // The purchase above is built with an empty string in the argument position
                    // where EvaluateAndSaveService passes eudUrl. Cost and the catalog flag are
                    // then copied as for changes.
                    purchase.AssociatedCost = entryRequest.AssociatedCost;
                    purchase.FromServiceCatalog = true;
                    counter++;
                    
                    // The purchase is saved before the stub below and before any line items,
                    // because both refer to purchase.Identifier.
                    PurchaseService.Save(purchase);
                    Save(new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(entryRequest.Identifier) { LoadSpan = { Purchase = { Load = true } }, Purchase = new Fenvolia.cSupport.Entities.Purchase(purchase.Identifier) });

                    // Unlike the change notification, this purchase notification sets no assignee.
                    PurchaseNotificationService.Save(new Fenvolia.cSupport.Entities.PurchaseNotification {
                        PurchaseEvent = Fenvolia.cSupport.Entities.PurchaseNotificationEvent.AssigneeChanged,
                        Author = new Fenvolia.cSupport.Entities.SupportRepresentative(),
                        DateCreated = purchase.CreatedDate,
                        Purchase = new Fenvolia.cSupport.Entities.Purchase(purchase.Identifier),
                        PurchaseNumber = purchase.Number,
                        InitiatingSupportRep = new Fenvolia.cSupport.Entities.SupportRepresentative()
                    });

                    System.DateTime advancedSaveDateTime = purchase.CreatedDate.AddMilliseconds(10);
                    // A newly constructed Change is passed here, so a purchase branch of
                    // SaveDependencyOpeningHistoryEntry runs.
                    SaveDependencyOpeningHistoryEntry(workItem, new Fenvolia.cSupport.Entities.Change(), purchase, advancedSaveDateTime);
                    
                    // SelectedTemplateProductIds holds the colon-separated template product ids
                    // that EvaluateAndSaveService stored when this entry was ordered without a
                    // request, for example "4:9". Each id is now turned into a line item on the
                    // new purchase.
                    if (!string.IsNullOrEmpty(entryRequest.SelectedTemplateProductIds)) {
                        foreach (string templateId in entryRequest.SelectedTemplateProductIds.Split(":".ToCharArray())) {
                            // Each id is handled on its own. An EntryNotFoundException for one id
                            // skips only that id. Other exceptions, including a FormatException
                            // from int.Parse on a non-numeric piece, are not caught and leave the
                            // method.
                            try {
                                // The template product is loaded with a span constructed with true
                                // and cast to PurchaseProduct. It is then attached to the new
                                // purchase by identifier and saved.
                                Fenvolia.cSupport.Entities.PurchaseProduct templateProduct = (Fenvolia.cSupport.Entities.PurchaseProduct)Fenvolia.cSupport.Services.TemplateProductService.Get(int.Parse(templateId), new Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan(true));
                                templateProduct.Purchase = new Fenvolia.cSupport.Entities.Purchase(purchase.Identifier);
                                Fenvolia.cSupport.Services.PurchaseProductService.Save(templateProduct);
                                
                                // The product name slot is switched on before
                                // VendorProduct.Product.Name is read for the audit text. That
                                // entry is stamped with the same T + 10 ms as the other link
                                // entries.
                                templateProduct.LoadSpan.VendorProduct.Product.Name.Load = true;
                                Fenvolia.cSupport.Entities.PurchaseAuditHistory auditRecord4 = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
                                auditRecord4.PurchaseNumber = purchase.Number;
                                auditRecord4.CreatedDate = advancedSaveDateTime;
                                auditRecord4.Entry = string.Format("- Added to Line Items: {0}.<br>", templateProduct.VendorProduct.Product.Name);
                                Fenvolia.cSupport.Services.PurchaseAuditHistoryService.Save(auditRecord4);
                            } catch (Fenvolia.Exceptions.EntryNotFoundException) {
                                // Swallow
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes the audit trail and association links for a request that EvaluateDependents
        /// generated from a parent work item. One of generatedChange and generatedPurchase is the
        /// created request, and the other is a newly constructed empty entity. The parent's type
        /// and which argument is not new select one of four branches; if none matches, nothing is
        /// written. In each branch, the generated request gets an opening entry at its own
        /// CreatedDate and is linked with the parent and with everything already associated with
        /// the parent. Every link entry is stamped advancedSaveDateTime.
        /// </summary>
        private static void SaveDependencyOpeningHistoryEntry(Fenvolia.cSupport.Entities.IWorkItem workItem, Fenvolia.cSupport.Entities.Change generatedChange, Fenvolia.cSupport.Entities.Purchase generatedPurchase, System.DateTime advancedSaveDateTime) {
            // This branch handles a change parent and a generated change. Change-to-change links
            // are saved in both directions with ChangeService.SaveAssociatedChange, and each
            // direction gets its own audit entry on the change it was added to.
            if (workItem is Fenvolia.cSupport.Entities.Change && !generatedChange.IsNew) {
                Fenvolia.cSupport.Entities.ChangeAuditHistory auditChangeOpenParent = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
                auditChangeOpenParent.ChangeNumber = generatedChange.Number;
                auditChangeOpenParent.CreatedDate = generatedChange.CreatedDate;
                // The same opening text is written to both the change audit history and the
                // customer work history of the new change.
                auditChangeOpenParent.Entry = string.Format("- New change created from closure of Change {0}.",
                    ChangeService.GetChangeLink(workItem as Fenvolia.cSupport.Entities.Change));
                Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(auditChangeOpenParent);
                Fenvolia.cSupport.Services.ChangeCustomerWorkHistoryService.Save(new Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory() { ChangeNumber = generatedChange.Number, CreatedDate = generatedChange.CreatedDate,
                    Entry = auditChangeOpenParent.Entry });

                Fenvolia.cSupport.Services.ChangeService.SaveAssociatedChange(workItem as Fenvolia.cSupport.Entities.Change, generatedChange);
                Fenvolia.cSupport.Entities.ChangeAuditHistory auditRecord2 = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
                auditRecord2.ChangeNumber = (workItem as Fenvolia.cSupport.Entities.Change).Number;
                auditRecord2.CreatedDate = advancedSaveDateTime;
                auditRecord2.Entry = string.Format("- Added to Associated Changes: {0}.",
                    ChangeService.GetChangeLink(generatedChange));
                Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(auditRecord2);
                
                Fenvolia.cSupport.Services.ChangeService.SaveAssociatedChange(generatedChange, workItem as Fenvolia.cSupport.Entities.Change);
                auditRecord2 = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
                auditRecord2.ChangeNumber = generatedChange.Number;
                auditRecord2.CreatedDate = advancedSaveDateTime;
                auditRecord2.Entry = string.Format("- Added to Associated Changes: {0}.",
                    ChangeService.GetChangeLink(workItem as Fenvolia.cSupport.Entities.Change));
                Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(auditRecord2);

                // Each purchase on the parent change is linked to the new change by a single
                // PurchaseService.SaveAssociatedChange call. Purchase-to-change links are made by
                // one call throughout this method, with audit entries on both sides.
                foreach (Fenvolia.cSupport.Entities.Purchase purchase in (workItem as Fenvolia.cSupport.Entities.Change).AssociatedPurchases) {
                    Fenvolia.cSupport.Services.PurchaseService.SaveAssociatedChange(purchase, generatedChange);
                    ChangeAuditHistoryService.Save(new Fenvolia.cSupport.Entities.ChangeAuditHistory {
                        ChangeNumber = generatedChange.Number,
                        CreatedDate = advancedSaveDateTime,
                        Entry =string.Format("- Added to Associated Purchases: {0}.", PurchaseService.GetPurchaseLink(purchase))
                    });

                    PurchaseAuditHistoryService.Save(new Fenvolia.cSupport.Entities.PurchaseAuditHistory {
                        PurchaseNumber = purchase.Number,
                        CreatedDate = advancedSaveDateTime,
                        Entry = string.Format("- Added to Associated Changes: {0}.", ChangeService.GetChangeLink(generatedChange))
                    });
                }
                // Each change already associated with the parent is linked to the new change in
                // both directions, like the parent link above, with an audit entry on each side.
                foreach (Fenvolia.cSupport.Entities.Change associatedChangeChange in (workItem as Fenvolia.cSupport.Entities.Change).AssociatedChanges) {
                    Fenvolia.cSupport.Services.ChangeService.SaveAssociatedChange(associatedChangeChange, generatedChange);
                    ChangeAuditHistoryService.Save(new Fenvolia.cSupport.Entities.ChangeAuditHistory {
                        ChangeNumber = associatedChangeChange.Number,
                        CreatedDate = advancedSaveDateTime,
                        Entry =string.Format("- Added to Associated Changes: {0}.", ChangeService.GetChangeLink(generatedChange))
                    });

                    Fenvolia.cSupport.Services.ChangeService.SaveAssociatedChange(generatedChange, associatedChangeChange);
                    ChangeAuditHistoryService.Save(new Fenvolia.cSupport.Entities.ChangeAuditHistory {
                        ChangeNumber = generatedChange.Number,
                        CreatedDate = advancedSaveDateTime,
                        Entry = string.Format("- Added to Associated Changes: {0}.", ChangeService.GetChangeLink(associatedChangeChange))
                    });

                }
            } else if (workItem is Fenvolia.cSupport.Entities.Change && !generatedPurchase.IsNew) {
                // This branch handles a change parent and a generated purchase. The opening text
                // goes to the purchase audit history only; unlike the change branches, no customer
                // work history entry is written.
                PurchaseAuditHistoryService.Save(new Fenvolia.cSupport.Entities.PurchaseAuditHistory {
                    PurchaseNumber = generatedPurchase.Number,
                    CreatedDate = generatedPurchase.CreatedDate, 
                    Entry = string.Format("- New purchase request created from closure of Change {0}.",
                        ChangeService.GetChangeLink(workItem as Fenvolia.cSupport.Entities.Change))
                });
                // One SaveAssociatedChange call links the new purchase and the parent change, and
                // the two entries below audit each side.
                PurchaseService.SaveAssociatedChange(generatedPurchase, workItem as Fenvolia.cSupport.Entities.Change);
                PurchaseAuditHistoryService.Save(new Fenvolia.cSupport.Entities.PurchaseAuditHistory {
                    PurchaseNumber = generatedPurchase.Number, 
                    CreatedDate = advancedSaveDateTime, 
                    Entry = string.Format("- Added to Associated Changes: {0}.",
                        ChangeService.GetChangeLink(workItem as Fenvolia.cSupport.Entities.Change))
                });
                ChangeAuditHistoryService.Save(new Fenvolia.cSupport.Entities.ChangeAuditHistory {
                    ChangeNumber = (workItem as Fenvolia.cSupport.Entities.Change).Number,
                    CreatedDate = advancedSaveDateTime,
                    Entry = string.Format("- Added to Associated Purchases: {0}.",
                        PurchaseService.GetPurchaseLink(generatedPurchase))
                });

                // Purchases already on the parent change are linked to the new purchase in both
                // directions with SaveAssociatedPurchase. Each direction is audited on the
                // purchase it was added to.
                foreach (Fenvolia.cSupport.Entities.Purchase purchaseAssociatedToParentChange in (workItem as Fenvolia.cSupport.Entities.Change).AssociatedPurchases) {
                    Fenvolia.cSupport.Services.PurchaseService.SaveAssociatedPurchase(purchaseAssociatedToParentChange, generatedPurchase);
                    Fenvolia.cSupport.Entities.PurchaseAuditHistory auditRecordPurchaseAssociated = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
                    auditRecordPurchaseAssociated.PurchaseNumber = purchaseAssociatedToParentChange.Number;
                    auditRecordPurchaseAssociated.CreatedDate = advancedSaveDateTime;
                    auditRecordPurchaseAssociated.Entry = string.Format("- Added to Associated Purchases: {0}.",
                        PurchaseService.GetPurchaseLink(generatedPurchase));
                    Fenvolia.cSupport.Services.PurchaseAuditHistoryService.Save(auditRecordPurchaseAssociated);

                    Fenvolia.cSupport.Services.PurchaseService.SaveAssociatedPurchase(generatedPurchase, purchaseAssociatedToParentChange);
                    auditRecordPurchaseAssociated = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
                    auditRecordPurchaseAssociated.PurchaseNumber = generatedPurchase.Number;
                    auditRecordPurchaseAssociated.CreatedDate = advancedSaveDateTime;
                    auditRecordPurchaseAssociated.Entry = string.Format("- Added to Associated Purchases: {0}.",
                        PurchaseService.GetPurchaseLink(purchaseAssociatedToParentChange));
                    Fenvolia.cSupport.Services.PurchaseAuditHistoryService.Save(auditRecordPurchaseAssociated);
                }
                // Each change on the parent gets one purchase-to-change link with the new
                // purchase, audited on both the new purchase and that change.
                foreach (Fenvolia.cSupport.Entities.Change associatedChange in (workItem as Fenvolia.cSupport.Entities.Change).AssociatedChanges) {
                    Fenvolia.cSupport.Services.PurchaseService.SaveAssociatedChange(generatedPurchase, associatedChange);
                    Fenvolia.cSupport.Entities.PurchaseAuditHistory auditRecord2 = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
                    auditRecord2.PurchaseNumber = generatedPurchase.Number;
                    auditRecord2.CreatedDate = advancedSaveDateTime;
                    auditRecord2.Entry = string.Format("- Added to Associated Changes: {0}.",
                        ChangeService.GetChangeLink(associatedChange));
                    Fenvolia.cSupport.Services.PurchaseAuditHistoryService.Save(auditRecord2);
                    ChangeAuditHistoryService.Save(new Fenvolia.cSupport.Entities.ChangeAuditHistory {
                        ChangeNumber = associatedChange.Number,
                        CreatedDate = advancedSaveDateTime,
                        Entry = string.Format("- Added to Associated Purchases: {0}.",
                            PurchaseService.GetPurchaseLink(generatedPurchase))
                    });

                }
            } else if (workItem is Fenvolia.cSupport.Entities.Purchase && !generatedChange.IsNew) {
                // This branch handles a purchase parent and a generated change. The opening text
                // names the parent purchase by its Title followed by its link.
                Fenvolia.cSupport.Entities.ChangeAuditHistory auditChangeOpenParent = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
                auditChangeOpenParent.ChangeNumber = generatedChange.Number;
                auditChangeOpenParent.CreatedDate = generatedChange.CreatedDate;
                auditChangeOpenParent.Entry = string.Format("- New change created from closure of {0} {1}.",
                    (workItem as Fenvolia.cSupport.Entities.Purchase).Title, PurchaseService.GetPurchaseLink(workItem as Fenvolia.cSupport.Entities.Purchase));
                Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(auditChangeOpenParent);
                Fenvolia.cSupport.Services.ChangeCustomerWorkHistoryService.Save(new Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory() { ChangeNumber = generatedChange.Number, CreatedDate = generatedChange.CreatedDate,
                    Entry = auditChangeOpenParent.Entry });

                // The parent purchase and the new change are joined by one SaveAssociatedChange
                // call, with audit entries on both.
                Fenvolia.cSupport.Services.PurchaseService.SaveAssociatedChange(workItem as Fenvolia.cSupport.Entities.Purchase, generatedChange);
                PurchaseAuditHistoryService.Save(new Fenvolia.cSupport.Entities.PurchaseAuditHistory {
                    PurchaseNumber = (workItem as Fenvolia.cSupport.Entities.Purchase).Number,
                    CreatedDate = advancedSaveDateTime,
                    Entry = string.Format("- Added to Associated Changes: {0}.", ChangeService.GetChangeLink(generatedChange))
                });
                ChangeAuditHistoryService.Save(new Fenvolia.cSupport.Entities.ChangeAuditHistory {
                    ChangeNumber = generatedChange.Number,
                    CreatedDate = advancedSaveDateTime,
                    Entry = string.Format("- Added to Associated Purchases: {0}.", PurchaseService.GetPurchaseLink(workItem as Fenvolia.cSupport.Entities.Purchase))
                });
                
                // Purchases associated with the parent purchase are linked to the new change by
                // one call each, audited on both sides.
                foreach (Fenvolia.cSupport.Entities.Purchase purchaseToRelateToNewChange in (workItem as Fenvolia.cSupport.Entities.Purchase).AssociatedPurchases) {
                    Fenvolia.cSupport.Services.PurchaseService.SaveAssociatedChange(purchaseToRelateToNewChange, generatedChange);
                    PurchaseAuditHistoryService.Save(new Fenvolia.cSupport.Entities.PurchaseAuditHistory {
                        PurchaseNumber = purchaseToRelateToNewChange.Number,
                        CreatedDate = advancedSaveDateTime,
                        Entry = string.Format("- Added to Associated Changes: {0}.", ChangeService.GetChangeLink(generatedChange))
                    });
                    ChangeAuditHistoryService.Save(new Fenvolia.cSupport.Entities.ChangeAuditHistory {
                        ChangeNumber = generatedChange.Number,
                        CreatedDate = advancedSaveDateTime,
                        Entry = string.Format("- Added to Associated Purchases: {0}.", PurchaseService.GetPurchaseLink(purchaseToRelateToNewChange))
                    });
                }
                // Changes associated with the parent purchase are linked to the new change in both
                // directions, each direction audited on the change it was added to.
                foreach (Fenvolia.cSupport.Entities.Change changeAssociatedToParentPurchase in (workItem as Fenvolia.cSupport.Entities.Purchase).AssociatedChanges) {
                    Fenvolia.cSupport.Services.ChangeService.SaveAssociatedChange(changeAssociatedToParentPurchase, generatedChange);
                    Fenvolia.cSupport.Entities.ChangeAuditHistory auditRecord5 = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
                    auditRecord5.ChangeNumber = changeAssociatedToParentPurchase.Number;
                    auditRecord5.CreatedDate = advancedSaveDateTime;
                    auditRecord5.Entry = string.Format("- Added to Associated Changes: {0}.", ChangeService.GetChangeLink(generatedChange));
                    Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(auditRecord5);

                    Fenvolia.cSupport.Services.ChangeService.SaveAssociatedChange(generatedChange, changeAssociatedToParentPurchase);
                    auditRecord5 = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
                    auditRecord5.ChangeNumber = generatedChange.Number;
                    auditRecord5.CreatedDate = advancedSaveDateTime;
                    auditRecord5.Entry = string.Format("- Added to Associated Changes: {0}.", ChangeService.GetChangeLink(changeAssociatedToParentPurchase));
                    Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(auditRecord5);                    
                }
            } else if (workItem is Fenvolia.cSupport.Entities.Purchase && !generatedPurchase.IsNew) {
                // This branch handles a purchase parent and a generated purchase.
                // Purchase-to-purchase links are saved both ways with SaveAssociatedPurchase,
                // first with the parent and then with the parent's associated purchases. The
                // parent's associated changes each get one purchase-to-change link.
                PurchaseAuditHistoryService.Save(new Fenvolia.cSupport.Entities.PurchaseAuditHistory {
                    PurchaseNumber = generatedPurchase.Number,
                    CreatedDate = generatedPurchase.CreatedDate,
                    Entry = string.Format("- New purchase request created from closure of {0} {1}.",
                        (workItem as Fenvolia.cSupport.Entities.Purchase).Title, PurchaseService.GetPurchaseLink(workItem as Fenvolia.cSupport.Entities.Purchase))
                });

                Fenvolia.cSupport.Services.PurchaseService.SaveAssociatedPurchase(workItem as Fenvolia.cSupport.Entities.Purchase, generatedPurchase);
                Fenvolia.cSupport.Entities.PurchaseAuditHistory auditRecord3 = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
                auditRecord3.PurchaseNumber = (workItem as Fenvolia.cSupport.Entities.Purchase).Number;
                auditRecord3.CreatedDate = advancedSaveDateTime;
                auditRecord3.Entry = string.Format("- Added to Associated Purchases: {0}.",
                    PurchaseService.GetPurchaseLink(generatedPurchase));
                Fenvolia.cSupport.Services.PurchaseAuditHistoryService.Save(auditRecord3);
                
                Fenvolia.cSupport.Services.PurchaseService.SaveAssociatedPurchase(generatedPurchase, workItem as Fenvolia.cSupport.Entities.Purchase);
                auditRecord3 = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
                auditRecord3.PurchaseNumber = generatedPurchase.Number;
                auditRecord3.CreatedDate = advancedSaveDateTime;
                auditRecord3.Entry = string.Format("- Added to Associated Purchases: {0}.",
                    PurchaseService.GetPurchaseLink(workItem as Fenvolia.cSupport.Entities.Purchase));
                Fenvolia.cSupport.Services.PurchaseAuditHistoryService.Save(auditRecord3);

                // In this branch the parent's changes are handled before its purchases; each
                // change is linked to the new purchase by one call and audited on both sides.
                foreach (Fenvolia.cSupport.Entities.Change changeAssociatedToParentPurchase in (workItem as Fenvolia.cSupport.Entities.Purchase).AssociatedChanges) {
                    Fenvolia.cSupport.Services.PurchaseService.SaveAssociatedChange(generatedPurchase, changeAssociatedToParentPurchase);
                    PurchaseAuditHistoryService.Save(new Fenvolia.cSupport.Entities.PurchaseAuditHistory {
                        PurchaseNumber = generatedPurchase.Number,
                        CreatedDate = advancedSaveDateTime,
                        Entry = string.Format("- Added to Associated Changes: {0}.", ChangeService.GetChangeLink(changeAssociatedToParentPurchase))
                    });
                    ChangeAuditHistoryService.Save(new Fenvolia.cSupport.Entities.ChangeAuditHistory {
                        ChangeNumber = changeAssociatedToParentPurchase.Number,
                        CreatedDate = advancedSaveDateTime,
                        Entry = string.Format("- Added to Associated Purchases: {0}.", PurchaseService.GetPurchaseLink(generatedPurchase))
                    });
                }

                foreach (Fenvolia.cSupport.Entities.Purchase purchaseAssociatedToParentPurchase in (workItem as Fenvolia.cSupport.Entities.Purchase).AssociatedPurchases) {
                    Fenvolia.cSupport.Services.PurchaseService.SaveAssociatedPurchase(purchaseAssociatedToParentPurchase, generatedPurchase);
                    Fenvolia.cSupport.Entities.PurchaseAuditHistory auditRecordPurchaseAssociated = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
                    auditRecordPurchaseAssociated.PurchaseNumber = purchaseAssociatedToParentPurchase.Number;
                    auditRecordPurchaseAssociated.CreatedDate = advancedSaveDateTime;
                    auditRecordPurchaseAssociated.Entry = string.Format("- Added to Associated Purchases: {0}.",
                        PurchaseService.GetPurchaseLink(generatedPurchase));
                    Fenvolia.cSupport.Services.PurchaseAuditHistoryService.Save(auditRecordPurchaseAssociated);

                    Fenvolia.cSupport.Services.PurchaseService.SaveAssociatedPurchase(generatedPurchase, purchaseAssociatedToParentPurchase);
                    auditRecordPurchaseAssociated = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
                    auditRecordPurchaseAssociated.PurchaseNumber = generatedPurchase.Number;
                    auditRecordPurchaseAssociated.CreatedDate = advancedSaveDateTime;
                    auditRecordPurchaseAssociated.Entry = string.Format("- Added to Associated Purchases: {0}.",
                        PurchaseService.GetPurchaseLink(purchaseAssociatedToParentPurchase));
                    Fenvolia.cSupport.Services.PurchaseAuditHistoryService.Save(auditRecordPurchaseAssociated);
                }
            }
        }
        
        /// <summary>
        /// Finds the built entry whose Change or Purchase is the given work item, loaded with the
        /// fields that EvaluateDependents reads from its dependents and their dependencies. When
        /// several entries match, the first in the returned collection is used. When none match, a
        /// new empty entry is returned instead of null.
        /// </summary>
        public static Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry GetBuiltServiceCatalogEntryForWorkItem(Fenvolia.cSupport.Entities.IWorkItem workItem) {
            EntityQuery query = new EntityQuery();
            // The filter path follows the work item's runtime type: a Change is matched on
            // Change.Identifier and a Purchase on Purchase.Identifier.
            if (workItem is Fenvolia.cSupport.Entities.Change) {
                query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Change.Identifier", EntityQuery.SearchFilterCondition.Is, workItem.Identifier));
            } else if (workItem is Fenvolia.cSupport.Entities.Purchase) {
                query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Purchase.Identifier", EntityQuery.SearchFilterCondition.Is, workItem.Identifier));
            }
            
            // For each dependent, the span loads the template, request, cost, placeholder,
            // configuration item and stored product-id slots. For each of that dependent's
            // dependencies, it loads the change and purchase status types that the closed test in
            // EvaluateDependents compares.
            Fenvolia.cSupport.Entities.LoadSpans.BuiltServiceCatalogEntryLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.BuiltServiceCatalogEntryLoadSpan();
            loadSpan.ParentID.Load = true;
            loadSpan.Dependents.Load = true;
            loadSpan.Dependents.AssociatedCost.Load = true;
            loadSpan.Dependents.IsPlaceHolder.Load = true;
            loadSpan.Dependents.Change.Load = true;
            loadSpan.Dependents.Purchase.Load = true;
            loadSpan.Dependents.ChangeTemplate.Load = true;
            loadSpan.Dependents.PurchaseTemplate.Load = true;
            loadSpan.Dependents.ConfigurationItem.Load = true;
            loadSpan.Dependents.SelectedTemplateProductIds.Load = true;
            loadSpan.Dependents.Dependencies.Load = true;
            loadSpan.Dependents.Dependencies.Change.Status.Type.Load = true;
            loadSpan.Dependents.Dependencies.Purchase.Status.Type.Load = true;
            loadSpan.Dependents.Dependencies.ChangeTemplate.Load = true;
            loadSpan.Dependents.Dependencies.PurchaseTemplate.Load = true;
            
            // All matching entries are fetched with this span, and the first one is returned.
            Fenvolia.cSupport.Entities.Collections.BuiltServiceCatalogEntryCollection entries = BuiltServiceCatalogEntryCollectionService.Get(query, loadSpan);
            if (entries.Count > 0) {
                return entries[0];
            } else {
                return new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry();
            }
        }

        /// <summary>
        /// Orders each top-level entry as its own root. Each call starts counter at 0 and passes
        /// the entry's Name as rootName, which appears in the "created via" audit text of every
        /// request in that entry's tree. Each change or purchase entry in the trees adds one
        /// OrderResult to the shared list, in the order the recursion reaches them, which puts
        /// children ahead of their parent.
        /// </summary>
        public static System.Collections.Generic.List<Fenvolia.cSupport.Entities.ServiceCatalog.OrderResult> OrderServices(Fenvolia.cSupport.Entities.Collections.BuiltServiceCatalogEntryCollection entries, Fenvolia.cSupport.Entities.Customer customer, string eudUrl) {
            int counter = 0;
            System.Collections.Generic.List<Fenvolia.cSupport.Entities.ServiceCatalog.OrderResult> orderResults = new System.Collections.Generic.List<Fenvolia.cSupport.Entities.ServiceCatalog.OrderResult>();
            
            foreach (Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry entry in entries) {
                EvaluateAndSaveService(entry, customer, counter, eudUrl, orderResults, entry.Name);
            }

            return orderResults;
        }

        /// <summary>
        /// Turns one ordered entry, and recursively its children, into stored built entries and,
        /// where enabled, a change or purchase. It returns a helper whose BuiltEntry is the saved
        /// copy and whose WorkItem is the generated request, or left unset when none was created.
        /// The parent call uses that WorkItem to link its own request with its children's. Children
        /// are processed before this level's transaction begins, so a child's work has already been
        /// committed when its parent starts.
        /// </summary>
        private static Fenvolia.cSupport.Entities.ServiceCatalogEntry.ServiceCatalogHelper EvaluateAndSaveService(Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry entry, Fenvolia.cSupport.Entities.Customer customer, int counter, string eudUrl,
                System.Collections.Generic.List<Fenvolia.cSupport.Entities.ServiceCatalog.OrderResult> orderResults, string rootName) {
            // The representative is resolved as in EvaluateDependents: any exception while reading
            // the current one falls back to representative 0, with only DisplayName loaded.
            Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(false);
            loadSpan.DisplayName.Load = true;
            Fenvolia.cSupport.Entities.SupportRepresentative rep;
            try {
                rep = new Fenvolia.cSupport.Entities.SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier, loadSpan);
            } catch (System.Exception) {
                //Not logged in, switch to public service catalog user
                rep = new Fenvolia.cSupport.Entities.SupportRepresentative(0, loadSpan);
            }
            
            Fenvolia.cSupport.Entities.IWorkItem generatedRequest = null;
            Fenvolia.cSupport.Entities.ServiceCatalogEntry.ServiceCatalogHelper helper = new Fenvolia.cSupport.Entities.ServiceCatalogEntry.ServiceCatalogHelper();
            // The built entry is a new object, not the ordered entry itself. It copies only the
            // fields listed here, and it is this object that is saved and returned.
            helper.BuiltEntry = new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry();
            helper.BuiltEntry.Name = entry.Name;
            helper.BuiltEntry.ServiceCatalog = new Fenvolia.cSupport.Entities.ServiceCatalog(entry.ServiceCatalog.Identifier);
            helper.BuiltEntry.AssociatedCost = entry.AssociatedCost;
            helper.BuiltEntry.IsPlaceHolder = entry.IsPlaceHolder;
            helper.BuiltEntry.Link = entry.Link;
            helper.BuiltEntry.CustomFields = entry.CustomFields;
            helper.BuiltEntry.ServiceCatalogEntryId = entry.ServiceCatalogEntryId;
            helper.BuiltEntry.ServiceCatalogEntryDependencies = entry.ServiceCatalogEntryDependencies;
            Fenvolia.cSupport.Entities.Collections.BuiltServiceCatalogEntryCollection children = new Fenvolia.cSupport.Entities.Collections.BuiltServiceCatalogEntryCollection();
            // isEnabled is true only when the catalog entry has no dependencies. A disabled entry
            // is still built and saved and gets its order result, but no request is saved. Its
            // Change or Purchase stays empty until EvaluateDependents creates it after the
            // dependencies close.
            bool isEnabled = entry.ServiceCatalogEntryDependencies.Count == 0;
            
            if (entry.IsChange) {
                helper.BuiltEntry.ChangeTemplate = entry.ChangeTemplate;
                // The change is built from the template now but saved later, inside the
                // transaction, and only if enabled. Its creation time is Now plus counter × 10 ms.
                // At counter 0 it is Now, and the children below receive counter 1, so each
                // child's request is stamped Now + 10 ms.
                generatedRequest = Fenvolia.cSupport.Services.ChangeService.GetChangeFromTemplate(entry.TemplateIdentifier, customer, System.DateTime.Now.AddMilliseconds(counter * 10), 
                        Fenvolia.cSupport.Entities.IncidentSource.Unspecified, rep);
                counter++;
                
                Fenvolia.cSupport.Entities.Collections.PurchaseCollection generatedPurchases = new Fenvolia.cSupport.Entities.Collections.PurchaseCollection();
                Fenvolia.cSupport.Entities.Collections.ChangeCollection generatedChanges = new Fenvolia.cSupport.Entities.Collections.ChangeCollection();
                
                // Each child is evaluated recursively first. Generated child requests are split by
                // type so this level can link purchases with one call and changes in both
                // directions. Every child's built entry joins this entry's Children, whether or
                // not it produced a request.
                foreach (Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry childEntry in entry.Children) {
                    Fenvolia.cSupport.Entities.ServiceCatalogEntry.ServiceCatalogHelper childHelper = EvaluateAndSaveService(childEntry, customer, counter, eudUrl, orderResults, rootName);
                    if (childHelper.WorkItem is Fenvolia.cSupport.Entities.Purchase) {
                        generatedPurchases.Add(childHelper.WorkItem as Fenvolia.cSupport.Entities.Purchase);
                    } else if (childHelper.WorkItem is Fenvolia.cSupport.Entities.Change) {
                        generatedChanges.Add(childHelper.WorkItem as Fenvolia.cSupport.Entities.Change);
                    }
                    children.Add(childHelper.BuiltEntry);
                }
                helper.BuiltEntry.Children = children;

                // Each catalog dependency is resolved to the built entry made from it in this
                // entry's built hierarchy, and only that entry's identifier is added to
                // Dependencies. These links are written when Save finds the Dependencies slot
                // dirty.
                foreach (Fenvolia.cSupport.Entities.ServiceCatalogEntry dependency in entry.ServiceCatalogEntryDependencies){
                    Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry tmpBuiltEntry = helper.BuiltEntry.GetEntryFromHierarchyByServiceCatalogEntry(dependency);
                    helper.BuiltEntry.Dependencies.Add(new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(tmpBuiltEntry.Identifier));
                }

                // The configuration item goes onto the change as a new object with its Name slot
                // switched on, and onto the built entry as a separate identifier-only object. A
                // null item, or one with an identifier of 0 or below, attaches nothing.
                if (entry.ConfigurationItem != null && entry.ConfigurationItem.Identifier > 0) {
                    Fenvolia.cSupport.Entities.ConfigurationItem tmpConfigItem = new Fenvolia.cSupport.Entities.ConfigurationItem(entry.ConfigurationItem.Identifier);
                    tmpConfigItem.LoadSpan.Name.Load = true;
                    (generatedRequest as Fenvolia.cSupport.Entities.Change).AssociatedConfigurationItems.Add(tmpConfigItem);
                    helper.BuiltEntry.ConfigurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem(entry.ConfigurationItem.Identifier);
                }

                try {
                    // Everything from here to Commit runs in one transaction. On any exception the
                    // transaction is rolled back if still active and the exception is rethrown, so
                    // the caller, including any parent level, sees the failure.
                    Fenvolia.Data.Access.TransactionManager.BeginTransaction();
                    if (isEnabled) {
                        (generatedRequest as Fenvolia.cSupport.Entities.Change).AssociatedCost = entry.AssociatedCost;
                        Fenvolia.cSupport.Services.ChangeService.Save(generatedRequest as Fenvolia.cSupport.Entities.Change);
                    }
                    // The order result is added whether or not the entry is enabled; its number is
                    // the saved change's Number, or empty for a disabled entry.
                    orderResults.Add(new Fenvolia.cSupport.Entities.ServiceCatalog.OrderResult(entry.Name, "Change", isEnabled ? (generatedRequest as Fenvolia.cSupport.Entities.Change).Number : string.Empty));
                    
                    
                    if (isEnabled) {
                        helper.WorkItem = generatedRequest;
                        helper.BuiltEntry.Change = new Fenvolia.cSupport.Entities.Change(generatedRequest.Identifier);
                    }
                    
                    // The built entry is saved whether or not it is enabled. Only an enabled entry
                    // carries the new Change, which is set just above from the saved change's
                    // identifier.
                    Save(helper.BuiltEntry);
                    
                    string customFieldsChangeLog = string.Empty;
                    if (isEnabled) {
                        // Custom fields are stored against the new change's number and identifier.
                        // The text returned, when not empty, becomes a separate audit entry
                        // further down.
                        customFieldsChangeLog = Fenvolia.cSupport.Services.CustomFieldsService.SaveCustomFieldsForWorkItem(helper.BuiltEntry.CustomFields, generatedRequest.Number, generatedRequest.Identifier, Fenvolia.cSupport.Data.Proxy.CustomCollectionType.CHANGES);
                        if ((generatedRequest as Fenvolia.cSupport.Entities.Change).Template.IsWorkflowTemplate) {
                            Fenvolia.cSupport.Entities.ChangeWorkflow workflow = new Fenvolia.cSupport.Entities.ChangeWorkflow();
                            Fenvolia.cSupport.Entities.ChangeWorkflowHierarchy wfHierarchy = new Fenvolia.cSupport.Entities.ChangeWorkflowHierarchy();
                            Fenvolia.cSupport.Entities.LoadSpans.ChangeWorkflowDefinitionLoadSpan loadSpan2 = new Fenvolia.cSupport.Entities.LoadSpans.ChangeWorkflowDefinitionLoadSpan(true);
                            Fenvolia.cSupport.Entities.ChangeWorkflowDefinition def = Fenvolia.cSupport.Services.ChangeWorkflowDefinitionService.GetByTemplateId((generatedRequest as Fenvolia.cSupport.Entities.Change).Template.Identifier, loadSpan2);
                            wfHierarchy = def.WorkflowHierarchy;
                            wfHierarchy.Items[0].ChangeId = (generatedRequest as Fenvolia.cSupport.Entities.Change).Identifier;
                            workflow.Workflow = wfHierarchy.Serialize();
                            Fenvolia.cSupport.Services.ChangeWorkflowService.Save(workflow);
                            Fenvolia.cSupport.Entities.SupportRepresentative tmpRep = new Fenvolia.cSupport.Entities.SupportRepresentative();
                            try {
                                tmpRep = new Fenvolia.cSupport.Entities.SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                            } catch {/* Ignore*/
                            }
                            Fenvolia.cSupport.Services.ChangeService.GenerateChangesForWorkflow(workflow, tmpRep, (generatedRequest as Fenvolia.cSupport.Entities.Change).Identifier);
                            Fenvolia.cSupport.Services.ChangeService.UpdateCurrentWorkflowIdentifier(generatedRequest as Fenvolia.cSupport.Entities.Change, workflow);
                        }
                    }
                    
                    // Children were saved by their own calls without a Parent. Each is now updated
                    // through a stub holding only its identifier and a Parent built from this
                    // entry's identifier, which comes after the Save above.
                    foreach (Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry child in children) {
                        Save(new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(child.Identifier){ Parent = new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(helper.BuiltEntry.Identifier) });
                    }
                    
                    if (isEnabled) {
                        Fenvolia.cSupport.Services.ChangeNotificationService.Save(new Fenvolia.cSupport.Entities.ChangeNotification {
                            ChangeEvent = Fenvolia.cSupport.Entities.ChangeNotificationEvent.AssignmentChanged,
                            Author = new Fenvolia.cSupport.Entities.SupportRepresentative(),
                            DateCreated = (generatedRequest as Fenvolia.cSupport.Entities.Change).CreatedDate,
                            Assignee = new Fenvolia.cSupport.Entities.SupportRepresentative((generatedRequest as Fenvolia.cSupport.Entities.Change).Assignee.Identifier),
                            Change = new Fenvolia.cSupport.Entities.Change((generatedRequest as Fenvolia.cSupport.Entities.Change).Identifier),
                            ChangeNumber = (generatedRequest as Fenvolia.cSupport.Entities.Change).Number,
                            InitiatingSupportRep = new Fenvolia.cSupport.Entities.SupportRepresentative(),
                            OldAssignee = new Fenvolia.cSupport.Entities.SupportRepresentative()
                        });
                        // The creation audit entry is stamped at the change's CreatedDate and
                        // names rootName and the current representative's DisplayName; an empty
                        // representative is used if that lookup throws.
                        Fenvolia.cSupport.Entities.ChangeAuditHistory auditRecord2 = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
                        auditRecord2.ChangeNumber = (generatedRequest as Fenvolia.cSupport.Entities.Change).Number;
                        auditRecord2.CreatedDate = (generatedRequest as Fenvolia.cSupport.Entities.Change).CreatedDate;
                        Fenvolia.cSupport.Entities.SupportRepresentative tmpRep = new Fenvolia.cSupport.Entities.SupportRepresentative();
                        try {
                            tmpRep = new Fenvolia.cSupport.Entities.SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                        } catch {/* Ignore*/
                        }
                        // With rootName "Laptop" and a representative whose DisplayName is "Help
                        // Desk", the text reads "- Change created via Laptop Service Request
                        // submission by Help Desk."
                        auditRecord2.Entry = string.Format("- Change created via {0} Service Request submission by {1}.", rootName, tmpRep.DisplayName);
                        Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(auditRecord2);
                        
                        if (!string.IsNullOrEmpty(customFieldsChangeLog)) {
                            Fenvolia.cSupport.Entities.ChangeAuditHistory customChangeHistory = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
                            customChangeHistory.ChangeNumber = (generatedRequest as Fenvolia.cSupport.Entities.Change).Number;
                            // The custom-field entry is stamped 250 ms after creation, so it sorts
                            // after the creation entry written above at CreatedDate.
                            customChangeHistory.CreatedDate = (generatedRequest as Fenvolia.cSupport.Entities.Change).CreatedDate.AddMilliseconds(250);
                            customChangeHistory.Entry = customFieldsChangeLog;

                            Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(customChangeHistory);
                        }
                        
                        Fenvolia.cSupport.Services.ChangeCustomerWorkHistoryService.Save(new Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory() { ChangeNumber = (generatedRequest as Fenvolia.cSupport.Entities.Change).Number,
                            CreatedDate = (generatedRequest as Fenvolia.cSupport.Entities.Change).CreatedDate, Entry = auditRecord2.Entry });
                        
                        // Child purchases are linked by one PurchaseService.SaveAssociatedChange
                        // call each; child changes below are linked in both directions. These
                        // audit entries use the creation time of the request they are written on,
                        // with no offset.
                        foreach (Fenvolia.cSupport.Entities.Purchase tmpPurchase in generatedPurchases) {
                            Fenvolia.cSupport.Services.PurchaseService.SaveAssociatedChange(tmpPurchase, (generatedRequest as Fenvolia.cSupport.Entities.Change));
                            Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(new Fenvolia.cSupport.Entities.ChangeAuditHistory {
                                ChangeNumber = (generatedRequest as Fenvolia.cSupport.Entities.Change).Number,  CreatedDate = (generatedRequest as Fenvolia.cSupport.Entities.Change).CreatedDate,
                                Entry = string.Format("- Added to Associated Purchases: {0}.", Fenvolia.cSupport.Services.PurchaseService.GetPurchaseLink(tmpPurchase)) });

                            Fenvolia.cSupport.Services.PurchaseAuditHistoryService.Save(new Fenvolia.cSupport.Entities.PurchaseAuditHistory {
                                PurchaseNumber = tmpPurchase.Number,  CreatedDate = tmpPurchase.CreatedDate,
                                Entry = string.Format("- Added to Associated Changes: {0}.", Fenvolia.cSupport.Services.ChangeService.GetChangeLink(generatedRequest as Fenvolia.cSupport.Entities.Change)) });
                        }
                        foreach (Fenvolia.cSupport.Entities.Change tmpChange in generatedChanges) {
                            Fenvolia.cSupport.Services.ChangeService.SaveAssociatedChange(tmpChange, (generatedRequest as Fenvolia.cSupport.Entities.Change));
                            Fenvolia.cSupport.Entities.ChangeAuditHistory auditRecord5 = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
                            auditRecord5.ChangeNumber = tmpChange.Number;
                            auditRecord5.CreatedDate = tmpChange.CreatedDate;
                            auditRecord5.Entry = string.Format("- Added to Associated Changes: {0}.", Fenvolia.cSupport.Services.ChangeService.GetChangeLink(generatedRequest as Fenvolia.cSupport.Entities.Change));
                            Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(auditRecord5);
                            
                            Fenvolia.cSupport.Services.ChangeService.SaveAssociatedChange(generatedRequest as Fenvolia.cSupport.Entities.Change, tmpChange);
                            auditRecord5 = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
                            auditRecord5.ChangeNumber = (generatedRequest as Fenvolia.cSupport.Entities.Change).Number;
                            auditRecord5.CreatedDate = (generatedRequest as Fenvolia.cSupport.Entities.Change).CreatedDate;
                            auditRecord5.Entry = string.Format("- Added to Associated Changes: {0}.", Fenvolia.cSupport.Services.ChangeService.GetChangeLink(tmpChange));
                            Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(auditRecord5);
                        }
                    }


                    // Commit is reached only when every step above has returned without throwing.
                    Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
                } catch (System.Exception tmpThrow) {
                    // Roll back transaction on error
                    if (Fenvolia.Data.Access.TransactionManager.InTransaction) {
                        Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(tmpThrow);
                    }
                    throw;
                }
            } else if (entry.IsPurchase) {
                helper.BuiltEntry.PurchaseTemplate = entry.PurchaseTemplate;
                // The purchase is built from the template with eudUrl and a creation time of Now
                // plus counter × 10 ms, like the change branch. It is saved only inside the
                // transaction below, and only if enabled.
                generatedRequest = Fenvolia.cSupport.Services.PurchaseService.GetPurchaseFromTemplate(entry.TemplateIdentifier, customer, eudUrl, System.DateTime.Now.AddMilliseconds(counter * 10), rep);
                counter++;
                
                Fenvolia.cSupport.Entities.Collections.PurchaseProductCollection purchaseProducts = new Fenvolia.cSupport.Entities.Collections.PurchaseProductCollection();
                Fenvolia.cSupport.Entities.Collections.ChangeCollection generatedChanges = new Fenvolia.cSupport.Entities.Collections.ChangeCollection();
                Fenvolia.cSupport.Entities.Collections.PurchaseCollection generatedPurchases = new Fenvolia.cSupport.Entities.Collections.PurchaseCollection();
                // For an enabled entry, each catalog product becomes a PurchaseProduct loaded from
                // its template product. Quantity, rate and comments are overridden, and delivery
                // and expected dates only when present. The products are saved only after the
                // purchase exists.
                if (isEnabled) {
                    foreach (Fenvolia.cSupport.Entities.ServiceCatalogEntry.ServiceCatalogEntryProduct product in entry.ServiceCatalogEntryProducts) {
                        Fenvolia.cSupport.Entities.PurchaseProduct tmpPurchaseProduct = (Fenvolia.cSupport.Entities.PurchaseProduct)TemplateProductService.Get(product.TemplateProductId, new Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan(true));
                        tmpPurchaseProduct.Quantity = product.Quantity;
                        tmpPurchaseProduct.Rate = product.Rate;
                        tmpPurchaseProduct.Comments = product.Comments;
                        if (product.Delivery.HasValue) {
                            tmpPurchaseProduct.DeliveryDate = product.Delivery.Value;
                        }
                        if (product.Expected.HasValue) {
                            tmpPurchaseProduct.ExpectedDate = product.Expected.Value;
                        }
                        purchaseProducts.Add(tmpPurchaseProduct);
                    }
                } else {
                    //Disabled so save the related ids for later when we can actually create the template products
                    System.Text.StringBuilder tmpIds = new System.Text.StringBuilder();
                    // For a disabled entry, the template product ids are joined with colons and
                    // the trailing colon is trimmed: ids 4 and 9 give "4:9:", then "4:9". With no
                    // products nothing is set, and EvaluateDependents then adds no line items.
                    foreach (Fenvolia.cSupport.Entities.ServiceCatalogEntry.ServiceCatalogEntryProduct product in entry.ServiceCatalogEntryProducts) {
                        tmpIds.AppendFormat("{0}:", product.TemplateProductId);
                    }
                    if (tmpIds.Length > 0) {
                        helper.BuiltEntry.SelectedTemplateProductIds = tmpIds.ToString().TrimEnd(":".ToCharArray());
                    }
                }
                
                foreach (Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry childEntry in entry.Children) {
                    Fenvolia.cSupport.Entities.ServiceCatalogEntry.ServiceCatalogHelper childHelper = EvaluateAndSaveService(childEntry, customer, counter, eudUrl, orderResults, rootName);
                    if (childHelper.WorkItem is Fenvolia.cSupport.Entities.Change) {
                        generatedChanges.Add(childHelper.WorkItem as Fenvolia.cSupport.Entities.Change);
                    } else if (childHelper.WorkItem is Fenvolia.cSupport.Entities.Purchase) {
                        generatedPurchases.Add(childHelper.WorkItem as Fenvolia.cSupport.Entities.Purchase);
                    }
                    children.Add(childHelper.BuiltEntry);
                }
                helper.BuiltEntry.Children = children;
                foreach (Fenvolia.cSupport.Entities.ServiceCatalogEntry dependency in entry.ServiceCatalogEntryDependencies){
                    Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry tmpBuiltEntry = helper.BuiltEntry.GetEntryFromHierarchyByServiceCatalogEntry(dependency);
                    helper.BuiltEntry.Dependencies.Add(new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(tmpBuiltEntry.Identifier));
                }
                
                // Unlike the change branch, this test uses IsNew, and the configuration item is
                // set on the built entry only, not on the purchase.
                if (entry.ConfigurationItem != null && !entry.ConfigurationItem.IsNew) {
                    helper.BuiltEntry.ConfigurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem(entry.ConfigurationItem.Identifier);
                }

                try {
                    Fenvolia.Data.Access.TransactionManager.BeginTransaction();
                    if (isEnabled) {
                        (generatedRequest as Fenvolia.cSupport.Entities.Purchase).AssociatedCost = entry.AssociatedCost;
                        Fenvolia.cSupport.Services.PurchaseService.Save(generatedRequest as Fenvolia.cSupport.Entities.Purchase);
                    }
                    // The second column of the order result is the purchase Title, where the
                    // change branch writes "Change".
                    orderResults.Add(new Fenvolia.cSupport.Entities.ServiceCatalog.OrderResult(entry.Name, (generatedRequest as Fenvolia.cSupport.Entities.Purchase).Title, isEnabled ? (generatedRequest as Fenvolia.cSupport.Entities.Purchase).Number : string.Empty));
                    
                    if (isEnabled) {
                        helper.WorkItem = generatedRequest;
                        helper.BuiltEntry.Purchase = new Fenvolia.cSupport.Entities.Purchase(generatedRequest.Identifier);
                    }
                    
                    Save(helper.BuiltEntry);
                    
                    string customFieldsChangeLog = string.Empty;
                    if (isEnabled) {
                        customFieldsChangeLog = Fenvolia.cSupport.Services.CustomFieldsService.SaveCustomFieldsForWorkItem(helper.BuiltEntry.CustomFields, generatedRequest.Number, generatedRequest.Identifier, Fenvolia.cSupport.Data.Proxy.CustomCollectionType.PURCHASES);
                    }
                    
                    foreach (Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry child in children) {
                        Save(new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(child.Identifier){ Parent = new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(helper.BuiltEntry.Identifier) });
                    }
                    
                    if (isEnabled) {
                        Fenvolia.cSupport.Services.PurchaseNotificationService.Save(new Fenvolia.cSupport.Entities.PurchaseNotification {
                            PurchaseEvent = Fenvolia.cSupport.Entities.PurchaseNotificationEvent.AssigneeChanged,
                            Author = new Fenvolia.cSupport.Entities.SupportRepresentative(),
                            DateCreated = (generatedRequest as Fenvolia.cSupport.Entities.Purchase).CreatedDate,
                            Purchase = new Fenvolia.cSupport.Entities.Purchase((generatedRequest as Fenvolia.cSupport.Entities.Purchase).Identifier),
                            PurchaseNumber = (generatedRequest as Fenvolia.cSupport.Entities.Purchase).Number,
                            InitiatingSupportRep = new Fenvolia.cSupport.Entities.SupportRepresentative()
                        });
                        Fenvolia.cSupport.Entities.PurchaseAuditHistory auditRecord2 = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
                        auditRecord2.PurchaseNumber = (generatedRequest as Fenvolia.cSupport.Entities.Purchase).Number;
                        auditRecord2.CreatedDate = (generatedRequest as Fenvolia.cSupport.Entities.Purchase).CreatedDate;
                        Fenvolia.cSupport.Entities.SupportRepresentative tmpRep = new Fenvolia.cSupport.Entities.SupportRepresentative();
                        try {
                            tmpRep = new Fenvolia.cSupport.Entities.SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                        } catch {/* Ignore*/
                        }
                        auditRecord2.Entry = string.Format("- Purchase Request created via {0} Service Request submission by {1}.", rootName, tmpRep.DisplayName);
                        Fenvolia.cSupport.Services.PurchaseAuditHistoryService.Save(auditRecord2);
                        
                        if (!string.IsNullOrEmpty(customFieldsChangeLog)) {
                            Fenvolia.cSupport.Entities.PurchaseAuditHistory customChangeHistory = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
                            customChangeHistory.PurchaseNumber = (generatedRequest as Fenvolia.cSupport.Entities.Purchase).Number;
                            customChangeHistory.CreatedDate = (generatedRequest as Fenvolia.cSupport.Entities.Purchase).CreatedDate.AddMilliseconds(250);
                            customChangeHistory.Entry = customFieldsChangeLog;
                            
                            Fenvolia.cSupport.Services.PurchaseAuditHistoryService.Save(customChangeHistory);
                        }
                        
                        // Child changes are linked to this purchase by one call each, while child
                        // purchases below are linked in both directions. Each link is audited on
                        // both sides at that request's own CreatedDate.
                        foreach (Fenvolia.cSupport.Entities.Change tmpChange in generatedChanges) {
                            Fenvolia.cSupport.Services.PurchaseService.SaveAssociatedChange(generatedRequest as Fenvolia.cSupport.Entities.Purchase, tmpChange);
                            Fenvolia.cSupport.Services.PurchaseAuditHistoryService.Save(new Fenvolia.cSupport.Entities.PurchaseAuditHistory {
                                PurchaseNumber = (generatedRequest as Fenvolia.cSupport.Entities.Purchase).Number, CreatedDate = (generatedRequest as Fenvolia.cSupport.Entities.Purchase).CreatedDate,
                                Entry = string.Format("- Added to Associated Changes: {0}.", Fenvolia.cSupport.Services.ChangeService.GetChangeLink(tmpChange)) });

                            Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(new Fenvolia.cSupport.Entities.ChangeAuditHistory {
                                ChangeNumber = tmpChange.Number,   CreatedDate = tmpChange.CreatedDate,
                                Entry = string.Format("- Added to Associated Purchases: {0}.", Fenvolia.cSupport.Services.PurchaseService.GetPurchaseLink(generatedRequest as Fenvolia.cSupport.Entities.Purchase)) });
                        }
                        foreach (Fenvolia.cSupport.Entities.Purchase tmpPurchase in generatedPurchases) {
                            Fenvolia.cSupport.Services.PurchaseService.SaveAssociatedPurchase(tmpPurchase, generatedRequest as Fenvolia.cSupport.Entities.Purchase);
                            Fenvolia.cSupport.Entities.PurchaseAuditHistory auditRecord3 = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
                            auditRecord3.PurchaseNumber = tmpPurchase.Number;
                            auditRecord3.CreatedDate = tmpPurchase.CreatedDate;
                            auditRecord3.Entry = string.Format("- Added to Associated Purchases: {0}.", Fenvolia.cSupport.Services.PurchaseService.GetPurchaseLink(generatedRequest as Fenvolia.cSupport.Entities.Purchase));
                            Fenvolia.cSupport.Services.PurchaseAuditHistoryService.Save(auditRecord3);
                            
                            Fenvolia.cSupport.Services.PurchaseService.SaveAssociatedPurchase(generatedRequest as Fenvolia.cSupport.Entities.Purchase, tmpPurchase);
                            auditRecord3 = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
                            auditRecord3.PurchaseNumber = (generatedRequest as Fenvolia.cSupport.Entities.Purchase).Number;
                            auditRecord3.CreatedDate = (generatedRequest as Fenvolia.cSupport.Entities.Purchase).CreatedDate;
                            auditRecord3.Entry = string.Format("- Added to Associated Purchases: {0}.", Fenvolia.cSupport.Services.PurchaseService.GetPurchaseLink(tmpPurchase));
                            Fenvolia.cSupport.Services.PurchaseAuditHistoryService.Save(auditRecord3);
                        }
                        // Line items are attached to the saved purchase by identifier and saved.
                        // Each is then audited at CreatedDate + 10 ms with the product name, whose
                        // slot is switched on before it is read.
                        foreach (Fenvolia.cSupport.Entities.PurchaseProduct product in purchaseProducts) {
                            product.Purchase = new Fenvolia.cSupport.Entities.Purchase((generatedRequest as Fenvolia.cSupport.Entities.Purchase).Identifier);
                            Fenvolia.cSupport.Services.PurchaseProductService.Save(product);
                            product.LoadSpan.VendorProduct.Product.Name.Load = true;
                            Fenvolia.cSupport.Entities.PurchaseAuditHistory auditRecord4 = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
                            auditRecord4.PurchaseNumber = (generatedRequest as Fenvolia.cSupport.Entities.Purchase).Number;
                            auditRecord4.CreatedDate = (generatedRequest as Fenvolia.cSupport.Entities.Purchase).CreatedDate.AddMilliseconds(10);
                            auditRecord4.Entry = string.Format("- Added to Line Items: {0}.<br>", product.VendorProduct.Product.Name);
                            Fenvolia.cSupport.Services.PurchaseAuditHistoryService.Save(auditRecord4);
                        }
                    }

                    Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
                } catch (System.Exception tmpThrow) {
                    // Roll back transaction on error
                    if (Fenvolia.Data.Access.TransactionManager.InTransaction) {
                        Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(tmpThrow);
                    }
                    throw;
                }
            } else if (entry.IsPlaceHolder || !string.IsNullOrEmpty(entry.Link)) {
                
                // Placeholder and link entries make no request and add no order result, but
                // counter is still incremented, so children receive the next 10 ms offset.
                counter++;
                //Is a place holder do not generate a request
                foreach (Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry childEntry in entry.Children) {
                    // Children are evaluated recursively, but their generated requests are not
                    // linked to anything at this level; only their built entries are kept.
                    Fenvolia.cSupport.Entities.ServiceCatalogEntry.ServiceCatalogHelper childHelper = EvaluateAndSaveService(childEntry, customer, counter, eudUrl, orderResults, rootName);
                    children.Add(childHelper.BuiltEntry);
                }
                
                // The configuration item is set on the built entry only; a null item or an
                // identifier of 0 or below attaches nothing.
                if (entry.ConfigurationItem != null && entry.ConfigurationItem.Identifier > 0) {
                    Fenvolia.cSupport.Entities.ConfigurationItem tmpConfigItem = new Fenvolia.cSupport.Entities.ConfigurationItem(entry.ConfigurationItem.Identifier);
                    tmpConfigItem.LoadSpan.Name.Load = true;
                    helper.BuiltEntry.ConfigurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem(entry.ConfigurationItem.Identifier);
                }

                // This transaction writes only the built entry and the children's Parent links,
                // using the same rollback-and-rethrow handling as the other branches.
                try {
                    Fenvolia.Data.Access.TransactionManager.BeginTransaction();
                    Save(helper.BuiltEntry);
            
                    foreach (Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry child in children) {
                        Save(new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(child.Identifier){ Parent = new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(helper.BuiltEntry.Identifier) });
                    }
                    
                    Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
                } catch (System.Exception tmpThrow) {
                    // Roll back transaction on error
                    if (Fenvolia.Data.Access.TransactionManager.InTransaction) {
                        Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(tmpThrow);
                    }
                    throw;
                }
            }
            
            // An entry that matches none of the three branches comes back with its BuiltEntry
            // unsaved and no WorkItem set.
            return helper;
        }
        
        /// <summary>
        /// Records one stored link meaning dependent depends on dependee; SaveDependencies calls it
        /// with the entry being saved as dependent. Both entities are validated before a provider
        /// is created.
        /// </summary>
        public static void AddDependency(Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry dependent, Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry dependee) {
            ServiceBase.ValidateEntity(dependent, "dependent");
            ServiceBase.ValidateEntity(dependee, "dependee");
            using (Fenvolia.cSupport.Providers.BuiltServiceCatalogEntryProvider provider = new Fenvolia.cSupport.Providers.BuiltServiceCatalogEntryProvider()) {
                provider.AddDependency(dependent, dependee);
            }
        }
        
        /// <summary>
        /// Removes one stored link made by AddDependency; SaveDependencies calls it for links no
        /// longer present in the entry's Dependencies collection.
        /// </summary>
        public static void RemoveDependency(Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry dependent, Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry dependee) {
            ServiceBase.ValidateEntity(dependent, "dependent");
            ServiceBase.ValidateEntity(dependee, "dependee");
            using (Fenvolia.cSupport.Providers.BuiltServiceCatalogEntryProvider provider = new Fenvolia.cSupport.Providers.BuiltServiceCatalogEntryProvider()) {
                provider.RemoveDependency(dependent, dependee);
            }
        }
    }
}
