/*
 * Deletes one FAQ row by identifier, and finds another FAQ whose question text matches a given
 * one. Both methods place their values as named parameters on the shared DataAccessService, run
 * the command or open a reader, and clear those parameters in a finally block. That way later
 * commands on the service start without stale parameters. GetDuplicateEntity overrides the base
 * lookup and builds its result from the first matching row only.
 */
namespace Fenvolia.cSupport.Providers {
    using System;
    using System.Data;
    using System.Text;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers.Generated;
    using Fenvolia.Data.Access;
    
    
    internal class FrequentlyAskedQuestionProvider : FrequentlyAskedQuestionProviderBase {

        #region Primary Methods

        /// <summary>
        /// Deletes the database representation of the FrequentlyAskedQuestion object.
        /// </summary>
        /// <param name="frequentlyAskedQuestion"></param>
        internal void Delete(FrequentlyAskedQuestion frequentlyAskedQuestion) {
			
            ValidateEntity(frequentlyAskedQuestion, "frequentlyAskedQuestion");
            String commandText = "DELETE FROM FAQS WHERE ID = @identifier";
            
            try {
            
                // The identifier is bound as the @identifier parameter rather than written into
                // the SQL text, so the command text stays constant.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, frequentlyAskedQuestion.Identifier);
                
                DataAccessService.Execute(CommandType.Text, commandText.ToString());
            }
			finally {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region Other Methods

        internal override FrequentlyAskedQuestion GetDuplicateEntity(FrequentlyAskedQuestion frequentlyAskedQuestion, FrequentlyAskedQuestionLoadSpan loadSpan) {

            ValidateEntity(frequentlyAskedQuestion, "frequentlyAskedQuestion", false);
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            StringBuilder whereClause = new StringBuilder();

            whereClause.Append("ID");
            // Excluding the entity's own ID stops it from matching itself, so only other rows can
            // count as duplicates.
            whereClause.Append(" != @identifier ");
            try {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, frequentlyAskedQuestion.Identifier);
                DataAccessService.AddParameter("@Question", DataDefinitionsBase.QuestionColumn, frequentlyAskedQuestion.Question);

                whereClause.Append(" AND ");
                whereClause.AppendFormat("[{0}]", "QUESTION");
                // LIKE treats the question text as a pattern, so % or _ inside it act as
                // wildcards. Text without them compares as an exact match under the database's
                // collation.
                whereClause.Append(" LIKE @Question");
                
                EntityQuery query = new EntityQuery();
                query.CustomWhereCondition = whereClause.ToString();

                reader = GetReader(loadSpan, query);
                // Only the first row read is used, even if several rows match. A null return means
                // no other FAQ has a matching question.
                if (reader != null && reader.Read()) {
                    FrequentlyAskedQuestion duplicateFrequentlyAskedQuestionLocal = new FrequentlyAskedQuestion(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
                    return LoadFromReader(duplicateFrequentlyAskedQuestionLocal, reader);
                }

                return null;
            }
            finally {
                // Parameters are cleared and the reader is closed on the found path, the not-found
                // path and when an exception is thrown.
                DataAccessService.ClearParameters();
                if (reader != null)
                    reader.Close();
            }
        }

        #endregion
        
        
        #region DataDefinitions
        
        internal class DataDefinitions : DataDefinitionsBase {
            public DataDefinitions() : base() {}
        }
        #endregion
    }
}
