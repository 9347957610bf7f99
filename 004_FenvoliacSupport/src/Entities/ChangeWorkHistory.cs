namespace Fenvolia.cSupport.Entities
{
    #region ChangeWorkHistory Class

    public class ChangeWorkHistory : Fenvolia.cSupport.Entities.Generated.ChangeWorkHistoryBase
        , Fenvolia.cSupport.Entities.IHistoryContainer
    {


        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeWorkHistory"/> class.
        /// </summary>
        public ChangeWorkHistory()
            : base(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeWorkHistory"/> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        public ChangeWorkHistory(int identifier)
            : base(identifier, new LoadSpans.ChangeWorkHistoryLoadSpan(false))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeWorkHistory"/> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="changeWorkHistoryLoadSpan">The change work history load span.</param>
        public ChangeWorkHistory(int identifier,
            LoadSpans.ChangeWorkHistoryLoadSpan changeWorkHistoryLoadSpan) : base(identifier, changeWorkHistoryLoadSpan)
        {
        }


        #region Conversion Operators

        /// <summary>
        /// Converts an API record. The setters run outside loading, so every field ends up Dirty.
        /// Entry and ChangeNumber are trimmed, with null becoming empty. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public static explicit operator ChangeWorkHistory(Fenvolia.cSupport.Api.Entities.ChangeWorkHistory apiChangeWorkHistory)
        {
            ChangeWorkHistory result =
                new ChangeWorkHistory(apiChangeWorkHistory.Identifier);

            result.CreatedDate = apiChangeWorkHistory.CreatedDate;
            result.Entry = apiChangeWorkHistory.Entry;
            result.ChangeNumber = apiChangeWorkHistory.ChangeNumber;
            result.TimeWorked = apiChangeWorkHistory.TimeWorked;

            // Only a positive owner identifier yields an owner, built from the identifier alone.
            // Otherwise Owner is left null and reads back as a read-only placeholder.
            if (apiChangeWorkHistory.Owner != null &&
                apiChangeWorkHistory.Owner.Identifier > 0)
            {
                result.Owner = new SupportRepresentative(apiChangeWorkHistory.Owner.Identifier);
            }
            else
            {
                result.Owner = null;
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Reports this record as change history to IHistoryContainer users.
        /// </summary>
        public int HistoryType { get { return (int)Fenvolia.cSupport.Enums.HistoryTypes.RepWorkHistory; } }

        #region Internal / Private Methods
        /// <summary>
        /// Sets the read only.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }


        #endregion
    }

    #endregion
}
