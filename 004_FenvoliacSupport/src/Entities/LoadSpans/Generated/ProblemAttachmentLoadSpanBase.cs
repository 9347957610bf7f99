/*
 * Records which of the six stored fields of a problem attachment should be fetched. Each field is
 * a lazily created LoadSpanProperty owned by this span. There are no related spans, so copying,
 * merging and loading everything are flat field-by-field passes over the same six members. The
 * copy constructor takes the base type, while Merge needs the concrete ProblemAttachmentLoadSpan.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
   [Serializable]
    public abstract class ProblemAttachmentLoadSpanBase : LoadSpanBase
    {
       #region Constructor

      /// <summary>
      /// Chaining to this(false, null) gives an empty span with no instantiating span. The span's
      /// own Load and all six flags are then copied, so the copy matches the source field for
      /// field.
      /// </summary>
      protected ProblemAttachmentLoadSpanBase(ProblemAttachmentLoadSpanBase loadSpan)
         : this(false, null)
      {
         Load = loadSpan.Load;
         FileName.Load = loadSpan.FileName.Load;
         FileType.Load = loadSpan.FileType.Load;
         FileSize.Load = loadSpan.FileSize.Load;
         Number.Load = loadSpan.Number.Load;
         // FileData is copied like any other flag. The copy requests the data field only if the
         // source did.
         FileData.Load = loadSpan.FileData.Load;
         CreatedDate.Load = loadSpan.CreatedDate.Load;
      }

      protected ProblemAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
         : base(loadAllProperties, instantiatingLoadSpan)
      {
      }

      #endregion
      #region Public properties

      /// <summary>
      /// Backing field, null until first read. Each of the six fields uses this lazy pattern with
      /// this span as owner.
      /// </summary>
      private LoadSpanProperty fileName;
      public LoadSpanProperty FileName
      {
         get
         {
            if (this.fileName == null)
            {
               // Once created, the same instance is returned, so a Load set through the property
               // persists.
               this.fileName = new LoadSpanProperty(this);
            }
            return this.fileName;
         }
      }

      private LoadSpanProperty fileType;
      public LoadSpanProperty FileType
      {
         get
         {
            if (this.fileType == null)
            {
               this.fileType = new LoadSpanProperty(this);
            }
            return this.fileType;
         }
      }

      private LoadSpanProperty fileSize;
      public LoadSpanProperty FileSize
      {
         get
         {
            if (this.fileSize == null)
            {
               this.fileSize = new LoadSpanProperty(this);
            }
            return this.fileSize;
         }
      }

      private LoadSpanProperty number;
      public LoadSpanProperty Number
      {
         get
         {
            if (this.number == null)
            {
               this.number = new LoadSpanProperty(this);
            }
            return this.number;
         }
      }

      private LoadSpanProperty fileData;
      public LoadSpanProperty FileData
      {
         get
         {
            if (this.fileData == null)
            {
               this.fileData = new LoadSpanProperty(this);
            }
            return this.fileData;
         }
      }

      private LoadSpanProperty createdDate;
      public LoadSpanProperty CreatedDate
      {
         get
         {
            if (this.createdDate == null)
            {
               this.createdDate = new LoadSpanProperty(this);
            }
            return this.createdDate;
         }
      }
      #endregion
      #region Internal

      /// <summary>
      /// True if any field is flagged. Evaluation stops at the first true flag, so with
      /// FileName.Load true, the other five getters are not run.
      /// </summary>
      internal virtual bool LoadProperties
      {
         get
         {
            return
               FileName.Load ||
               FileType.Load ||
               FileSize.Load ||
               Number.Load ||
               FileData.Load ||
               CreatedDate.Load;
         }
      }

      /// <summary>
      /// True if any field's State equals LoadSpanState.Dirty. All six are checked only while each
      /// earlier one is not dirty.
      /// </summary>
      internal bool IsBaseDirty
       {
          get
          {
            return
               FileName.State.Equals(LoadSpanState.Dirty) ||
               FileType.State.Equals(LoadSpanState.Dirty) ||
               FileSize.State.Equals(LoadSpanState.Dirty) ||
               Number.State.Equals(LoadSpanState.Dirty) ||
               FileData.State.Equals(LoadSpanState.Dirty) ||
               CreatedDate.State.Equals(LoadSpanState.Dirty);
             }
       }

      /// <summary>
      /// Merges another span into this one without touching this span's own Load.
      /// </summary>
      internal virtual void Merge(ProblemAttachmentLoadSpan loadSpan)
      {
         // OR keeps every flag already set and adds those the other span sets. For example,
         // FileName true here and FileData true there leaves both true.
         FileName.Load = FileName.Load || loadSpan.FileName.Load;
         FileType.Load = FileType.Load || loadSpan.FileType.Load;
         FileSize.Load = FileSize.Load || loadSpan.FileSize.Load;
         Number.Load = Number.Load || loadSpan.Number.Load;
         FileData.Load = FileData.Load || loadSpan.FileData.Load;
         CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;

         // Each field's state goes to SetState only after all six load flags are combined.
         FileName.SetState(loadSpan.FileName.State);
         FileType.SetState(loadSpan.FileType.State);
         FileSize.SetState(loadSpan.FileSize.State);
         Number.SetState(loadSpan.Number.State);
         FileData.SetState(loadSpan.FileData.State);
         CreatedDate.SetState(loadSpan.CreatedDate.State);
      }
      #endregion

      /// <summary>
      /// Switches on all six field flags, FileData included.
      /// </summary>
      public override void LoadAllProperties()
      {
         FileName.Load = true;
         FileType.Load = true;
         FileSize.Load = true;
         Number.Load = true;
         FileData.Load = true;
         CreatedDate.Load = true;
      }
   }
}
