using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using System.Reflection;

using Fenvolia.LoggingManagement;

namespace Fenvolia.Exceptions
{
    /// <summary>
    /// This class will handle exceptions and publish them to the Fenvolia Logging API.
    /// </summary>
    /// <remarks>
    /// To use this class, simply call the static methods by using <see cref="Fenvolia.Exceptions.ExceptionManager">ExceptionManager</see>.Publish(<see cref="System.Exception">Exception</see>
    /// </remarks>
    public sealed class ExceptionManager
    {
        private const string TEXT_SEPARATOR = "*********************************************";

        /// <summary>
        /// The class is used only through its static members, so no instance is ever created.
        /// </summary>
        private ExceptionManager() { }

        /// <summary>
        /// Publishes the exception to the Fenvolia Logging API.
        /// </summary>
        /// <param name="exception">The <see cref="System.Exception">Exception</see> to publish.</param>
        public static void Publish(Exception exception)
        {
            Publish(exception, null, 0);
        }

        /// <summary>
        /// Publishes the exception to the Fenvolia Logging API.
        /// </summary>
        /// <param name="exception">The <see cref="System.Exception">Exception</see> to publish.</param>
        /// <param name="eventIdentifier">The identifier for this exception.</param>
        public static void Publish(Exception exception, int eventIdentifier)
        {
            Publish(exception, null, eventIdentifier);
        }

        /// <summary>
        /// Publishes the exception to the Fenvolia Logging API at the level of its priority.
        /// </summary>
        /// <param name="exception">The <see cref="System.Exception">Exception</see> to publish.</param>
        /// <param name="priority">High is logged as an error, Medium as a warning, Low as information.</param>
        public static void Publish(Exception exception, ExceptionPriority priority)
        {
            if (exception == null) { return; }

            LogEntryLevel level = priority == ExceptionPriority.High ? LogEntryLevel.Error
                : priority == ExceptionPriority.Medium ? LogEntryLevel.Warning : LogEntryLevel.Informational;
            LoggingManager.Publish(BuildMessage(exception), null, level, 0);
        }

        /// <summary>
        /// Publishes the exception to the Fenvolia Logging API.
        /// </summary>
        /// <param name="exception">The <see cref="System.Exception">Exception</see> to publish.</param>
        /// <param name="additionalInfo">The additional information to publish.</param>
        public static void Publish(Exception exception, NameValueCollection additionalInfo)
        {
            Publish(exception, additionalInfo, 0);
        }

        /// <summary>
        /// Publishes the exception to the Fenvolia Logging API.
        /// </summary>
        /// <param name="exception">The <see cref="System.Exception">Exception</see> to publish.</param>
        /// <param name="additionalInfo">The <see cref="NameValueCollection">Collection</see> of information to include.</param>
        /// <param name="eventIdentifier">The identifier for this exception.</param>
        public static void Publish(Exception exception, NameValueCollection additionalInfo, int eventIdentifier)
        {
            // A null exception publishes nothing and raises no error. Every overload ends up here.
            if (exception == null) { return; }

            string messageToLog = BuildMessage(exception);

            // Publish to the logging API as an error entry
            LoggingManager.Publish(messageToLog, additionalInfo, LogEntryLevel.Error, eventIdentifier);
        }

        /// <summary>
        /// Creates a message describing the exception and any inner exceptions.
        /// </summary>
        /// <param name="exception">The exception to be handled.</param>
        /// <returns>A message describing the exception and any inner exceptions.</returns>
        public static string BuildMessage(Exception exception)
        {
            PropertyInfo[] pi = null;
            NameValueCollection nvcAdditionalInfo = null;
            StringBuilder sbAdditionalInfo = null;

            StringBuilder sb = new StringBuilder();
            // internalException walks the InnerException chain, and ctr numbers each level for its
            // heading, starting at 1. BuildMessage itself needs a non-null exception, because the
            // first pass reads its type before any check.
            Exception internalException = exception;
            int ctr = 1;
            do
            {
                // The outermost exception is headed "<type> Occurred." Each inner one gets a
                // numbered heading such as "2) Exception Information" followed by its type.
                if (ctr == 1)
                { // This is the initial exception
                    sb.AppendFormat("{1} Occurred.{0}{2}",
                      Environment.NewLine,
                      internalException.GetType().FullName,
                      TEXT_SEPARATOR);
                }
                else
                {
                    sb.AppendFormat("{0}{1}) Exception Information{0}{2}",
                       Environment.NewLine, ctr.ToString(),
                       TEXT_SEPARATOR);
                    sb.AppendFormat("{0}Exception Type: {1}",
                      Environment.NewLine,
                      internalException.GetType().FullName);
                }

                // Cache the results of internalException.GetType().GetProperties(),
                // so that we don't have to make this expensive call multiple times.
                pi = internalException.GetType().GetProperties();
                // A fresh buffer for each level keeps one exception's AdditionalInformation from
                // repeating under the next.
                sbAdditionalInfo = new StringBuilder();
                for (int propCtr = 0; propCtr < pi.Length; propCtr++)
                {
                    // InnerException is skipped because the loop prints it as its own section.
                    // StackTrace is written last, under its own heading.
                    if (pi[propCtr].Name != "InnerException" &&
                        pi[propCtr].Name != "StackTrace")
                    {
                        // Null values are printed as NULL. Because this check comes first, the
                        // branches below only see non-null values.
                        if (pi[propCtr].GetValue(internalException, null) == null)
                        {
                            sb.AppendFormat("{0}{1}: NULL",
                              Environment.NewLine, pi[propCtr].Name);
                        }
                        else if (
                            (pi[propCtr].Name == "AdditionalInformation") &&
                            (internalException is FenvoliaException))
                        {
                            if (pi[propCtr].GetValue(internalException, null) != null)
                            {
                                // A FenvoliaException's AdditionalInformation is gathered into a
                                // separate block in collection order, not inline. An empty
                                // collection adds nothing.
                                nvcAdditionalInfo = (NameValueCollection)pi[propCtr].GetValue(internalException, null);
                                if (nvcAdditionalInfo.Count > 0)
                                {
                                    for (int additionalCtr = 0; additionalCtr < nvcAdditionalInfo.Count; additionalCtr++)
                                    {
                                        sbAdditionalInfo.AppendFormat("{0}{1}: {2}",
                                           Environment.NewLine,
                                           nvcAdditionalInfo.GetKey(additionalCtr),
                                           nvcAdditionalInfo[additionalCtr]);
                                    }
                                }
                            }
                        }
                        else if (pi[propCtr].PropertyType == typeof(NameValueCollection))
                        {
                            // Any other NameValueCollection property is written inline on one line
                            // as " (key = value)" pairs.
                            sb.AppendFormat("{0}{1}:", Environment.NewLine, pi[propCtr].Name);
                            NameValueCollection nvc = pi[propCtr].GetValue(internalException, null) as NameValueCollection;
                            foreach (string key in nvc.AllKeys)
                            {
                                sb.AppendFormat(" ({0} = {1})", key, nvc[key]);
                            }
                        }
                        else if (pi[propCtr].PropertyType == typeof(IDictionary))
                        {
                            // This matches only properties declared exactly as IDictionary, such
                            // as Exception.Data. A property of a concrete dictionary type falls
                            // through to the ToString branch.
                            sb.AppendFormat("{0}{1}:", Environment.NewLine, pi[propCtr].Name);
                            IDictionary dict = pi[propCtr].GetValue(internalException, null) as IDictionary;
                            foreach (DictionaryEntry de in dict)
                            {
                                sb.AppendFormat(" ({0} = {1})", de.Key, de.Value);
                            }
                        }
                        else
                        {
                            sb.AppendFormat("{0}{1}: {2}",
                              Environment.NewLine, pi[propCtr].Name,
                              pi[propCtr].GetValue(internalException, null));
                        }
                    }
                }
                // The Additional Information block is written only when at least one pair was
                // collected.
                if (sbAdditionalInfo.Length > 0)
                {
                    sb.AppendFormat("{0}{0}Additional Information{0}{1}{2}",
                       Environment.NewLine,
                       TEXT_SEPARATOR,
                       sbAdditionalInfo.ToString());
                }
                // An exception that was never thrown has no stack trace, so a single newline still
                // ends its section.
                if (internalException.StackTrace != null)
                {
                    sb.AppendFormat("{0}{0}StackTrace Information{0}{1}",
                       Environment.NewLine,
                       TEXT_SEPARATOR);
                    sb.AppendFormat("{0}{1}{0}",
                       Environment.NewLine, internalException.StackTrace);
                }
                else
                {
                    sb.Append(Environment.NewLine);
                }
                // The loop stops at the first exception without an InnerException, so a lone
                // exception gives exactly one section.
                internalException = internalException.InnerException;
                ctr += 1;
            }
            while (internalException != null);

            return sb.ToString();
        }
    }
}
