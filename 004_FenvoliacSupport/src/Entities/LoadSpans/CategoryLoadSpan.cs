/*
 * Describes which parts of a category to load. On top of the generated base, it holds seven child
 * load spans, including a nested CategoryLoadSpan for Children. Each getter creates its child only
 * on first access, with Load false and this span as the instantiating span. The copy constructor
 * and Merge combine two spans, and LoadProperties and IsDirty roll the children's flags up into
 * one answer. Two LoadSetTrue handlers switch on dependent fields when the SLA span or the groups
 * span raises that event.
 */
using System;



namespace Fenvolia.cSupport.Entities.LoadSpans
{
  public class CategoryLoadSpan : Generated.CategoryLoadSpanBase
  {
    /// <summary>
    /// These fields stay null until their getter first runs. The copy constructor sets only those
    /// whose source child has Load true.
    /// </summary>
    private CustomerLoadSpan otherCustomersToNotify = null;
    private SupportRepresentativeLoadSpan otherRepsToNotify = null;
    private ServiceLevelAgreementLoadSpan serviceLevelAgreement = null;
    private CorrespondenceTemplateLoadSpan associatedCorrespondenceTemplates = null;
    private SkillLoadSpan skills = null;
    private GroupLoadSpan groupsWithAccess = null;
    private CategoryLoadSpan children = null;

    public CategoryLoadSpan()
      : this(false, null)
    { }

    public CategoryLoadSpan(bool loadAllProperties)
      : this(loadAllProperties, null)
    { }

    internal CategoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
      : base(loadAllProperties, instantiatingLoadSpan)
    { }

    /// <summary>
    /// Deep copy: a child is cloned only when the source's child has Load true, so unloaded
    /// branches stay null and are recreated empty on demand. Reading the source's getters creates
    /// any children it is missing, as a side effect.
    /// </summary>
    internal CategoryLoadSpan(CategoryLoadSpan loadSpan)
      : base(loadSpan)
    {
      // recursively clone all of the children
      if (loadSpan.OtherCustomersToNotify.Load)
        this.otherCustomersToNotify = new CustomerLoadSpan(loadSpan.OtherCustomersToNotify);
      if (loadSpan.OtherRepsToNotify.Load)
        this.otherRepsToNotify = new SupportRepresentativeLoadSpan(loadSpan.OtherRepsToNotify);
      if (loadSpan.Skills.Load)
        this.skills = new SkillLoadSpan(loadSpan.Skills);
      if (loadSpan.ServiceLevelAgreement.Load)
        this.serviceLevelAgreement = new ServiceLevelAgreementLoadSpan(loadSpan.ServiceLevelAgreement);
      if (loadSpan.GroupsWithAccess.Load)
        this.groupsWithAccess = new GroupLoadSpan(loadSpan.GroupsWithAccess);
      // Children is itself a CategoryLoadSpan, so this call recurses down the source's loaded
      // category tree.
      if (loadSpan.Children.Load)
        this.children = new CategoryLoadSpan(loadSpan.Children);
      if (loadSpan.AssociatedCorrespondenceTemplates.Load)
        this.associatedCorrespondenceTemplates = new CorrespondenceTemplateLoadSpan(loadSpan.AssociatedCorrespondenceTemplates);
    }

    public CustomerLoadSpan OtherCustomersToNotify
    {
      get
      {
        if (this.otherCustomersToNotify == null)
          this.otherCustomersToNotify = new CustomerLoadSpan(false, this);
        return this.otherCustomersToNotify;
      }
    }

    public SupportRepresentativeLoadSpan OtherRepsToNotify
    {
      get
      {
        if (this.otherRepsToNotify == null)
          this.otherRepsToNotify = new SupportRepresentativeLoadSpan(false, this);
        return this.otherRepsToNotify;
      }
    }

    public ServiceLevelAgreementLoadSpan ServiceLevelAgreement
    {
      get
      {
        if (this.serviceLevelAgreement == null)
        {
          this.serviceLevelAgreement = new ServiceLevelAgreementLoadSpan(false, this);
          // The handler is attached once, when the span is first created. It turns on SlaID
          // whenever this child raises LoadSetTrue.
          this.serviceLevelAgreement.LoadSetTrue += new EmptyEventHandler(ServiceLevelAgreement_LoadSetTrue);
        }
        return this.serviceLevelAgreement;
      }
    }

    public SkillLoadSpan Skills
    {
      get
      {
        if (this.skills == null)
          this.skills = new SkillLoadSpan(false, this);
        return this.skills;
      }
    }

    public GroupLoadSpan GroupsWithAccess
    {
      get
      {
        if (this.groupsWithAccess == null)
        {
          this.groupsWithAccess = new GroupLoadSpan(false, this);
          this.groupsWithAccess.LoadSetTrue += new EmptyEventHandler(GroupsWithAccess_LoadSetTrue);
        }
        return this.groupsWithAccess;
      }
    }

    public CategoryLoadSpan Children
    {
      get
      {
        // Creating Children only on access keeps a new category span from building an endless
        // chain of nested Children spans.
        if (this.children == null)
          this.children = new CategoryLoadSpan(false, this);
        return this.children;
      }
    }

    public CorrespondenceTemplateLoadSpan AssociatedCorrespondenceTemplates
    {
      get
      {
        if (this.associatedCorrespondenceTemplates == null)
          this.associatedCorrespondenceTemplates = new CorrespondenceTemplateLoadSpan(false, this);
        return this.associatedCorrespondenceTemplates;
      }
    }

    internal override bool LoadProperties
    {
      get
      {
        // True if the base fields or any child span is loaded; for example, with only
        // Children.Load set, it returns true. The getters used here can create missing children,
        // though || stops at the first true.
        return base.LoadProperties || OtherCustomersToNotify.Load || OtherRepsToNotify.Load || ServiceLevelAgreement.Load
          || Skills.Load || GroupsWithAccess.Load || Children.Load || AssociatedCorrespondenceTemplates.Load;
      }
    }

    public bool IsDirty
    {
      get
      {
        // Dirty if the generated base reports dirty or if any child's State equals
        // LoadSpanState.Dirty. Like LoadProperties, evaluating it can create child spans.
        return base.IsBaseDirty || OtherCustomersToNotify.State.Equals(LoadSpanState.Dirty) 
          || OtherRepsToNotify.State.Equals(LoadSpanState.Dirty) || ServiceLevelAgreement.State.Equals(LoadSpanState.Dirty) 
          || Skills.State.Equals(LoadSpanState.Dirty) || GroupsWithAccess.State.Equals(LoadSpanState.Dirty) 
          || Children.State.Equals(LoadSpanState.Dirty) || AssociatedCorrespondenceTemplates.State.Equals(LoadSpanState.Dirty);
      }
    }

    private bool IsBaseDirty
    {
      get
      {
        return true;
      }
    }

    internal override void Merge(CategoryLoadSpan loadSpan)
    {
      base.Merge(loadSpan);

      // For each child, the incoming span is merged in only when its Load is true, and its State
      // is passed to SetState either way. For example, an incoming Skills span with Load false is
      // not merged, but its state is still handed over.
      if (loadSpan.OtherCustomersToNotify.Load)
        OtherCustomersToNotify.Merge(loadSpan.OtherCustomersToNotify);
      OtherCustomersToNotify.SetState(loadSpan.OtherCustomersToNotify.State);

      if (loadSpan.OtherRepsToNotify.Load)
        OtherRepsToNotify.Merge(loadSpan.OtherRepsToNotify);
      OtherRepsToNotify.SetState(loadSpan.OtherRepsToNotify.State);

      if (loadSpan.ServiceLevelAgreement.Load)
        ServiceLevelAgreement.Merge(loadSpan.ServiceLevelAgreement);
      ServiceLevelAgreement.SetState(loadSpan.ServiceLevelAgreement.State);

      if (loadSpan.Skills.Load)
        Skills.Merge(loadSpan.Skills);
      Skills.SetState(loadSpan.Skills.State);

      if (loadSpan.GroupsWithAccess.Load)
        GroupsWithAccess.Merge(loadSpan.GroupsWithAccess);

      if (loadSpan.Children.Load)
        Children.Merge(loadSpan.Children);

      if (loadSpan.AssociatedCorrespondenceTemplates.Load)
        AssociatedCorrespondenceTemplates.Merge(loadSpan.AssociatedCorrespondenceTemplates);
      AssociatedCorrespondenceTemplates.SetState(loadSpan.AssociatedCorrespondenceTemplates.State);

      // The states of GroupsWithAccess and Children are applied here, after the template merge,
      // not beside their own merges.
      GroupsWithAccess.SetState(loadSpan.GroupsWithAccess.State);
      Children.SetState(loadSpan.Children.State);
    }

    public override void LoadAllProperties()
    {
      base.LoadAllProperties();

      OtherCustomersToNotify.Load = true;
      OtherRepsToNotify.Load = true;
      ServiceLevelAgreement.Load = true;
      Skills.Load = true;
      GroupsWithAccess.Load = true;
      Children.Load = true;
      AssociatedCorrespondenceTemplates.Load = true;
    }

    /// <summary>
    /// Turns on GroupsWithAccess and its GroupType both here and on Parent, and also loads Parent
    /// itself. Only one level of ancestry is covered.
    /// </summary>
    public void LoadGroupAccessProperties()
    {
      GroupsWithAccess.Load = true;
      GroupsWithAccess.GroupType.Load = true;

      Parent.Load = true;
      Parent.GroupsWithAccess.Load = true;
      Parent.GroupsWithAccess.GroupType.Load = true;
    }

    private void ServiceLevelAgreement_LoadSetTrue()
    {
      // if we want to load SLA, make sure we load the ID too
      SlaID.Load = true;
    }

    private void GroupsWithAccess_LoadSetTrue()
    {
      // Unsubscribing with a fresh delegate works because delegates with the same target and
      // method compare equal. As a result, the handler runs only on the first LoadSetTrue from
      // this groups span.
      groupsWithAccess.LoadSetTrue -= new EmptyEventHandler(GroupsWithAccess_LoadSetTrue);
      // turn on GroupType if it's not already
      GroupsWithAccess.GroupType.Load = true;
    }
  }
}
