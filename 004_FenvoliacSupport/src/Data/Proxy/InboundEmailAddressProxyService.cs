using System;
using System.Data;
using System.Text;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.DomainObjects;
using System.Text.RegularExpressions;


namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Reads and writes rows of INBOUND_EMAIL_ADDRESS_DEFINITIONS and answers the sender, subject
	/// and loop checks for incoming mail. All methods share one das parameter list, so the methods
	/// that add parameters clear it when they finish.
	/// </summary>
	public sealed class InboundEmailAddressProxyService : DataProxyService
	{

		/// <summary>
		/// Looks for another row with the same address. The row's own ID is excluded so that an
		/// entry being saved does not match itself. Returns the first such row, or null when no
		/// other row uses the address.
		/// </summary>
		public InboundEmailAddress GetDuplicateEntry(InboundEmailAddress inboundEmailAddress)
		{
            string qry = "SELECT ID, EMAIL_ADDRESS, ID_TEMPLATE, (SELECT TOP 1 INCIDENT_TEMPLATE_TREES.ID FROM INCIDENT_TEMPLATE_TREES WHERE ID_TEMPLATE=emailAddress.ID_TEMPLATE) AS treeId FROM INBOUND_EMAIL_ADDRESS_DEFINITIONS AS emailAddress " +
                         "WHERE ID != @identifier AND EMAIL_ADDRESS = @emailAddress";
			das.AddParameter("@identifier", ParameterDirection.Input, ParameterType.Int32, inboundEmailAddress.Identifier);
			das.AddParameter("@emailAddress", ParameterDirection.Input, ParameterType.String, 500, inboundEmailAddress.Address);
			IDataReader reader = null;
			try
			{
				this.das.Execute(CommandType.Text, qry, out reader);

				if(reader.Read())
				{
					return this.LoadFromReader(reader);
				}
                return null;
			}
			finally
			{
				this.das.ClearParameters();
				if(reader != null)
					reader.Close();
			}
		}


        /// <summary>
        /// Compares the sender with the global outbound reply-to address without regard to case.
        /// senderAddress must not be null, since ToLower is called on it.
        /// </summary>
        public bool IsGlobalReplyToAddress(string senderAddress)
        {
            if (senderAddress.ToLower() == SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress.ToLower())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// matches email address against the known automated email senders config
        /// </summary>
        public bool IsAutomatedEmailAddress(string senderAddress)
        {
            // A null or empty input, or no configured pattern, means "not automated". This keeps
            // an empty pattern from acting as a regex that matches every sender.
            if ( (null == senderAddress)
                || (string.Empty == senderAddress)
                ||(string.IsNullOrEmpty(SysConfig.Global.KnownAutomatedEmailSenders))
                )
            {
                return false;
            }
            // The configured value is a regular expression that may match anywhere in the address,
            // ignoring case. An invalid pattern makes Regex.IsMatch throw.
            return Regex.IsMatch(senderAddress, SysConfig.Global.KnownAutomatedEmailSenders, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// matches email subject against the known automated email Subjects config
        /// </summary>
        public bool IsAutomatedEmailSubject(string subject)
        {
            // Same guard as the sender check: no input or no configured pattern gives false
            // without running a regex.
            if ((null == subject)
                || (string.Empty == subject)
                || (string.IsNullOrEmpty(SysConfig.Global.KnownAutomatedEmailSubjects))
                )
            {
                return false;
            }
            // This match is case-sensitive and may find the pattern anywhere in the subject.
            return Regex.IsMatch(subject, SysConfig.Global.KnownAutomatedEmailSubjects);
        }

        /// <summary>
        /// Checks the incident history of the supplied sender email address against the configured 
        /// email processing threshold.  True is returned when every checked time window holds activity.
        /// </summary>
        public bool IsEmailLoop(string senderEmail)
        {
            // get the lowest threshold limit
            long threshold = SysConfig.Agent.EmailProcessingThreshold;

            // widen the window to one and a half times the threshold
            double window = (threshold * 1.5);

            // the database is checked one time more than the configured loop limit
            int loopLimitMax = SysConfig.Global.EmailNotificationLoopLimit;

            // query result holder
            object queryResult = null;

            // A null or empty sender is never treated as a loop, and no query runs.
            if (senderEmail != null && senderEmail != String.Empty)
            {
                try
                {
                    // this is a safeguard against running this query every time an email comes into the system...
                    // it should really only be run on an exceedingly large volume of emails with zero (0) 
                    // agent throughput
                    for(int i = 0; i <= loopLimitMax; i++)
                    {
                        StringBuilder builder = new StringBuilder("SELECT COUNT(*) FROM ");
                        builder.Append("incidents a, CONFIG_AGENT b, customers c, INCIDENT_AUDIT_HISTORY d ");
                        builder.Append("WHERE c.email = @senderEmail ");
                        builder.Append("AND a.id_customer = c.id ");
                        builder.Append("AND d.incident_number = a.number ");
                        // CONFIG_AGENT is only filtered, never joined. If no row holds the current
                        // threshold, the count is zero and no loop is reported. The count is only
                        // compared with zero, so extra matching rows change nothing.
                        builder.Append("AND b.agent_threshold_email_process = @agent ");
                        // Each pass i covers the @window minutes that end @agent*i minutes ago.
                        // With a threshold of 10 the window is 15: i=0 covers the last 15 minutes,
                        // i=1 runs from 25 to 10 minutes ago, and i=2 from 35 to 20 minutes ago,
                        // so neighbouring windows overlap by 5 minutes.
                        builder.Append("AND d.dt_created between dateadd(minute, -@window, dateadd(minute, (-1 * (@agent * @i)), getdate())) ");
                        builder.Append("AND dateadd(minute, (-1 * (@agent * @i)), getdate()) ");

                        // build and execute query
                        this.das.AddParameter("@senderEmail", ParameterDirection.Input, ParameterType.NText, 125, senderEmail);
                        this.das.AddParameter("@agent", ParameterDirection.Input, ParameterType.Int32, threshold);
                        // DATEADD truncates the fraction, so a threshold of 5 gives a window of
                        // 7.5 that is applied as 7 minutes.
                        this.das.AddParameter("@window", ParameterDirection.Input, ParameterType.Float, window);
                        this.das.AddParameter("@i", ParameterDirection.Input, ParameterType.Int32, 4, i);

                        this.das.Execute(CommandType.Text, builder.ToString(), out queryResult);

                        // always clear parameters  
                        this.das.ClearParameters();
                        
                        // COUNT(*) comes back as a boxed int, which is why this direct unbox
                        // works. A COUNT_BIG result would make this cast throw.
                        int numEmailsInQueue = (int)queryResult;

                        // no emails in this window means there is no loop
                        if (numEmailsInQueue == 0)
                        {
                            return false;
                        }
                    }
                    // Reached only when every window from i=0 to the loop limit, inclusive, held
                    // audit rows. A limit of 10 means 11 queries. With a negative limit no query
                    // runs and true is returned.
                    return true;
                }
                finally
                {
                    // just being safe here...cleaning up
                    this.das.ClearParameters();
                }
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Checks the incident history of the supplied sender email address against the configured 
        /// email processing threshold over a wider window and twice the loop limit.  True is returned 
        /// when every checked time window holds activity.
        /// </summary>
        public bool IsPersistantEmailLoop(string senderEmail)
        {
            // get the lowest threshold limit
            long threshold = SysConfig.Agent.EmailProcessingThreshold;

            // many times the endless loop processes emails at a slower rate due to the body of emails 
            // itself.  at this point the window is widened to two and a half times the threshold and 
            // the loop limit is doubled.
            double window = (threshold * 2.5);

            // the database is checked one time more than twice the configured loop limit
            int loopLimitMax = SysConfig.Global.EmailNotificationLoopLimit * 2;

            // query result holder
            object queryResult = null;

            // A null or empty sender gives false without any query.
            if (senderEmail != null && senderEmail != String.Empty)
            {
                try
                {
                    // this is a safeguard against running this query every time an email comes into the system...
                    // it should really only be run on an exceedingly large volume of emails with zero (0) 
                    // agent throughput
                    for (int i = 0; i <= loopLimitMax; i++)
                    {
                        StringBuilder builder = new StringBuilder("SELECT COUNT(*) FROM ");
                        builder.Append("incidents a, CONFIG_AGENT b, customers c, INCIDENT_AUDIT_HISTORY d ");
                        builder.Append("WHERE c.email = @senderEmail ");
                        builder.Append("AND a.id_customer = c.id ");
                        builder.Append("AND d.incident_number = a.number ");
                        builder.Append("AND b.agent_threshold_email_process = @agent ");
                        // Same query as IsEmailLoop but with the wider window. With a threshold of
                        // 10 the window is 25 minutes, so i=1 covers from 35 to 10 minutes ago,
                        // and neighbouring windows overlap by 15 minutes.
                        builder.Append("AND d.dt_created between dateadd(minute, -@window, dateadd(minute, (-1 * (@agent * @i)), getdate())) ");
                        builder.Append("AND dateadd(minute, (-1 * (@agent * @i)), getdate()) ");

                        // build and execute query
                        this.das.AddParameter("@senderEmail", ParameterDirection.Input, ParameterType.NText, 125, senderEmail);
                        this.das.AddParameter("@agent", ParameterDirection.Input, ParameterType.Int32, threshold);
                        this.das.AddParameter("@window", ParameterDirection.Input, ParameterType.Float, window);
                        this.das.AddParameter("@i", ParameterDirection.Input, ParameterType.Int32, 4, i);

                        this.das.Execute(CommandType.Text, builder.ToString(), out queryResult);

                        // always clear parameters  
                        this.das.ClearParameters();

                        int numEmailsInQueue = (int)queryResult;

                        // no emails in this window means there is no loop
                        if (numEmailsInQueue == 0)
                        {
                            return false;
                        }
                    }
                    // With a loop limit of 10 this needs 21 non-empty windows, reaching back to
                    // 225 minutes ago.
                    return true;
                }
                finally
                {
                    // just being safe here...cleaning up
                    this.das.ClearParameters();
                }
            }
            else
            {
                return false;
            }
        }


		/// <summary>
		/// True when a row with the entity's identifier is present. The address is not compared.
		/// </summary>
		public bool DoesExist(InboundEmailAddress inboundEmailAddress)
		{
			string qry = "SELECT ID FROM INBOUND_EMAIL_ADDRESS_DEFINITIONS WHERE ID = @identifier";
			IDataReader reader = null;

			try
			{	
				this.das.AddParameter("@identifier", ParameterDirection.Input, ParameterType.Int32, inboundEmailAddress.Identifier);
				this.das.Execute(CommandType.Text, qry, out reader);

				return reader.Read();
			}
			finally
			{
				if(reader != null)
					reader.Close();
				if(this.das != null)
					this.das.ClearParameters();
			}
		}

   
		public void Insert(InboundEmailAddress inboundEmailAddress)
		{
			string qry = "INSERT INTO INBOUND_EMAIL_ADDRESS_DEFINITIONS (EMAIL_ADDRESS, ID_TEMPLATE) ";
			qry += "VALUES (@emailAddress, @templateId) ";
			// SCOPE_IDENTITY returns the identity created by this INSERT, not one created by a
			// trigger in another scope, and hands it back through the output parameter.
			qry += "SET @identifier = SCOPE_IDENTITY() ";

			try
			{	
				this.das.AddParameter("@emailAddress", ParameterDirection.Input, ParameterType.String, 500, inboundEmailAddress.Address);
				this.das.AddParameter("@templateId", ParameterDirection.Input, ParameterType.Int32, inboundEmailAddress.TemplateIdentifier);
				this.das.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32);
				this.das.Execute(CommandType.Text, qry);

				int identifier = 0;
				this.das.GetParameterValue("@identifier", out identifier);
				// The new key is written back onto the caller's entity, so the same object can go
				// straight to Update or Delete.
				inboundEmailAddress.SetIdentifier(identifier);
			}
			finally
			{
				if(this.das != null)
					this.das.ClearParameters();
			}
		}

		public void Update(InboundEmailAddress inboundEmailAddress)
		{
			// Get throws EntryNotFoundException when the row is gone, so updating a missing entry
			// fails instead of changing nothing. Get also clears the shared parameter list in its
			// finally, so it must run before the update parameters are added.
			this.Get(inboundEmailAddress.Identifier);

			string qry = "UPDATE INBOUND_EMAIL_ADDRESS_DEFINITIONS SET EMAIL_ADDRESS = @emailAddress," +
						 "ID_TEMPLATE = @templateId WHERE ID = @identifier ";

			try
			{	
				this.das.AddParameter("@identifier", ParameterDirection.Input, ParameterType.Int32, inboundEmailAddress.Identifier);
				this.das.AddParameter("@emailAddress", ParameterDirection.Input, ParameterType.String, 500, inboundEmailAddress.Address);
				this.das.AddParameter("@templateId", ParameterDirection.Input, ParameterType.Int32, inboundEmailAddress.TemplateIdentifier);
				this.das.Execute(CommandType.Text, qry);

			}
			finally
			{
				if(this.das != null)
					this.das.ClearParameters();
			}
		}

		/// <summary>
		/// Returns every entry ordered by address. An empty table gives an empty collection, never
		/// null.
		/// </summary>
		public InboundEmailAddressCollection GetCollection()
		{
			IDataReader reader = null;
			InboundEmailAddressCollection collection = new InboundEmailAddressCollection();
            // treeId is non-null when an incident template tree uses the entry's template.
            // LoadFromReader turns that into the Workflow template type.
            string qry = "SELECT ID, EMAIL_ADDRESS, ID_TEMPLATE, (SELECT TOP 1 INCIDENT_TEMPLATE_TREES.ID FROM INCIDENT_TEMPLATE_TREES WHERE ID_TEMPLATE=emailAddress.ID_TEMPLATE) AS treeId FROM INBOUND_EMAIL_ADDRESS_DEFINITIONS AS emailAddress ORDER BY EMAIL_ADDRESS";

			try
			{
				this.das.Execute(CommandType.Text, qry, out reader);

				if(reader.Read())
				{
					do
					{
						collection.Add(this.LoadFromReader(reader));
					}while(reader.Read());
				}
			}
			finally
			{
				if(reader != null)
					reader.Close();
			}
			return collection;
		}

        /// <summary>
        /// Never returns null. A missing identifier raises EntryNotFoundException carrying that
        /// identifier.
        /// </summary>
        public InboundEmailAddress Get(int identifier)
        {
            string qry = "SELECT ID, EMAIL_ADDRESS, ID_TEMPLATE, (SELECT TOP 1 INCIDENT_TEMPLATE_TREES.ID FROM INCIDENT_TEMPLATE_TREES WHERE ID_TEMPLATE=emailAddress.ID_TEMPLATE) AS treeId FROM INBOUND_EMAIL_ADDRESS_DEFINITIONS AS emailAddress WHERE ID = @identifier";

			this.das.AddParameter("@identifier", ParameterDirection.Input, ParameterType.Int32, identifier);

			IDataReader reader = null;
			try
			{
				this.das.Execute(CommandType.Text, qry, out reader);

				if(reader.Read())
				{
					return this.LoadFromReader(reader);
				}
				else
				{
					throw new EntryNotFoundException("No entry was found for the supplied Identifier.", identifier);
				}
			}
			finally
			{
				this.das.ClearParameters();
				if(reader != null)
					reader.Close();
			}
		}

		public void Delete(InboundEmailAddress inboundEmailAddress)
		{
			try
			{
				string qry = "DELETE FROM INBOUND_EMAIL_ADDRESS_DEFINITIONS WHERE ID = @identifier ";

				this.das.AddParameter("@identifier", ParameterDirection.Input, ParameterType.Int32, inboundEmailAddress.Identifier);
				this.das.Execute(CommandType.Text, qry);
			}
			finally
			{
				if(this.das != null)
					this.das.ClearParameters();
			}
		}

		/// <summary>
		/// Reads columns by position: 0 ID, 1 address, 2 template ID, 3 tree ID. A null template ID
		/// leaves TemplateIdentifier at its default value.
		/// </summary>
		private InboundEmailAddress LoadFromReader(IDataReader reader)
		{
			InboundEmailAddress emailAddress = new InboundEmailAddress();

			emailAddress.SetIdentifier(reader.GetInt32(0));
			emailAddress.Address = reader.GetString(1);
            if (!reader.IsDBNull(2))
            {
                emailAddress.TemplateIdentifier = reader.GetInt32(2);
            }
            
            // No template tree for the template means a plain incident template; any tree means a
            // workflow template.
            if (reader.IsDBNull(3))
            {
                emailAddress.TemplateType = TemplateTypes.Incident;
            }
            else
            {
                emailAddress.TemplateType = TemplateTypes.Workflow;
            }

			return emailAddress;
		}
	}
}
