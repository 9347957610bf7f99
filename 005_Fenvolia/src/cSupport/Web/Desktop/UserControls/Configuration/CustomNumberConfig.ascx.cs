/*
 * Edits a custom numbering scheme (label, static or date-based prefix and suffix, sequence range)
 * for one of five record kinds chosen by ConfigSource, using the matching service to load and save
 * it. On the first request CurrentConfig is loaded from the store and cached in a per-control
 * session slot keyed by a GUID held in ViewState. On each postback Page_Load copies the posted
 * control values into that cached object, so Save, run later in the page lifecycle, sees the
 * edits. LoadFieldValues pushes the cached values back into the controls. Save may stop and
 * register a client confirmation, and completes on a later postback once the hidden fields record
 * the answer.
 */
using System;
using Fenvolia.cSupport.Entities;
using System.Web.UI;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using System.Text;
using System.Web.UI.WebControls;
using System.Collections.Specialized;
using System.Web;
using Fenvolia.cSupport.Enums;

namespace Fenvolia.cSupport.Web.Desktop.UserControls.Configuration
{
    public partial class CustomNumberConfig : UserControl
    {
        private const string DEFAULT_CUSTOM_NUMBER_LABEL = "Alt Number";
        /// <summary>
        /// ViewState key under which the per-instance session key is stored.
        /// </summary>
        private const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";
        
        /// <summary>
        /// Fallback returned by ConfigSource when ViewState has no usable value.
        /// </summary>
        private CustomNumberConfigSourceType _defaultConfigSource;
        /// <summary>
        /// Fallback returned by RestartSequenceNumber when ViewState has no usable value.
        /// </summary>
        private bool _restartSequence = false;

        /// <summary>
        /// Per-request cache of the session dictionary so Session is looked up at most once per
        /// request.
        /// </summary>
        private ListDictionary _sessionItems;
        /// <summary>
        /// Per-request cache of the configuration being edited; the lasting copy lives in
        /// SessionItems.
        /// </summary>
        private ICustomNumberConfig _currentConfig;
        
        /// <summary>
        /// A fresh GUID is generated on first access and then round-trips in ViewState, so each
        /// rendered instance of the control keeps its own session slot across postbacks and two
        /// open pages do not share edits.
        /// </summary>
        private string SessionKey
        {
            get
            {
                // Generate session key only once in view state
                if (!(ViewState[SESSION_KEY] is string))
                {
                    Guid g = Guid.NewGuid();
                    ViewState.Add(SESSION_KEY, g.ToString());
                }

                return ViewState[SESSION_KEY] as string;
            }
        }

        private ListDictionary SessionItems
        {
            get
            {
                if (_sessionItems == null)
                {
                    // Reuses the dictionary stored by an earlier request for this instance;
                    // otherwise a new one is stored so later reads find it.
                    if (Session[this.SessionKey] is ListDictionary)
                    {
                        _sessionItems = Session[this.SessionKey] as ListDictionary;
                    }
                    else
                    {
                        Session[this.SessionKey] = _sessionItems = new ListDictionary();
                    }
                }
                return _sessionItems;
            }
        }

        /// <summary>
        /// On the first request the getter loads from the store by ConfigSource, so ConfigSource
        /// must already be set; on postbacks it only reads the session copy.
        /// </summary>
        private ICustomNumberConfig CurrentConfig
        {
            get
            {
                try
                {
                    // Only the first read in a request does any loading; later reads return the
                    // cached field.
                    if (_currentConfig == null)
                    {
                        // We need to load CurrentConfig from DB only if the User control was not opened as a result of PostBack
                        if (!Page.IsPostBack)
                        {
                            // Stored in the session right away so postbacks, which build a new
                            // control instance, can recover the object and the edits LoadFromUI
                            // applies to it.
                            _currentConfig = GetConfigObjectBySource();
                            SessionItems["CurrentConfig"] = _currentConfig;
                        }
                        else if (SessionItems["CurrentConfig"] is ICustomNumberConfig)
                        {
                            _currentConfig = SessionItems["CurrentConfig"] as ICustomNumberConfig;
                        }
                        else
                        {
                            // Reached when the session copy is gone; passing true ends the
                            // response, sending the user to the error page with the current path
                            // and query as the URL parameter.
                            Response.Redirect(
                                    string.Format("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL={0}",
                                                  HttpUtility.UrlEncode(Request.Url.PathAndQuery)), true);
                        }
                    }

                    return _currentConfig;
                }
                catch (Exception)
                {
                    // Any other failure is passed on to the caller.
                    throw;
                }
            }

            // Replaces both the request cache and the session copy, so the new object survives to
            // later postbacks.
            set
            {
                _currentConfig = value;
                SessionItems["CurrentConfig"] = _currentConfig;
            }
        }

        /// <summary>
        /// Last sequence number already issued; Save shows LastSequenceNumber + 1 as the next
        /// number, so a value of 41 is reported as 42.
        /// </summary>
        private int LastSequenceNumber
        {
            get { return CurrentConfig.LastSequenceNumber; }
        }

        private bool ShowOptionalSeqRestartMessage
        {
            get
            {
                return CurrentConfig.Enable && CurrentConfig.AutoGenerate && CurrentConfig.IsLoadSpanDirty;
            }
        }

        /// <summary>
        /// True when the sequence end changed and no longer lies above the last issued number; for
        /// example an end of 500 with 600 already issued forces a restart.
        /// </summary>
        private bool ShowMandatorySeqRestartMessage
        {
            get
            {
                return CurrentConfig.IsSeqEndLoadSpanDirty &&
                    !(CurrentConfig.SequenceEnd > CurrentConfig.LastSequenceNumber);
            }
        }

        /// <summary>
        /// ViewState-backed flag; a missing value or a value that cannot be cast to bool falls back
        /// to _restartSequence.
        /// </summary>
        private bool RestartSequenceNumber
        {
            get
            {
                try
                {
                    return ViewState["RestartSequenceNumber"] == null ? _restartSequence : (bool)ViewState["RestartSequenceNumber"];
                }
                catch(Exception)
                {
                    return _restartSequence;
                }
            }

            set
            {
                ViewState["RestartSequenceNumber"] = value;
            }
        }

        /// <summary>
        /// Selects which record kind and service the control works on; a missing or uncastable
        /// ViewState value falls back to _defaultConfigSource.
        /// </summary>
        public CustomNumberConfigSourceType ConfigSource
        {
            get
            {
                try
                {
                    return ViewState["ConfigSource"] == null ? _defaultConfigSource : (CustomNumberConfigSourceType)ViewState["ConfigSource"];
                }
                catch(Exception)
                {
                    return _defaultConfigSource;
                }
            }

            set 
            {
                ViewState["ConfigSource"] = value;
            }
        }

        /// <summary>
        /// Reads and writes the Enable flag of the cached configuration.
        /// </summary>
        public bool Enabled
        {
            get { return CurrentConfig.Enable; }
            set
            {
                CurrentConfig.Enable = value;
                // Mirrored into a hidden field as lowercase "true" or "false" so the page carries
                // the flag alongside the form.
                uxHiddenFieldCustomNumberEnabled.Value = value.ToString().ToLower();
            }
        }

        /// <summary>
        /// ID of the host page's save button, kept in a hidden field so it round-trips with the
        /// form.
        /// </summary>
        public string HostPageSaveButtonID
        {
            get
            {
                return uxHiddenFieldHostPageSaveButtonID.Value;
            }
            
            set
            {
                uxHiddenFieldHostPageSaveButtonID.Value = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Registers the control's client script with the page's ScriptManager, which must
            // exist on the page.
            ScriptManager.GetCurrent(Page).Scripts.Add(
                    new ScriptReference(ResolveUrl("CustomNumberConfig.ascx.js")));

			// Each of the three date-format items, in both the prefix and suffix lists, is
			// labelled with its pattern and today's rendering of it; the prefix item's value
			// supplies the format type for both lists.
			uxRBLPrefix.Items[0].Text = uxRBLSuffix.Items[0].Text = string.Format("ddmmmyy ({0})", GetStandardFix(int.Parse(uxRBLPrefix.Items[0].Value)));
			uxRBLPrefix.Items[1].Text = uxRBLSuffix.Items[1].Text = string.Format("mmmyy ({0})", GetStandardFix(int.Parse(uxRBLPrefix.Items[1].Value)));
			uxRBLPrefix.Items[2].Text = uxRBLSuffix.Items[2].Text = string.Format("yyyy ({0})", GetStandardFix(int.Parse(uxRBLPrefix.Items[2].Value)));

            // Posted values are copied into CurrentConfig during Load, which runs before postback
            // event handlers, so Save works with the user's edits.
            if (IsPostBack)
            {
                LoadFromUI();
			}
		}

        /// <summary>
        /// Fills the controls from CurrentConfig; the host calls it to display the stored settings.
        /// </summary>
        public void LoadFieldValues()
        {
            // The hidden flag is written even when disabled, but all other fields are only filled
            // when the scheme is enabled.
            uxHiddenFieldCustomNumberEnabled.Value = CurrentConfig.Enable.ToString().ToLower();

           	if (CurrentConfig.Enable)
           	{
	            // General Details
               	uxTextBoxCustomNumberLabel.Text = CurrentConfig.CustomLabel;
               	SetSelectedListItem(uxRBLCustomNumberGenMethod, CurrentConfig.AutoGenerate ? "1" : "0");
               	uxToggleButtonRequiredOnIncidentSave.On = CurrentConfig.RequireOnSave;
               	uxToggleButtonRBLMarkReadOnlyWhenSaved.On = CurrentConfig.ReadOnlyOnceSaved;

               	// Sequence Details
               	if (CurrentConfig.AutoGenerate)
               	{
               		// Load Prefix Options
               		LoadCustomNumberPrefix(CurrentConfig.PrefixType, CurrentConfig.CustomPrefix, CurrentConfig.PrefixSeparator);

                	// Load Suffix Options
                	LoadCustomNumberSuffix(CurrentConfig.SuffixType, CurrentConfig.CustomSuffix, CurrentConfig.SuffixSeparator);

	                // Load Sequence-Number Options
	                uxTextBoxSeqStartNumber.Text = CurrentConfig.SequenceStart.ToString();
					// A stored end of 0 is shown as an empty box, which LoadFromUI reads back as
					// 0, so "no end" survives the round trip.
					uxTextBoxSeqEndNumber.Text = CurrentConfig.SequenceEnd == 0 ? string.Empty : CurrentConfig.SequenceEnd.ToString();
					uxToggleButtonRestartSequence.On = CurrentConfig.RestartSequence;

          			// The preview takes the format types from CurrentConfig but the texts from the
          			// boxes just filled, and passes an empty default start so an empty start box
          			// gives no number.
          			uxLabelCustomNumberExample2.Text =
		                    GetCustomNumberExample(Enabled, uxRBLCustomNumberGenMethod.SelectedIndex == 0,
		                                           (int)CurrentConfig.PrefixType, uxTextBoxCustomPrefix.Text.Trim(),
		                                           uxTextBoxPrefixSeparator.Text.Trim(),
		                                           (int)CurrentConfig.SuffixType, uxTextBoxCustomSuffix.Text.Trim(),
		                                           uxTexBoxSuffixSeparator.Text.Trim(), uxTextBoxSeqStartNumber.Text.Trim(),
		                                           string.Empty, uxToggleButtonRestartSequence.On);
          		}
           	}
        }

        /// <summary>
        /// Returns true only when the configuration was written; false means a client confirmation
        /// was registered and the host must wait for another postback.
        /// </summary>
        public bool Save()
        {
            // "false" means no confirmation has been answered yet in this save attempt; any other
            // value skips both checks and saves directly.
            if (uxHiddenFieldShowedConfirm.Value == "false")
            {
                // A mandatory restart is checked first, so when both checks hold only the
                // mandatory prompt is shown.
                if (ShowMandatorySeqRestartMessage)
                {
                    String message =
                        String.Format(
                            "The next number in the custom number sequence is {0}; the changes you made to custom number configuration will require a sequence restart. Click OK to save all configuration changes and restart the sequence, or click Cancel to cancel configuration save.",
                            LastSequenceNumber + 1);

                    // The script calls confirmSequenceRestart with true to mark the restart as
                    // required; the message is inserted inside single quotes.
                    ScriptManager.RegisterStartupScript(Page, GetType(), "confirmSequenceRestart1",
                                                        "confirmSequenceRestart(true, '" + message + "');",
                                                        true);

                    // Both hidden fields are reset so the next attempt starts unconfirmed with no
                    // restart chosen.
                    uxHiddenFieldShowedConfirm.Value = "false";
                    uxHiddenInputRestartSequence.Value = "no";

                    // Reloads the stored configuration into CurrentConfig and the session,
                    // dropping the posted edits held there.
                    RefreshConfigObject(); 
                    
                    return false;
                }

                // Unlike the mandatory case, the edits stay in the session and no hidden field is
                // reset here.
                if (ShowOptionalSeqRestartMessage)
                {
                    String message = " The next number in the sequence is " + (LastSequenceNumber + 1) +
                                     "; you can optionally restart the sequence by clicking OK. Click Cancel to retain the current custom number sequence.";

                    ScriptManager.RegisterStartupScript(Page, GetType(), "confirmSequenceRestart2",
                                                     "confirmSequenceRestart(false, '" + message + "');",
                                                     true);

                    // Returns false so the host does not treat the configuration as saved yet.
                    return false;
                }
            }
             
            // "yes" means the user accepted a restart; the next number issued is then
            // SequenceStart, since the last one is set just below it, for example start 100 gives
            // last 99.
            if(uxHiddenInputRestartSequence.Value == "yes")
            {            
                CurrentConfig.LastSequenceNumber = CurrentConfig.SequenceStart - 1;
                CurrentConfig.LastSequenceDate = DateTime.Now;
                RestartSequenceNumber = false;
            }

            // A source outside these five calls no service, yet Save still returns true.
            if(ConfigSource == CustomNumberConfigSourceType.Incident)
                IncidentCustomNumberConfigService.Save((IncidentCustomNumberConfig)CurrentConfig);
            else if(ConfigSource == CustomNumberConfigSourceType.ServiceContract) 
                ServiceContractCustomNumberConfigService.Save((ServiceContractCustomNumberConfig)CurrentConfig);
            else if(ConfigSource == CustomNumberConfigSourceType.Problem) 
                ProblemCustomNumberConfigService.Save((ProblemCustomNumberConfig)CurrentConfig);
            else if(ConfigSource == CustomNumberConfigSourceType.Change)
                ChangeCustomNumberConfigService.Save((ChangeCustomNumberConfig)CurrentConfig);
            else if(ConfigSource == CustomNumberConfigSourceType.Purchase)
                PurchaseCustomNumberConfigService.Save((PurchaseCustomNumberConfig)CurrentConfig);

            // Resetting both fields makes the next save attempt run the confirmation checks again.
            uxHiddenFieldShowedConfirm.Value = "false"; // After any complete save set showedConfirm to false
            uxHiddenInputRestartSequence.Value = "no";
            return true;
        }

        /// <summary>
        /// Discards in-memory edits by reloading the stored configuration for the current
        /// ConfigSource.
        /// </summary>
        private void RefreshConfigObject()
        {
            CurrentConfig = GetConfigObjectBySource();
        }

        /// <summary>
        /// Loads the record with key 1 from the service that matches ConfigSource, passing a load
        /// span built with true; any other source yields a new empty incident configuration.
        /// </summary>
        private ICustomNumberConfig GetConfigObjectBySource()
        {
            if (ConfigSource == CustomNumberConfigSourceType.Incident)
                return IncidentCustomNumberConfigService.Get(1,
                                                             new IncidentCustomNumberConfigLoadSpan(true));
            else if (ConfigSource == CustomNumberConfigSourceType.ServiceContract)
                return ServiceContractCustomNumberConfigService.Get(1, new ServiceContractCustomNumberConfigLoadSpan(true));
            else if (ConfigSource == CustomNumberConfigSourceType.Problem)
                return ProblemCustomNumberConfigService.Get(1, new ProblemCustomNumberConfigLoadSpan(true));
            else if (ConfigSource == CustomNumberConfigSourceType.Change)
                return ChangeCustomNumberConfigService.Get(1, new ChangeCustomNumberConfigLoadSpan(true));
            else if (ConfigSource == CustomNumberConfigSourceType.Purchase)
                return PurchaseCustomNumberConfigService.Get(1, new PurchaseCustomNumberConfigLoadSpan(true));

            else return new IncidentCustomNumberConfig();
        }

        // Loads CurrentConfig from UI
        private void LoadFromUI()
        {
            // The first generation-method item means auto-generate.
            CurrentConfig.AutoGenerate = uxRBLCustomNumberGenMethod.Items[0].Selected;

            CurrentConfig.CustomLabel = uxTextBoxCustomNumberLabel.Text.Trim();

            // Enable is not read from the form here; it comes from the Enabled property or the
            // stored value, and nothing else is copied while it is false.
            if (CurrentConfig.Enable)
            {
                if (CurrentConfig.AutoGenerate)
                {
                    int numChars = 0;

                    if (uxCheckBoxListFixOptions.Items[0].Selected) // Prefix option(s)
                    {
                        if (uxRBLPrefixType.SelectedIndex == 0) // Static Prefix
                        {
                            CurrentConfig.PrefixType = CustomNumberFixTypes.Custom;
                            CurrentConfig.CustomPrefix = uxTextBoxCustomPrefix.Text.Trim();
                            numChars += CurrentConfig.CustomPrefix.Length;
                        }
                        else // Dynamic Prefix (Options: yyyy, mmmyy, ddmmmyy)
                        {

                            // Only the dynamic branch writes the separator; choosing a static
                            // prefix leaves the previous separator on the object.
                            CurrentConfig.PrefixSeparator = uxTextBoxPrefixSeparator.Text.Trim();
                            CurrentConfig.PrefixType = (CustomNumberFixTypes)int.Parse(uxRBLPrefix.SelectedValue);

                            numChars += CurrentConfig.PrefixSeparator.Length;
                            numChars += GetStandardPrefixLength(CurrentConfig.PrefixType);
                        }
                    }
                    else
                    {
                        CurrentConfig.PrefixType = CustomNumberFixTypes.None;
                    }

                    if (uxCheckBoxListFixOptions.Items[1].Selected) // Suffix Option(s)
                    {
                        if (uxSuffixType.SelectedIndex == 0) // Static Suffix
                        {
                            CurrentConfig.SuffixType = CustomNumberFixTypes.Custom;
                            CurrentConfig.CustomSuffix = uxTextBoxCustomSuffix.Text.Trim();
                            numChars += CurrentConfig.CustomSuffix.Length;
                        }
                        else // Dynamic Suffix (Options: yyyy, mmmyy, ddmmmyy)
                        {

                            CurrentConfig.SuffixSeparator = uxTexBoxSuffixSeparator.Text.Trim();
                            CurrentConfig.SuffixType = (CustomNumberFixTypes)int.Parse(uxRBLSuffix.SelectedValue);

                            numChars += CurrentConfig.SuffixSeparator.Length;
                            numChars += GetStandardPrefixLength(CurrentConfig.SuffixType);
                        }
                    }
                    else
                    {
                        CurrentConfig.SuffixType = CustomNumberFixTypes.None;
                    }

                    // An empty box becomes 0; non-numeric text makes int.Parse throw
                    // FormatException.
                    CurrentConfig.SequenceStart = int.Parse(uxTextBoxSeqStartNumber.Text.Trim() == string.Empty ? "0"
                                                                                                                 : uxTextBoxSeqStartNumber.Text.Trim());
                    CurrentConfig.SequenceEnd = int.Parse(uxTextBoxSeqEndNumber.Text.Trim() == string.Empty ? "0"
                                                                                                             : uxTextBoxSeqEndNumber.Text.Trim());

                    CurrentConfig.RestartSequence = uxToggleButtonRestartSequence.On;
                }
                else
                {
                    // The manual-entry options are only copied when auto-generate is off, and
                    // ReadOnlyOnceSaved only changes while RequireOnSave is on.
                    CurrentConfig.RequireOnSave = uxToggleButtonRequiredOnIncidentSave.On;
                    if (CurrentConfig.RequireOnSave)
                        CurrentConfig.ReadOnlyOnceSaved = uxToggleButtonRBLMarkReadOnlyWhenSaved.On;
                }
			}
        }

        /// <summary>
        /// Returns the fixed width of each date format: 7 for ddMMMyy, 5 for MMMyy, 4 for yyyy and
        /// 0 for any other type.
        /// </summary>
        private int GetStandardPrefixLength(CustomNumberFixTypes fixType)
        {
            if (fixType == CustomNumberFixTypes.DayMonthYear)
                return 7; // ("ddMMMyy").Length;
            else if (fixType == CustomNumberFixTypes.MonthYear)
                return 5; // ("MMMyy").Length;
            else if (fixType == CustomNumberFixTypes.Year)
                return 4; // ("yyyy").Length;
            else
                return 0;
        }

        /// <summary>
        /// Sets the prefix controls from stored values: None unticks the prefix option, Custom
        /// selects the static choice, and any other type selects the dynamic choice and its date
        /// format.
        /// </summary>
        private void LoadCustomNumberPrefix(CustomNumberFixTypes prefixType, string customPrefix, string prefixSeparator)
        {
            // Ticked first, so every path except None leaves the prefix option on.
            uxCheckBoxListFixOptions.Items[0].Selected = true;

            if (prefixType == CustomNumberFixTypes.None)
            {
                uxCheckBoxListFixOptions.Items[0].Selected = false;
                return;
            }

            if (prefixType == CustomNumberFixTypes.Custom)
            {
                uxRBLPrefixType.SelectedIndex = 0;
                uxTextBoxCustomPrefix.Text = customPrefix;
                return;
            }
            else // Dynamic prefix
            {
                uxRBLPrefixType.SelectedIndex = 1;
                uxTextBoxPrefixSeparator.Text = prefixSeparator;

                uxRBLPrefix.ClearSelection();

                // Matches the radio item whose value is the enum's integer; with no match the list
                // stays empty after ClearSelection.
                if (uxRBLPrefix.Items.FindByValue(((int)prefixType).ToString()) != null)
                {
                    uxRBLPrefix.Items.FindByValue(((int)prefixType).ToString()).Selected = true;
                }
            }
        }

        /// <summary>
        /// Same as LoadCustomNumberPrefix, for the suffix controls, the second fix option and the
        /// suffix lists.
        /// </summary>
        private void LoadCustomNumberSuffix(CustomNumberFixTypes suffixType, string customSuffix, string suffixSeparator)
        {
            uxCheckBoxListFixOptions.Items[1].Selected = true;

            if (suffixType == CustomNumberFixTypes.None)
            {
                uxCheckBoxListFixOptions.Items[1].Selected = false;
                return;
            }

            if (suffixType == CustomNumberFixTypes.Custom)
            {
                uxSuffixType.SelectedIndex = 0;
                uxTextBoxCustomSuffix.Text = customSuffix;
                return;
            }
            else // Dynamic Suffix
            {
                uxSuffixType.SelectedIndex = 1;
                uxTexBoxSuffixSeparator.Text = suffixSeparator;

                uxRBLSuffix.ClearSelection();

                if (uxRBLSuffix.Items.FindByValue(((int)suffixType).ToString()) != null)
                {
                    uxRBLSuffix.Items.FindByValue(((int)suffixType).ToString()).Selected = true;
                }
            }
        }

        private string GetCustomNumberExample(bool enableCustomIncidentNumber, bool autoGenerate,
                int prefixType, string customPrefix, string prefixSeparator,
                int suffixType, string customSuffix, string suffixSeparator,
                string startSeqNumber, string defaultStartSeqNumber, bool restartSequence)
        {
            DateTime today = DateTime.Now.AddDays(-1);
            int seqNumber = 0;
            StringBuilder sbCustIncNumber = new StringBuilder();

            // Parts are appended in the order prefix, suffix, then sequence number, so the suffix
            // comes before the number in the preview.
            if (enableCustomIncidentNumber)
            {
                if (autoGenerate)
                {
                    if (seqNumber == 0)
                        seqNumber = int.Parse(startSeqNumber);

                    // Add Custom Prefix
                    if (prefixType != CustomNumberFixTypes.None)
                    {
                        if (prefixType == CustomNumberFixTypes.Custom)
                        {
                            sbCustIncNumber.Append(customPrefix);
                        }
                        else
                        {
                            sbCustIncNumber.Append(GetStandardFix(prefixType));
                            sbCustIncNumber.Append(prefixSeparator);
                        }
                    }

                    // Add Custom Suffix
                    if (suffixType != CustomNumberFixTypes.None)
                    {
                        if (suffixType == CustomNumberFixTypes.Custom)
                        {
                            sbCustIncNumber.Append(customSuffix);
                        }
                        else
                        {
                            sbCustIncNumber.Append(GetStandardFix(suffixType));
                            sbCustIncNumber.Append(suffixSeparator);
                        }
                    }

                    // An empty start text falls back to defaultStartSeqNumber; for example custom
                    // prefix "INC", no suffix and start "1000" give "INC1000", while a Year prefix
                    // with separator "-" gives the four-digit year, "-", then 1000.
                    sbCustIncNumber.Append(startSeqNumber != string.Empty ? startSeqNumber : defaultStartSeqNumber);
                }
            }

            return sbCustIncNumber.ToString();
        }

        /// <summary>
        /// Formats today's date with the pattern for the given type, or returns an empty string for
        /// any other type.
        /// </summary>
        private string GetStandardFix(int fixType)
        {
            DateTime todayDate = DateTime.Today;

            if (fixType == CustomNumberFixTypes.DayMonthYear)
                return todayDate.ToString("ddMMMyy");
            else if (fixType == CustomNumberFixTypes.MonthYear)
                return todayDate.ToString("MMMyy");
            else if (fixType == CustomNumberFixTypes.Year)
                return todayDate.ToString("yyyy");
            else
                return string.Empty;
        }

        /// <summary>
        /// Selects the list item with the given value and deselects the one currently selected
        /// first, so at most one item stays selected; with no match nothing is selected.
        /// </summary>
        private void SetSelectedListItem(ListControl control, string itemValueToSelect)
        {
            ListItem item = control.Items.FindByValue(itemValueToSelect);

            control.SelectedItem.Selected = false;

            if (item != null)
                item.Selected = true;
        }
    }
}
