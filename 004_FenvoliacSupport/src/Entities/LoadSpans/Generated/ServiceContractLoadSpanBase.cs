/*
 * Records which fields of a service contract are selected for loading and which have changed. Each
 * of the 40 scalar fields gets one LoadSpanProperty holding a Load flag and a State, and four
 * nested load spans cover status, author, modifier and template. All of these are created lazily
 * by their getters, and every other member goes through those getters. The copy constructor clones
 * the Load flags, and Merge folds another span's flags and states into this one. LoadProperties
 * and IsBaseDirty summarise the flags and states, and LoadAllProperties turns every flag on.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
   /// <summary>
   /// Only subclasses can be instantiated. The 40 scalar properties and the four nested spans each
   /// appear in the copy constructor, LoadProperties, IsBaseDirty, Merge and LoadAllProperties. A
   /// field added to the class must be added to all five, or that operation will skip it without
   /// any error.
   /// </summary>
   public abstract class ServiceContractLoadSpanBase : Fenvolia.cSupport.Entities.LoadSpans.LoadSpanBase {
      /// <summary>
      /// Backing fields for the scalar properties. Each stays null until its getter first runs, and
      /// nothing in this class reads these fields except their own getters. A null field therefore
      /// means "never touched", not "not loaded".
      /// </summary>
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty guid;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty number;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty customNumber;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty enableAutomatedReminder;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty comments;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty usedCount;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty durationCount;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty durationStart;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty durationEnd;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty contractID;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty name;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty sundayStartTime;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty sundayEndTime;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty mondayStartTime;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty mondayEndTime;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty tuesdayStartTime;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty tuesdayEndTime;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty wednesdayStartTime;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty wednesdayEndTime;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty thursdayStartTime;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty thursdayEndTime;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty fridayStartTime;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty fridayEndTime;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty saturdayStartTime;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty saturdayEndTime;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty createdDate;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty modifiedDate;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty expiredDate;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty reminderValueOne;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty reminderValueTwo;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty reminderOneSent;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty reminderTwoSent;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty daysOpen;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty contractType;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty whoToNotifyOnInitialSave;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty whoToNotifyOnDurationChange;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty whoToNotifyOnContractDecremented;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty whoToNotifyOnStatusChange;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty whoToNotifyOnAutomatedReminder;
      private Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty durationCountType;
      /// <summary>
      /// Backing fields for the nested spans. The copy constructor may assign them directly with
      /// clones. Otherwise they stay null until the matching getter builds an empty span owned by
      /// this one.
      /// </summary>
      private ServiceContractStatusLoadSpan status;
      private SupportRepresentativeLoadSpan author;
      private SupportRepresentativeLoadSpan modifiedBy;
      private ServiceContractTemplateLoadSpan template;

      /// <summary>
      /// Copy constructor. It first runs the (false, null) constructor, so the copy is not asked to
      /// load everything and has no instantiating span. It then copies the span-level flag and each
      /// scalar Load flag one by one, and clones only the nested spans the source marks for
      /// loading. No State value is copied anywhere here, so the copy keeps the states its own
      /// properties start with. Passing a null loadSpan fails on the first member access.
      /// </summary>
      protected ServiceContractLoadSpanBase( ServiceContractLoadSpanBase loadSpan ) : this( false, null ) {
         // The span-level Load flag inherited from LoadSpanBase is copied before the per-field
         // flags. Each following assignment reads the source through its getter, which creates the
         // source's property object if it had none.
         Load = loadSpan.Load;
         // Only the Load flag of each property is carried over. The new property objects come from
         // this span's own getters, so the copy never shares a LoadSpanProperty instance with the
         // source.
         Guid.Load = loadSpan.Guid.Load;
         Number.Load = loadSpan.Number.Load;
         CustomNumber.Load = loadSpan.CustomNumber.Load;
         EnableAutomatedReminder.Load = loadSpan.EnableAutomatedReminder.Load;
         Comments.Load = loadSpan.Comments.Load;
         UsedCount.Load = loadSpan.UsedCount.Load;
         DurationCount.Load = loadSpan.DurationCount.Load;
         DurationStart.Load = loadSpan.DurationStart.Load;
         DurationEnd.Load = loadSpan.DurationEnd.Load;
         ContractID.Load = loadSpan.ContractID.Load;
         Name.Load = loadSpan.Name.Load;
         SundayStartTime.Load = loadSpan.SundayStartTime.Load;
         SundayEndTime.Load = loadSpan.SundayEndTime.Load;
         MondayStartTime.Load = loadSpan.MondayStartTime.Load;
         MondayEndTime.Load = loadSpan.MondayEndTime.Load;
         TuesdayStartTime.Load = loadSpan.TuesdayStartTime.Load;
         TuesdayEndTime.Load = loadSpan.TuesdayEndTime.Load;
         WednesdayStartTime.Load = loadSpan.WednesdayStartTime.Load;
         WednesdayEndTime.Load = loadSpan.WednesdayEndTime.Load;
         ThursdayStartTime.Load = loadSpan.ThursdayStartTime.Load;
         ThursdayEndTime.Load = loadSpan.ThursdayEndTime.Load;
         FridayStartTime.Load = loadSpan.FridayStartTime.Load;
         FridayEndTime.Load = loadSpan.FridayEndTime.Load;
         SaturdayStartTime.Load = loadSpan.SaturdayStartTime.Load;
         SaturdayEndTime.Load = loadSpan.SaturdayEndTime.Load;
         CreatedDate.Load = loadSpan.CreatedDate.Load;
         ModifiedDate.Load = loadSpan.ModifiedDate.Load;
         ExpiredDate.Load = loadSpan.ExpiredDate.Load;
         ReminderValueOne.Load = loadSpan.ReminderValueOne.Load;
         ReminderValueTwo.Load = loadSpan.ReminderValueTwo.Load;
         ReminderOneSent.Load = loadSpan.ReminderOneSent.Load;
         ReminderTwoSent.Load = loadSpan.ReminderTwoSent.Load;
         DaysOpen.Load = loadSpan.DaysOpen.Load;
         ContractType.Load = loadSpan.ContractType.Load;
         WhoToNotifyOnInitialSave.Load = loadSpan.WhoToNotifyOnInitialSave.Load;
         WhoToNotifyOnDurationChange.Load = loadSpan.WhoToNotifyOnDurationChange.Load;
         WhoToNotifyOnContractDecremented.Load = loadSpan.WhoToNotifyOnContractDecremented.Load;
         WhoToNotifyOnStatusChange.Load = loadSpan.WhoToNotifyOnStatusChange.Load;
         WhoToNotifyOnAutomatedReminder.Load = loadSpan.WhoToNotifyOnAutomatedReminder.Load;
         DurationCountType.Load = loadSpan.DurationCountType.Load;
         // A nested span is cloned only when the source marks it for loading. Otherwise the field
         // stays null, and the Status getter later builds a fresh span with this one as its
         // instantiating span. Reading loadSpan.Status also creates an empty nested span on the
         // source if it had none.
         if( loadSpan.Status.Load ) {
            status = new ServiceContractStatusLoadSpan( loadSpan.Status );
         }
         if( loadSpan.Author.Load ) {
            author = new SupportRepresentativeLoadSpan( loadSpan.Author );
         }
         // Author and ModifiedBy share a type but are cloned into two separate instances, so later
         // changes to one copy's flags leave the other untouched.
         if( loadSpan.ModifiedBy.Load ) {
            modifiedBy = new SupportRepresentativeLoadSpan( loadSpan.ModifiedBy );
         }
         // The template clone follows the same rule: it exists only when the source's
         // Template.Load is true.
         if( loadSpan.Template.Load ) {
            template = new ServiceContractTemplateLoadSpan( loadSpan.Template );
         }
      }

      /// <summary>
      /// Forwards both arguments to LoadSpanBase unchanged and creates no properties; every field
      /// here is filled lazily. The nested-span getters call the nested types' version of this
      /// constructor with false and this span as the instantiating span.
      /// </summary>
      protected ServiceContractLoadSpanBase( bool loadAllProperties, LoadSpanBase instantiatingLoadSpan ) : base( loadAllProperties, instantiatingLoadSpan ) {}

      /// <summary>
      /// Creates the property on first read, passing this span as its owner. Every later read
      /// returns the same instance, so a flag set through it persists for the life of this span.
      /// The other scalar getters below follow the same pattern.
      /// </summary>
      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty Guid {
         get {
            if( guid == null ) {
               guid = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return guid;
         }
      }

      /// <summary>
      /// Like Guid, this property is owned by this span. Setting Number.Load affects only this span
      /// and any span that later copies or merges from it.
      /// </summary>
      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty Number {
         get {
            if( number == null ) {
               number = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return number;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty CustomNumber {
         get {
            if( customNumber == null ) {
               customNumber = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return customNumber;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty EnableAutomatedReminder {
         get {
            if( enableAutomatedReminder == null ) {
               enableAutomatedReminder = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return enableAutomatedReminder;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty Comments {
         get {
            if( comments == null ) {
               comments = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return comments;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty UsedCount {
         get {
            if( usedCount == null ) {
               usedCount = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return usedCount;
         }
      }

      /// <summary>
      /// DurationCount, DurationStart and DurationEnd are three independent properties. Selecting
      /// one for loading does not select the others.
      /// </summary>
      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty DurationCount {
         get {
            if( durationCount == null ) {
               durationCount = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return durationCount;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty DurationStart {
         get {
            if( durationStart == null ) {
               durationStart = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return durationStart;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty DurationEnd {
         get {
            if( durationEnd == null ) {
               durationEnd = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return durationEnd;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty ContractID {
         get {
            if( contractID == null ) {
               contractID = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return contractID;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty Name {
         get {
            if( name == null ) {
               name = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return name;
         }
      }

      /// <summary>
      /// The seven start and end time pairs run from Sunday to Saturday. Each of the fourteen has
      /// its own Load flag and State.
      /// </summary>
      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty SundayStartTime {
         get {
            if( sundayStartTime == null ) {
               sundayStartTime = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return sundayStartTime;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty SundayEndTime {
         get {
            if( sundayEndTime == null ) {
               sundayEndTime = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return sundayEndTime;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty MondayStartTime {
         get {
            if( mondayStartTime == null ) {
               mondayStartTime = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return mondayStartTime;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty MondayEndTime {
         get {
            if( mondayEndTime == null ) {
               mondayEndTime = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return mondayEndTime;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty TuesdayStartTime {
         get {
            if( tuesdayStartTime == null ) {
               tuesdayStartTime = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return tuesdayStartTime;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty TuesdayEndTime {
         get {
            if( tuesdayEndTime == null ) {
               tuesdayEndTime = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return tuesdayEndTime;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty WednesdayStartTime {
         get {
            if( wednesdayStartTime == null ) {
               wednesdayStartTime = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return wednesdayStartTime;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty WednesdayEndTime {
         get {
            if( wednesdayEndTime == null ) {
               wednesdayEndTime = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return wednesdayEndTime;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty ThursdayStartTime {
         get {
            if( thursdayStartTime == null ) {
               thursdayStartTime = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return thursdayStartTime;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty ThursdayEndTime {
         get {
            if( thursdayEndTime == null ) {
               thursdayEndTime = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return thursdayEndTime;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty FridayStartTime {
         get {
            if( fridayStartTime == null ) {
               fridayStartTime = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return fridayStartTime;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty FridayEndTime {
         get {
            if( fridayEndTime == null ) {
               fridayEndTime = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return fridayEndTime;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty SaturdayStartTime {
         get {
            if( saturdayStartTime == null ) {
               saturdayStartTime = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return saturdayStartTime;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty SaturdayEndTime {
         get {
            if( saturdayEndTime == null ) {
               saturdayEndTime = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return saturdayEndTime;
         }
      }

      /// <summary>
      /// CreatedDate, ModifiedDate and ExpiredDate are separate properties with separate flags,
      /// like every other scalar getter here.
      /// </summary>
      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty CreatedDate {
         get {
            if( createdDate == null ) {
               createdDate = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return createdDate;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty ModifiedDate {
         get {
            if( modifiedDate == null ) {
               modifiedDate = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return modifiedDate;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty ExpiredDate {
         get {
            if( expiredDate == null ) {
               expiredDate = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return expiredDate;
         }
      }

      /// <summary>
      /// The two reminder values and the two reminder-sent markers are four independent properties.
      /// Nothing in this class links their flags.
      /// </summary>
      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty ReminderValueOne {
         get {
            if( reminderValueOne == null ) {
               reminderValueOne = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return reminderValueOne;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty ReminderValueTwo {
         get {
            if( reminderValueTwo == null ) {
               reminderValueTwo = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return reminderValueTwo;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty ReminderOneSent {
         get {
            if( reminderOneSent == null ) {
               reminderOneSent = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return reminderOneSent;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty ReminderTwoSent {
         get {
            if( reminderTwoSent == null ) {
               reminderTwoSent = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return reminderTwoSent;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty DaysOpen {
         get {
            if( daysOpen == null ) {
               daysOpen = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return daysOpen;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty ContractType {
         get {
            if( contractType == null ) {
               contractType = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return contractType;
         }
      }

      /// <summary>
      /// The five notify properties each keep their own flag. LoadAllProperties and the copy
      /// constructor handle them one by one like the rest.
      /// </summary>
      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty WhoToNotifyOnInitialSave {
         get {
            if( whoToNotifyOnInitialSave == null ) {
               whoToNotifyOnInitialSave = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return whoToNotifyOnInitialSave;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty WhoToNotifyOnDurationChange {
         get {
            if( whoToNotifyOnDurationChange == null ) {
               whoToNotifyOnDurationChange = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return whoToNotifyOnDurationChange;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty WhoToNotifyOnContractDecremented {
         get {
            if( whoToNotifyOnContractDecremented == null ) {
               whoToNotifyOnContractDecremented = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return whoToNotifyOnContractDecremented;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty WhoToNotifyOnStatusChange {
         get {
            if( whoToNotifyOnStatusChange == null ) {
               whoToNotifyOnStatusChange = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return whoToNotifyOnStatusChange;
         }
      }

      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty WhoToNotifyOnAutomatedReminder {
         get {
            if( whoToNotifyOnAutomatedReminder == null ) {
               whoToNotifyOnAutomatedReminder = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return whoToNotifyOnAutomatedReminder;
         }
      }

      /// <summary>
      /// DurationCountType is the last scalar property. It is also the last scalar term in
      /// LoadProperties, IsBaseDirty, Merge and LoadAllProperties, before the nested spans.
      /// </summary>
      public Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty DurationCountType {
         get {
            if( durationCountType == null ) {
               durationCountType = new Fenvolia.cSupport.Entities.LoadSpans.LoadSpanProperty( this );
            }

            return durationCountType;
         }
      }

      /// <summary>
      /// Unlike the scalar getters, this builds a whole nested span, passing false for
      /// loadAllProperties and this span as its instantiating span. A span reached only through
      /// this getter is not asked to load all its properties.
      /// </summary>
      public ServiceContractStatusLoadSpan Status {
         get {
            if( status == null ) {
               status = new ServiceContractStatusLoadSpan( false, this );
            }
            return status;
         }
      }

      /// <summary>
      /// Built the same way as Status. This getter and ModifiedBy each create their own
      /// SupportRepresentativeLoadSpan, so the two never share one instance.
      /// </summary>
      public SupportRepresentativeLoadSpan Author {
         get {
            if( author == null ) {
               author = new SupportRepresentativeLoadSpan( false, this );
            }
            return author;
         }
      }

      public SupportRepresentativeLoadSpan ModifiedBy {
         get {
            if( modifiedBy == null ) {
               modifiedBy = new SupportRepresentativeLoadSpan( false, this );
            }
            return modifiedBy;
         }
      }

      /// <summary>
      /// Built the same way as Status and Author. The copy constructor bypasses this getter when it
      /// clones a source's template directly into the field.
      /// </summary>
      public ServiceContractTemplateLoadSpan Template {
         get {
            if( template == null ) {
               template = new ServiceContractTemplateLoadSpan( false, this );
            }
            return template;
         }
      }

      /// <summary>
      /// True when at least one scalar property or nested span has Load set. A nested span counts
      /// only by its own flag, not by its inner properties. The || chain stops at the first true
      /// term, and the getters it does reach create their property objects as a side effect.
      /// Example: with only Name.Load true, the first ten terms are false, Name yields true, and
      /// SundayStartTime onward is never read.
      /// </summary>
      internal virtual bool LoadProperties {
         get {
            return Guid.Load || Number.Load || CustomNumber.Load || EnableAutomatedReminder.Load || Comments.Load || UsedCount.Load || DurationCount.Load || DurationStart.Load || DurationEnd.Load || ContractID.Load || Name.Load || SundayStartTime.Load || SundayEndTime.Load || MondayStartTime.Load || MondayEndTime.Load || TuesdayStartTime.Load || TuesdayEndTime.Load || WednesdayStartTime.Load || WednesdayEndTime.Load || ThursdayStartTime.Load || ThursdayEndTime.Load || FridayStartTime.Load || FridayEndTime.Load || SaturdayStartTime.Load || SaturdayEndTime.Load || CreatedDate.Load || ModifiedDate.Load || ExpiredDate.Load || ReminderValueOne.Load || ReminderValueTwo.Load || ReminderOneSent.Load || ReminderTwoSent.Load || DaysOpen.Load || ContractType.Load || WhoToNotifyOnInitialSave.Load || WhoToNotifyOnDurationChange.Load || WhoToNotifyOnContractDecremented.Load || WhoToNotifyOnStatusChange.Load || WhoToNotifyOnAutomatedReminder.Load || DurationCountType.Load || Status.Load || Author.Load || ModifiedBy.Load || Template.Load;
         }
      }

      /// <summary>
      /// True when any of the 44 members reports LoadSpanState.Dirty. The 40 scalar properties are
      /// checked first, then the four nested spans by their own State only. Like LoadProperties,
      /// the chain stops at the first match, so members after a dirty one are not read. Unlike
      /// LoadProperties, this member is not virtual.
      /// </summary>
      internal bool IsBaseDirty {
         get {
            return Guid.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || Number.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || CustomNumber.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || EnableAutomatedReminder.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || Comments.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || UsedCount.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || DurationCount.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || DurationStart.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || DurationEnd.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || ContractID.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || Name.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || SundayStartTime.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || SundayEndTime.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || MondayStartTime.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || MondayEndTime.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || TuesdayStartTime.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || TuesdayEndTime.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || WednesdayStartTime.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || WednesdayEndTime.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || ThursdayStartTime.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || ThursdayEndTime.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || FridayStartTime.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || FridayEndTime.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || SaturdayStartTime.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || SaturdayEndTime.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || CreatedDate.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || ModifiedDate.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || ExpiredDate.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || ReminderValueOne.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || ReminderValueTwo.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || ReminderOneSent.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || ReminderTwoSent.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || DaysOpen.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || ContractType.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || WhoToNotifyOnInitialSave.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || WhoToNotifyOnDurationChange.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || WhoToNotifyOnContractDecremented.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || WhoToNotifyOnStatusChange.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || WhoToNotifyOnAutomatedReminder.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || DurationCountType.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || Status.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || Author.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || ModifiedBy.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty ) || Template.State.Equals( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
         }
      }

      /// <summary>
      /// Folds another span into this one in three passes: OR the scalar Load flags, merge the
      /// marked nested spans, then hand every member's State to SetState. Because the flags are
      /// OR-ed, merging can only turn them on. Example: Comments.Load true here and false on the
      /// other side stays true; DaysOpen.Load false here and true there becomes true. A null
      /// loadSpan fails on the first line.
      /// </summary>
      internal virtual void Merge( ServiceContractLoadSpan loadSpan ) {
         // Each line keeps this span's flag if it is already true, and otherwise takes the other
         // span's flag. The result does not depend on which side selected the field first.
         Guid.Load = Guid.Load || loadSpan.Guid.Load;
         Number.Load = Number.Load || loadSpan.Number.Load;
         CustomNumber.Load = CustomNumber.Load || loadSpan.CustomNumber.Load;
         EnableAutomatedReminder.Load = EnableAutomatedReminder.Load || loadSpan.EnableAutomatedReminder.Load;
         Comments.Load = Comments.Load || loadSpan.Comments.Load;
         UsedCount.Load = UsedCount.Load || loadSpan.UsedCount.Load;
         DurationCount.Load = DurationCount.Load || loadSpan.DurationCount.Load;
         DurationStart.Load = DurationStart.Load || loadSpan.DurationStart.Load;
         DurationEnd.Load = DurationEnd.Load || loadSpan.DurationEnd.Load;
         ContractID.Load = ContractID.Load || loadSpan.ContractID.Load;
         Name.Load = Name.Load || loadSpan.Name.Load;
         SundayStartTime.Load = SundayStartTime.Load || loadSpan.SundayStartTime.Load;
         SundayEndTime.Load = SundayEndTime.Load || loadSpan.SundayEndTime.Load;
         MondayStartTime.Load = MondayStartTime.Load || loadSpan.MondayStartTime.Load;
         MondayEndTime.Load = MondayEndTime.Load || loadSpan.MondayEndTime.Load;
         TuesdayStartTime.Load = TuesdayStartTime.Load || loadSpan.TuesdayStartTime.Load;
         TuesdayEndTime.Load = TuesdayEndTime.Load || loadSpan.TuesdayEndTime.Load;
         WednesdayStartTime.Load = WednesdayStartTime.Load || loadSpan.WednesdayStartTime.Load;
         WednesdayEndTime.Load = WednesdayEndTime.Load || loadSpan.WednesdayEndTime.Load;
         ThursdayStartTime.Load = ThursdayStartTime.Load || loadSpan.ThursdayStartTime.Load;
         ThursdayEndTime.Load = ThursdayEndTime.Load || loadSpan.ThursdayEndTime.Load;
         FridayStartTime.Load = FridayStartTime.Load || loadSpan.FridayStartTime.Load;
         FridayEndTime.Load = FridayEndTime.Load || loadSpan.FridayEndTime.Load;
         SaturdayStartTime.Load = SaturdayStartTime.Load || loadSpan.SaturdayStartTime.Load;
         SaturdayEndTime.Load = SaturdayEndTime.Load || loadSpan.SaturdayEndTime.Load;
         CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
         ModifiedDate.Load = ModifiedDate.Load || loadSpan.ModifiedDate.Load;
         ExpiredDate.Load = ExpiredDate.Load || loadSpan.ExpiredDate.Load;
         ReminderValueOne.Load = ReminderValueOne.Load || loadSpan.ReminderValueOne.Load;
         ReminderValueTwo.Load = ReminderValueTwo.Load || loadSpan.ReminderValueTwo.Load;
         ReminderOneSent.Load = ReminderOneSent.Load || loadSpan.ReminderOneSent.Load;
         ReminderTwoSent.Load = ReminderTwoSent.Load || loadSpan.ReminderTwoSent.Load;
         DaysOpen.Load = DaysOpen.Load || loadSpan.DaysOpen.Load;
         ContractType.Load = ContractType.Load || loadSpan.ContractType.Load;
         WhoToNotifyOnInitialSave.Load = WhoToNotifyOnInitialSave.Load || loadSpan.WhoToNotifyOnInitialSave.Load;
         WhoToNotifyOnDurationChange.Load = WhoToNotifyOnDurationChange.Load || loadSpan.WhoToNotifyOnDurationChange.Load;
         WhoToNotifyOnContractDecremented.Load = WhoToNotifyOnContractDecremented.Load || loadSpan.WhoToNotifyOnContractDecremented.Load;
         WhoToNotifyOnStatusChange.Load = WhoToNotifyOnStatusChange.Load || loadSpan.WhoToNotifyOnStatusChange.Load;
         WhoToNotifyOnAutomatedReminder.Load = WhoToNotifyOnAutomatedReminder.Load || loadSpan.WhoToNotifyOnAutomatedReminder.Load;
         DurationCountType.Load = DurationCountType.Load || loadSpan.DurationCountType.Load;
         // A nested span is merged only when the other side's nested span is marked for loading.
         // Reading Status here creates this side's nested span first if it was null, so the nested
         // Merge always has a target. Reading loadSpan.Status likewise creates one on the other
         // side if it had none.
         if( loadSpan.Status.Load ) {
            Status.Merge( loadSpan.Status );
         }
         if( loadSpan.Author.Load ) {
            Author.Merge( loadSpan.Author );
         }
         // ModifiedBy merges only from the other side's ModifiedBy, never from Author, even though
         // the two share a type.
         if( loadSpan.ModifiedBy.Load ) {
            ModifiedBy.Merge( loadSpan.ModifiedBy );
         }
         if( loadSpan.Template.Load ) {
            Template.Merge( loadSpan.Template );
         }
         // States are handled only after all Load flags and nested merges are done. Each property
         // receives the other side's State through SetState, and what SetState keeps is decided
         // inside LoadSpanProperty. This pass covers every member, whether or not its flag changed
         // above.
         Guid.SetState( loadSpan.Guid.State );
         Number.SetState( loadSpan.Number.State );
         CustomNumber.SetState( loadSpan.CustomNumber.State );
         EnableAutomatedReminder.SetState( loadSpan.EnableAutomatedReminder.State );
         Comments.SetState( loadSpan.Comments.State );
         UsedCount.SetState( loadSpan.UsedCount.State );
         DurationCount.SetState( loadSpan.DurationCount.State );
         DurationStart.SetState( loadSpan.DurationStart.State );
         DurationEnd.SetState( loadSpan.DurationEnd.State );
         ContractID.SetState( loadSpan.ContractID.State );
         Name.SetState( loadSpan.Name.State );
         SundayStartTime.SetState( loadSpan.SundayStartTime.State );
         SundayEndTime.SetState( loadSpan.SundayEndTime.State );
         MondayStartTime.SetState( loadSpan.MondayStartTime.State );
         MondayEndTime.SetState( loadSpan.MondayEndTime.State );
         TuesdayStartTime.SetState( loadSpan.TuesdayStartTime.State );
         TuesdayEndTime.SetState( loadSpan.TuesdayEndTime.State );
         WednesdayStartTime.SetState( loadSpan.WednesdayStartTime.State );
         WednesdayEndTime.SetState( loadSpan.WednesdayEndTime.State );
         ThursdayStartTime.SetState( loadSpan.ThursdayStartTime.State );
         ThursdayEndTime.SetState( loadSpan.ThursdayEndTime.State );
         FridayStartTime.SetState( loadSpan.FridayStartTime.State );
         FridayEndTime.SetState( loadSpan.FridayEndTime.State );
         SaturdayStartTime.SetState( loadSpan.SaturdayStartTime.State );
         SaturdayEndTime.SetState( loadSpan.SaturdayEndTime.State );
         CreatedDate.SetState( loadSpan.CreatedDate.State );
         ModifiedDate.SetState( loadSpan.ModifiedDate.State );
         ExpiredDate.SetState( loadSpan.ExpiredDate.State );
         ReminderValueOne.SetState( loadSpan.ReminderValueOne.State );
         ReminderValueTwo.SetState( loadSpan.ReminderValueTwo.State );
         ReminderOneSent.SetState( loadSpan.ReminderOneSent.State );
         ReminderTwoSent.SetState( loadSpan.ReminderTwoSent.State );
         DaysOpen.SetState( loadSpan.DaysOpen.State );
         ContractType.SetState( loadSpan.ContractType.State );
         WhoToNotifyOnInitialSave.SetState( loadSpan.WhoToNotifyOnInitialSave.State );
         WhoToNotifyOnDurationChange.SetState( loadSpan.WhoToNotifyOnDurationChange.State );
         WhoToNotifyOnContractDecremented.SetState( loadSpan.WhoToNotifyOnContractDecremented.State );
         WhoToNotifyOnStatusChange.SetState( loadSpan.WhoToNotifyOnStatusChange.State );
         WhoToNotifyOnAutomatedReminder.SetState( loadSpan.WhoToNotifyOnAutomatedReminder.State );
         DurationCountType.SetState( loadSpan.DurationCountType.State );
         // Nested spans receive the other side's span-level State even when their flags were not
         // merged above, because the other side's Load was false.
         Status.SetState( loadSpan.Status.State );
         Author.SetState( loadSpan.Author.State );
         ModifiedBy.SetState( loadSpan.ModifiedBy.State );
         Template.SetState( loadSpan.Template.State );
      }

      /// <summary>
      /// Sets Load true on all 40 scalar properties and on the four nested spans themselves. It
      /// does not call LoadAllProperties on the nested spans, so their inner properties keep
      /// whatever flags they already had. After this call the LoadProperties defined here returns
      /// true.
      /// </summary>
      public override void LoadAllProperties() {
         Guid.Load = true;
         Number.Load = true;
         CustomNumber.Load = true;
         EnableAutomatedReminder.Load = true;
         Comments.Load = true;
         UsedCount.Load = true;
         DurationCount.Load = true;
         DurationStart.Load = true;
         DurationEnd.Load = true;
         ContractID.Load = true;
         Name.Load = true;
         SundayStartTime.Load = true;
         SundayEndTime.Load = true;
         MondayStartTime.Load = true;
         MondayEndTime.Load = true;
         TuesdayStartTime.Load = true;
         TuesdayEndTime.Load = true;
         WednesdayStartTime.Load = true;
         WednesdayEndTime.Load = true;
         ThursdayStartTime.Load = true;
         ThursdayEndTime.Load = true;
         FridayStartTime.Load = true;
         FridayEndTime.Load = true;
         SaturdayStartTime.Load = true;
         SaturdayEndTime.Load = true;
         CreatedDate.Load = true;
         ModifiedDate.Load = true;
         ExpiredDate.Load = true;
         ReminderValueOne.Load = true;
         ReminderValueTwo.Load = true;
         ReminderOneSent.Load = true;
         ReminderTwoSent.Load = true;
         DaysOpen.Load = true;
         ContractType.Load = true;
         WhoToNotifyOnInitialSave.Load = true;
         WhoToNotifyOnDurationChange.Load = true;
         WhoToNotifyOnContractDecremented.Load = true;
         WhoToNotifyOnStatusChange.Load = true;
         WhoToNotifyOnAutomatedReminder.Load = true;
         DurationCountType.Load = true;
         // Each nested getter builds its span first if the field is still null, so these four
         // lines may create new nested spans before setting their flags.
         Status.Load = true;
         Author.Load = true;
         ModifiedBy.Load = true;
         Template.Load = true;
      }
   }
}
