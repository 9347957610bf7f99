/*
 * Carries the details of a failed asset reminder and turns them into a readable message. It
 * records which asset or asset type the reminder was for and which event it concerned. It also
 * records whether it was the owner mail or the other-recipients mail, and optionally the exception
 * that stopped the send. Message builds the sentence from those fields each time it is read.
 */
using System;
using System.Text;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Facade.AgentServices.AssetReminders
{
public class AssetNotificationErrorEventArgs : EventArgs
{
	private readonly bool _notificationForOwner;
	private readonly string _notificationFor;
	private readonly AssetNotificationEvent _notificationType;
	private readonly Exception _exeption;

	public AssetNotificationErrorEventArgs(string notificationFor, AssetNotificationEvent notificationType, bool notificationForOwner)
	{
		_notificationFor = notificationFor;
		_notificationType = notificationType;
		_notificationForOwner = notificationForOwner;
	}

	/// <summary>
	/// Use this overload when sending threw; without an exception, Message reports a missing
	/// address instead.
	/// </summary>
	public AssetNotificationErrorEventArgs(string notificationFor, AssetNotificationEvent notificationType, bool notificationForOwner, Exception exception)
	{
		_notificationFor = notificationFor;
		_notificationType = notificationType;
		_notificationForOwner = notificationForOwner;
		_exeption = exception;
	}


    /// <summary>
    /// Gets the error message generated for the asset notification exception.
    /// </summary>
	public string Message
	{
		get
		{
			StringBuilder sb = new StringBuilder();
			// Any event other than warranty or low unit count is labelled Maintenance.
			if (this._notificationType == AssetNotificationEvent.WarrantyExpired)
				sb.Append("Warranty");
			else if (this._notificationType == AssetNotificationEvent.LowUnitCount)
				sb.Append("Low Unit Count");
			else
				sb.Append("Maintenance");        
            
			sb.Append(" Expired notification for ");
			if (this._notificationForOwner)
				sb.Append("asset \"");
			else
				sb.Append("assets of type \"");

			sb.Append(this._notificationFor);

			// With no exception, owner mail for asset PC1 under a warranty event reads: Warranty
			// Expired notification for asset "PC1": No owner email address specified. With an
			// exception, the exception's message follows after a line break.
			if (this._exeption == null)
			{
				if (this._notificationForOwner)
					sb.Append("\": No owner email address specified.");
				else
					sb.Append("\": No other email address specified.");
			}
			else
			{
				sb.Append(" error details below.\n");
				sb.Append(this._exeption.Message);				
			}

			return sb.ToString();
		}
	}

}
}
