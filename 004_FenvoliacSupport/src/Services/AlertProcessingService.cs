/*
 * Evaluates the alerts returned by AlertCollectionService.GetUnMetAlerts against their thresholds,
 * sends email or pager notifications for the ones that are met, and saves them. ProcessAlerts
 * drives the loop and calls SendAlertEmail once per channel. SendAlertEmail uses
 * ReplaceTagsWithValues to fill in custom subject and body templates. Per-alert failures are
 * gathered into the shared InnerErrorMessage buffer by GetExceptionMessage and passed to
 * AlertProcessError subscribers inside AlertErrorEventArgs. The buffer is replaced at the start of
 * each alert, so a raised error only describes that one alert.
 */
using System;
using System.Text;

using Fenvolia.Exceptions;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using LS = Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services {
	public class AlertProcessingService {

		/// <summary>
		/// Backing field for the error text of the alert being processed; the property below
		/// creates it on first read, so callers never see null.
		/// </summary>
		private StringBuilder innerErrorMessage = null;
		private StringBuilder InnerErrorMessage {
			get { if (innerErrorMessage == null) { innerErrorMessage = new StringBuilder(); } return innerErrorMessage; }
			set { innerErrorMessage = value; }
		}

        public event AlertErrorHandler AlertProcessError;
		
		public void ProcessAlerts() {

			// The load span marks which related fields are fetched with each alert; every related
			// field read later in this class (query, author, assignee and both custom
			// notifications) is switched on here.
			LS.AlertLoadSpan alertLoadSpan = new LS.AlertLoadSpan(true);
			alertLoadSpan.Query.Query.Load = true;
			alertLoadSpan.Query.ViewName.Load = true;
			alertLoadSpan.Query.Module.Load = true;
			alertLoadSpan.Author.DisplayName.Load = true;
			alertLoadSpan.Author.EmailAddress.Load = true;
			alertLoadSpan.Author.PagerAddress.Load = true;
			alertLoadSpan.Assignee.DisplayName.Load = true;
			alertLoadSpan.Assignee.EmailAddress.Load = true;
			alertLoadSpan.Assignee.PagerAddress.Load = true;
			alertLoadSpan.EmailCustomNotification.DeliveryPriority.Load = true;
			alertLoadSpan.EmailCustomNotification.Message.Load = true;
			alertLoadSpan.EmailCustomNotification.Subject.Load = true;
			alertLoadSpan.PagerCustomNotification.DeliveryPriority.Load = true;
			alertLoadSpan.PagerCustomNotification.Message.Load = true;
			alertLoadSpan.PagerCustomNotification.Subject.Load = true;

			AlertCollection alerts = AlertCollectionService.GetUnMetAlerts(alertLoadSpan);

			foreach (Alert alert in alerts) {
				InnerErrorMessage = new StringBuilder();
                // Alerts that are neither total alerts nor backed by a query column named by
                // CountColumn are skipped entirely: nothing is compared, saved or reported for
                // them.
                if (alert.IsTotalAlert || alert.Query.ColumnExists(alert.CountColumn)) {
					try {
						// If the comparison matches none of the cases, Met keeps the value it was
						// loaded with.
						switch ((int)alert.AlertComparison) {
							case AlertComparison.Equal:
								alert.Met = alert.CurrentValue == alert.Threshold;
								break;
							case AlertComparison.LessThan:
								alert.Met = alert.CurrentValue < alert.Threshold;
								break;
							case AlertComparison.GreaterThan:
								alert.Met = alert.CurrentValue > alert.Threshold;
								break;
							case AlertComparison.LessThanOrEqual:
								alert.Met = alert.CurrentValue <= alert.Threshold;
								break;
							case AlertComparison.GreaterThanOrEqual:
								alert.Met = alert.CurrentValue >= alert.Threshold;
								break;
						}

						if (alert.Met) {
							// A newly met alert starts with all delivery flags cleared;
							// SendAlertEmail sets the email or pager flag again after a successful
							// send.
							alert.AlertedViaDashboard = alert.AlertedViaEmail = alert.AlertedViaPager = false;
							alert.DateExceeded = DateTime.Now;
							alert.ValueWhenExceeded = alert.CurrentValue;
							if (alert.AlertViaEmail || alert.AlertViaPager) {
								if (alert.AlertViaEmail) SendAlertEmail(alert, false);
								if (alert.AlertViaPager) SendAlertEmail(alert, true);
							}
							// Alerts not shown on the dashboard are saved as unmet with a
							// reinstatement time; for example, an interval of 30 processed at
							// 10:00 gives 10:30.
							if (!alert.AlertViaDashboard) {
								alert.ReinstatementDate = DateTime.Now.AddMinutes(alert.ReinstatementInterval);
								alert.Met = false;
							}
							// Only met alerts are saved; an exception before this point, including
							// one thrown while building a notification, skips the save for that
							// alert.
							AlertService.Save(alert);
						}
					} catch (Exception ex) {
						GetExceptionMessage(alert, ex, "Error occurred processing alert");
					}
					if (InnerErrorMessage.Length > 0) {
						OnAlertError(new AlertErrorEventArgs(alert, new FenvoliaException(InnerErrorMessage.ToString())));
					}
				}
			}
		}

		/// <summary>
		/// Builds one notification for the assignee, using the pager or email address and the
		/// matching custom notification when it is not new, otherwise a normal priority and a
		/// default subject and body. For example, a GreaterThan alert with threshold 10 on a total
		/// gives a default body starting "Threshold of greaterthan 10". Send failures are published
		/// here and never reach ProcessAlerts, and the matching AlertedVia flag then stays false.
		/// </summary>
		private void SendAlertEmail(Alert alert, bool isPager) {
			Email email = new Email();
			email.From =SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;
			email.To = isPager? alert.Assignee.PagerAddress : alert.Assignee.EmailAddress;
			email.Priority = isPager && !alert.PagerCustomNotification.IsNew? alert.PagerCustomNotification.DeliveryPriority : !isPager && !alert.EmailCustomNotification.IsNew? alert.EmailCustomNotification.DeliveryPriority : (EmailPriority)EmailPriority.Normal;
			email.Subject = isPager && !alert.PagerCustomNotification.IsNew? ReplaceTagsWithValues(alert, alert.PagerCustomNotification.Subject) : !isPager && !alert.EmailCustomNotification.IsNew ? ReplaceTagsWithValues(alert, alert.EmailCustomNotification.Subject) : string.Format("[iSupport] {0} Alert Met", alert.Title);
			email.Body = isPager && !alert.PagerCustomNotification.IsNew? ReplaceTagsWithValues(alert, alert.PagerCustomNotification.Message) : !isPager && !alert.EmailCustomNotification.IsNew ? ReplaceTagsWithValues(alert, alert.EmailCustomNotification.Message) : string.Format("Threshold of {0} {1} {2} for {3} met.", alert.AlertComparison.ToString().ToLower(), alert.Threshold, alert.Query.Module.ToString(), alert.IsTotalAlert? "total" : alert.ColumnValue);
			AttachmentCollection attachments = isPager && !alert.PagerCustomNotification.IsNew? AttachmentService.GetAll(alert.PagerCustomNotification, true) : !isPager && !alert.EmailCustomNotification.IsNew ? AttachmentService.GetAll(alert.EmailCustomNotification, true) : null;

			try {
				// With an empty address nothing is sent, yet the channel is still flagged as
				// alerted below.
				if (email.To != string.Empty) {
					EmailService.Send(email, attachments);
				}
				if (isPager) {
					alert.AlertedViaPager = true;
				} else {
					alert.AlertedViaEmail = true;
				}
			} catch (Exception ex) {
				ExceptionManager.Publish(new FenvoliaException("Alert met notification Failed to send.", ex) { AdditionalInformation = {
					{"Alert Title", alert.Title},
					{"Alert Author", alert.Author.DisplayName},
					{"Alert Identifier", alert.Identifier.ToString()}
				}});
			}
		}

		/// <summary>
		/// Each tag is matched both in its HTML-encoded form and in plain angle brackets, so
		/// templates stored either way get filled. Presence is tested on the original string, while
		/// replacement runs on the accumulating result.
		/// </summary>
		private string ReplaceTagsWithValues(Alert alert, string tagString) {
			string tempValue = tagString;
			if (tagString.Contains("&lt;Current Date&gt;")) {
				tempValue = tempValue.Replace("&lt;Current Date&gt;", DateTime.Now.ToString());
			}
			if (tagString.Contains("&lt;Comparison Type&gt;")) {
				tempValue = tempValue.Replace("&lt;Comparison Type&gt;", alert.AlertComparison.ToString());
			}
			if (tagString.Contains("&lt;Threshold&gt;")) {
				tempValue = tempValue.Replace("&lt;Threshold&gt;", alert.Threshold.ToString());
			}
			if (tagString.Contains("&lt;Comparison Entity&gt;")) {
				tempValue = tempValue.Replace("&lt;Comparison Entity&gt;", alert.Query.Module.ToString());
			}
			if (tagString.Contains("&lt;Comparison Value&gt;")) {
				tempValue = tempValue.Replace("&lt;Comparison Value&gt;", alert.IsTotalAlert? "total" : alert.ColumnValue);
			}
			if (tagString.Contains("&lt;Value When Met&gt;")) {
				tempValue = tempValue.Replace("&lt;Value When Met&gt;", alert.CurrentValue.ToString());
			}
			if (tagString.Contains("&lt;Comparison Column&gt;")) {
				tempValue = tempValue.Replace("&lt;Comparison Column&gt;", alert.CountColumnCaption.ToString());
			}
			if (tagString.Contains("<Current Date>")) {
				tempValue = tempValue.Replace("<Current Date>", DateTime.Now.ToString());
			}
			if (tagString.Contains("<Comparison Type>")) {
				tempValue = tempValue.Replace("<Comparison Type>", alert.AlertComparison.ToString());
			}
			if (tagString.Contains("<Threshold>")) {
				tempValue = tempValue.Replace("<Threshold>", alert.Threshold.ToString());
			}
			if (tagString.Contains("<Comparison Entity>")) {
				tempValue = tempValue.Replace("<Comparison Entity>", alert.Query.Module.ToString());
			}
			if (tagString.Contains("<Comparison Value>")) {
				tempValue = tempValue.Replace("<Comparison Value>", alert.IsTotalAlert ? "total" : alert.ColumnValue);
			}
			if (tagString.Contains("<Value When Met>")) {
				tempValue = tempValue.Replace("<Value When Met>", alert.CurrentValue.ToString());
			}
			if (tagString.Contains("<Comparison Column>")) {
				tempValue = tempValue.Replace("<Comparison Column>", alert.CountColumnCaption.ToString());
			}
			return tempValue;
		}
		
		/// <summary>
		/// Appends "byline title: message" and a blank line, then the full text of every nested
		/// inner exception, each followed by a blank line, to the current alert's buffer.
		/// </summary>
		private void GetExceptionMessage(Alert alert, Exception ex, string byline) {
			InnerErrorMessage.AppendFormat("{0} {1}: {2}", byline, alert.Title, ex.Message);
			InnerErrorMessage.Append(Environment.NewLine);
			InnerErrorMessage.Append(Environment.NewLine);
			Exception inner = ex.InnerException;
			while (inner != null) {
				InnerErrorMessage.Append(inner.ToString());
				InnerErrorMessage.Append(Environment.NewLine);
				InnerErrorMessage.Append(Environment.NewLine);
				inner = inner.InnerException;
			}
		}

		/// <summary>
		/// Raises the event only when there is a subscriber, since invoking a null delegate would
		/// throw.
		/// </summary>
		private void OnAlertError(AlertErrorEventArgs e) {
			if (AlertProcessError != null) {
				AlertProcessError(this, e);
			}
		}
	}

	/// <summary>
	/// Immutable pair of the alert that failed and the exception describing its errors, handed to
	/// AlertProcessError subscribers.
	/// </summary>
	public class AlertErrorEventArgs : EventArgs {
		private readonly Alert alert;
		private readonly Exception exception;

		public AlertErrorEventArgs(Alert alert, Exception exception) {
			this.alert = alert;
			this.exception = exception;
		}

		public Alert Alert {
			get { return alert; }
		}
		public Exception Exception {
			get { return exception; }
		}
	}
}
