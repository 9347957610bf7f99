/*
 * Keeps an ordered list of rule conditions and renders it as an editable table that posts commands
 * back to itself. RuleConditionCollection holds RuleCondition objects; it shifts their Ordering
 * values on Add and renumbers them from 1 after each removal. RuleConditionSelector stores the
 * collection, the selected condition, a select-all flag and a list of checked row indexes in
 * ViewState, so they survive postbacks. Its links and checkboxes post back strings such as
 * "DELETE" or "EDIT:2". RaisePostBackEvent parses these and dispatches them to private handlers,
 * which change that state and raise ConditionClick, DeleteClick or SelectAllClick for the page.
 */
namespace Fenvolia.cSupport.Web.UI.WebControls
{
    using System;
    using System.ComponentModel;
    using System.Collections;
    using System.Drawing;
    using System.Web;
    using System.Web.UI.Design;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    #region RuleConditionCollection class

    /// <summary>
    /// Serializable so the selector can keep it in ViewState; items added through List pass
    /// OnValidate, while calls on InnerList skip those hooks.
    /// </summary>
    [Serializable]
	public class RuleConditionCollection : CollectionBase
	{
		public RuleConditionCollection()
		{
		}

		/// <summary>
		/// Copies the source's item references without validation, so both collections share the
		/// same RuleCondition objects and their Ordering values.
		/// </summary>
		public RuleConditionCollection(RuleConditionCollection coll)
		{
			InnerList.AddRange(coll);
		}

		public RuleCondition this[int index]
		{
			get { return (RuleCondition)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Returns false and changes nothing when a condition with the same Matching, Field and
		/// Value already exists. Otherwise, each condition whose Ordering is at or above the new
		/// one moves up by one, and then the new condition is appended. For example, orderings 1,
		/// 2, 3 plus a new 2 become 1, 3, 4 and 2. The list stays unsorted until Sort runs.
		/// </summary>
		public virtual bool Add(RuleCondition ruleCondition)
		{
			foreach(RuleCondition any in List)
			{
				if(ruleCondition.Matching == any.Matching && ruleCondition.Field == any.Field && ruleCondition.Value == any.Value)
				{
					return false;
				}
			}

			foreach(RuleCondition any in List)
			{
				if(ruleCondition.Ordering <= any.Ordering)
				{
					any.Ordering++;
				}
			}

			List.Add(ruleCondition);
			return true;
		}

        /// <summary>
        /// Removal triggers OnRemoveComplete, which sorts and renumbers the remaining conditions.
        /// </summary>
        public virtual void Remove(RuleCondition ruleCondition)
		{
			List.Remove(ruleCondition);
		}

		public bool Contains(RuleCondition ruleCondition)
		{
			return(List.Contains(ruleCondition));
		}

		public int IndexOf(RuleCondition ruleCondition)
		{
			return List.IndexOf(ruleCondition);
		}

        /// <summary>
        /// Reorders the items by ascending Ordering through InnerList, so no validation or change
        /// hooks fire.
        /// </summary>
        public void Sort()
        {
			InnerList.Sort(new RuleConditionComparer());
        }

		/// <summary>
		/// CollectionBase calls this before items are inserted or set through List; the base call
		/// rejects null and the check below rejects any other type.
		/// </summary>
		protected override void OnValidate(object value)
		{
			base.OnValidate(value);

			if(!(value is RuleCondition))
			{
				throw new ArgumentException("Collection only supports RuleCondition objects.");
			}
		}

        /// <summary>
        /// Runs after Remove or RemoveAt, but not after Clear. Sorting first makes the renumbering
        /// follow the existing order, so orderings 1, 2, 4, left after removing 3, become 1, 2, 3.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);

            this.Sort();

            int indx = 1;
            foreach (RuleCondition ruleCondition in List)
            {
                ruleCondition.Ordering = indx++;
            }
        }

        /// <summary>
        /// Orders conditions by their Ordering value only; equal values compare as equal.
        /// </summary>
        private class RuleConditionComparer : IComparer
        {
            #region IComparer Members

            int IComparer.Compare(object x, object y)
            {
                RuleCondition c1 = (RuleCondition)x;
                RuleCondition c2 = (RuleCondition)y;

                return c1.Ordering.CompareTo(c2.Ordering);
            }

            #endregion
        }
	} 
	#endregion

    /// <summary>
    /// Renders as a table element, as chosen by the base constructor call, and handles its own
    /// postback commands.
    /// </summary>
    [DefaultProperty("Text"), ToolboxData("<{0}:RuleConditionSelector runat=server></{0}:RuleConditionSelector>")]
	public class RuleConditionSelector : WebControl, IPostBackEventHandler
	{
        #region Events
        /// <summary>
        /// Each event stores its handlers in the control's Events list under its own private static
        /// key object.
        /// </summary>
        private static readonly object EventConditionClickKey = new object();
        [Description("ConditionClick event"), Category("Action")]
        public event EventHandler ConditionClick
        {
            add { Events.AddHandler(RuleConditionSelector.EventConditionClickKey, value); }
            remove { Events.RemoveHandler(RuleConditionSelector.EventConditionClickKey, value); }
        }

        /// <summary>
        /// Raised by Edit after a row's condition has been moved into SelectedCondition.
        /// </summary>
        protected virtual void OnConditionClick(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[EventConditionClickKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private static readonly object EventDeleteClickKey = new object();
        [Description("DeleteClick event"), Category("Action")]
        public event EventHandler DeleteClick
        {
            add { Events.AddHandler(RuleConditionSelector.EventDeleteClickKey, value); }
            remove { Events.RemoveHandler(RuleConditionSelector.EventDeleteClickKey, value); }
        }

        /// <summary>
        /// Raised by Delete after the checked rows are removed, even when none were checked.
        /// </summary>
        protected virtual void OnDeleteClick(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[EventDeleteClickKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private static readonly object EventSelectAllClickKey = new object();
        [Description("SelectAllClick event"), Category("Action")]
        public event EventHandler SelectAllClick
        {
            add { Events.AddHandler(RuleConditionSelector.EventSelectAllClickKey, value); }
            remove { Events.RemoveHandler(RuleConditionSelector.EventSelectAllClickKey, value); }
        }

        /// <summary>
        /// Raised by CheckAll after AllChecked has been toggled.
        /// </summary>
        protected virtual void OnSelectAllClick(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[EventSelectAllClickKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        public RuleConditionSelector()
            : base(HtmlTextWriterTag.Table)
		{
        }

        /// <summary>
        /// Created on first read and stored in ViewState at once, so the returned collection is the
        /// stored one and changes made to it persist across postbacks; null cannot be assigned.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RuleConditionCollection Conditions
        {
            get
            {
                object o = ViewState["Conditions"];
                if (o == null)
                {
                    RuleConditionCollection ruleConditionCollection = new RuleConditionCollection();
                    ViewState["Conditions"] = ruleConditionCollection;
                    return ruleConditionCollection;
                }

                return (RuleConditionCollection)o;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                ViewState["Conditions"] = value;
            }
        }

        /// <summary>
        /// Null until Edit stores a condition; the setter refuses null, so this property cannot
        /// clear it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RuleCondition SelectedCondition
        {
            get
            {
                object o = ViewState["SelectedCondition"];
                if (o != null)
                {
                    return (RuleCondition)o;
                }
                return null;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                ViewState["SelectedCondition"] = value;
            }
        }

        /// <summary>
        /// When true, every row renders checked and Delete empties the whole collection, whatever
        /// Checklist holds.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllChecked
        {
            get
            {
                object value = ViewState["AllChecked"];
                return (value != null) ? (bool)value : false;
            }

            set
            {
                ViewState["AllChecked"] = value;
            }
        }

        /// <summary>
        /// Boxed int positions in Conditions of the individually checked rows; Edit adjusts them
        /// after a removal so they keep pointing at the same conditions.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private ArrayList Checklist
        {
            get
            {
                object o = ViewState["Checklist"];
                if (o == null)
                {
                    ArrayList arrayList = new ArrayList();
                    ViewState["Checklist"] = arrayList;
                    return arrayList;
                }

                return (ArrayList)o;
            }

            set
            {
                ViewState["Checklist"] = value;
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter output)
		{
			base.AddAttributesToRender (output);
		}

		/// <summary>
		/// Writes a first row with the Delete link, then a row holding a scrolling div sized from
		/// Width and Height. The div contains an inner table with a header row (the select-all
		/// checkbox, Ordering and Condition) followed by one row per condition. Attributes queued
		/// with AddAttribute and AddStyleAttribute are consumed by the next RenderBeginTag, so the
		/// order of calls decides which element gets which attribute.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter output)
		{
			base.RenderContents(output);

			string value = "";

            output.RenderBeginTag(HtmlTextWriterTag.Tr);
				output.AddAttribute(HtmlTextWriterAttribute.Colspan, "2");
				output.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "Tahoma, Arial");
				output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "8pt");
				output.RenderBeginTag(HtmlTextWriterTag.Td);
					value = "DELETE";
					output.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, value));
					output.RenderBeginTag(HtmlTextWriterTag.A);
					output.Write("Delete");
					output.RenderEndTag();
					output.Write("&nbsp;");
				output.RenderEndTag();
			output.RenderEndTag();

				output.RenderBeginTag(HtmlTextWriterTag.Tr);
					output.AddAttribute(HtmlTextWriterAttribute.Colspan, "2");
					output.AddStyleAttribute(HtmlTextWriterStyle.WhiteSpace, "nowrap");
					output.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
					output.RenderBeginTag(HtmlTextWriterTag.Td);
                        output.AddStyleAttribute(HtmlTextWriterStyle.BorderColor, "#94A6B5");
						output.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, "solid");
						output.AddStyleAttribute(HtmlTextWriterStyle.BorderWidth, "1px");
						output.AddStyleAttribute(HtmlTextWriterStyle.Color, "#000000");
						output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.White));
						output.AddStyleAttribute("display", "block");
						output.AddStyleAttribute("overflow", "auto");
						output.AddStyleAttribute(HtmlTextWriterStyle.Width, this.Width.ToString());
						output.AddStyleAttribute(HtmlTextWriterStyle.Height, this.Height.ToString());
						output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.White));
						output.RenderBeginTag(HtmlTextWriterTag.Div);
							output.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
							output.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "4");
							output.AddStyleAttribute(HtmlTextWriterStyle.BorderColor, System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.White));
							output.AddAttribute(HtmlTextWriterAttribute.Border, "1");
							output.AddStyleAttribute(HtmlTextWriterStyle.BorderColor, System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.White));
							output.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, "none");
							output.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "Tahoma, Arial");
							output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "8pt");
							output.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
							output.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
							output.RenderBeginTag(HtmlTextWriterTag.Table);
								output.AddAttribute(HtmlTextWriterAttribute.Align, "left");
								output.AddStyleAttribute(HtmlTextWriterStyle.Color, System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.White));
								output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "#6699CC");
								output.AddStyleAttribute(HtmlTextWriterStyle.Height, "10px");
								output.RenderBeginTag(HtmlTextWriterTag.Tr);
									output.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "Tahoma, Arial");
									output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "8pt");
									output.AddStyleAttribute(HtmlTextWriterStyle.Width, "3%");
									output.RenderBeginTag(HtmlTextWriterTag.Td);
										output.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
										output.AddStyleAttribute(HtmlTextWriterStyle.Width, "auto");
										output.AddAttribute(HtmlTextWriterAttribute.Alt, "Select All");
										// With no conditions the select-all checkbox is disabled.
										if(Conditions.Count < 1)
										{
											output.AddAttribute(HtmlTextWriterAttribute.Disabled, "");
										}
										if(this.AllChecked)
										{
											output.AddAttribute(HtmlTextWriterAttribute.Checked, "");
										}
										value = "CHECK_ALL";
										// Clicking select-all posts back "CHECK_ALL" to
										// RaisePostBackEvent.
										output.AddAttribute(HtmlTextWriterAttribute.Onclick, Page.ClientScript.GetPostBackEventReference(this, value));
										output.RenderBeginTag(HtmlTextWriterTag.Input);
										output.RenderEndTag();
									output.RenderEndTag();

									output.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "Tahoma, Arial");
									output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "8pt");
									output.AddStyleAttribute(HtmlTextWriterStyle.Color, System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.White));
									output.AddStyleAttribute(HtmlTextWriterStyle.Width, "20%");
									output.RenderBeginTag(HtmlTextWriterTag.Td);
										output.Write("Ordering");
									output.RenderEndTag();

									output.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "Tahoma, Arial");
									output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "8pt");
									output.AddStyleAttribute(HtmlTextWriterStyle.Color, System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.White));
									output.AddStyleAttribute(HtmlTextWriterStyle.Width, "77%");
									output.RenderBeginTag(HtmlTextWriterTag.Td);
										output.Write("Condition");
									output.RenderEndTag();
								output.RenderEndTag();

                                System.Drawing.Color bgColor = System.Drawing.Color.White;
                                RuleCondition ruleCondition = null;
                                int len = Conditions.Count;
								for(int i=0; i<len; i++)
								{
									ruleCondition = Conditions[i];
									// Rows alternate colours: even indexes 0, 2, 4 get #F5F5F5 and
									// odd ones are white.
									bgColor = ((i & 0x01) == 0) ? ColorTranslator.FromHtml("#F5F5F5") : System.Drawing.Color.White;
									output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(bgColor));
									output.RenderBeginTag(HtmlTextWriterTag.Tr);
										output.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "Tahoma, Arial");
										output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "8pt");
										output.AddStyleAttribute(HtmlTextWriterStyle.Width, "3%");
										output.AddAttribute(HtmlTextWriterAttribute.Valign, "top");
										output.RenderBeginTag(HtmlTextWriterTag.Td);
											output.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
											output.AddStyleAttribute(HtmlTextWriterStyle.Width, "auto");
											output.AddAttribute(HtmlTextWriterAttribute.Alt, "Select");
											// A row shows checked when select-all is on or its
											// index is in Checklist; select-all never adds indexes
											// to Checklist.
											if(AllChecked || Checklist.Contains(Conditions.IndexOf(ruleCondition)))
											{
												output.AddAttribute(HtmlTextWriterAttribute.Checked, "");
											}
											// Each row's checkbox and edit link carry the row's
											// position in Conditions, for example "CHECK_ONE:3"
											// and "EDIT:3".
											value = string.Format("CHECK_ONE:{0}", Conditions.IndexOf(ruleCondition));
											output.AddAttribute(HtmlTextWriterAttribute.Onclick, Page.ClientScript.GetPostBackClientHyperlink(this, value));
											output.RenderBeginTag(HtmlTextWriterTag.Input);
											output.RenderEndTag();
										output.RenderEndTag();

										output.AddAttribute(HtmlTextWriterAttribute.Valign, "top");
										output.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "Tahoma, Arial");
										output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "8pt");
										output.AddStyleAttribute(HtmlTextWriterStyle.Width, "20%");
										output.RenderBeginTag(HtmlTextWriterTag.Td);
											output.Write(ruleCondition.Ordering);
										output.RenderEndTag();

										output.AddAttribute(HtmlTextWriterAttribute.Valign, "top");
										output.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "Tahoma, Arial");
										output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "8pt");
										output.AddStyleAttribute(HtmlTextWriterStyle.Width, "77%");
										output.RenderBeginTag(HtmlTextWriterTag.Td);
											value = string.Format("EDIT:{0}", Conditions.IndexOf(ruleCondition));
											output.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, value));
											output.RenderBeginTag(HtmlTextWriterTag.A);
                                            // The last row shows its logical operator in grey
                                            // italics within parentheses; other rows show it
                                            // plainly, between their condition and the next one.
                                            // Field, matching, value and operator are HTML-encoded
                                            // before they are written.
                                            if (len == 1 || i == (len - 1))
                                            {
                                                output.Write(string.Format("{0} {1} <span style=\"font: bold;\">{2}</span><i style=\"color: #666666; text-decoration: none;\"> ({3})</i>", HttpUtility.HtmlEncode(ruleCondition.Field.ToString()), HttpUtility.HtmlEncode(ruleCondition.Matching.ToString()), HttpUtility.HtmlEncode(Convert.ToString(ruleCondition.Value)), HttpUtility.HtmlEncode(Convert.ToString(ruleCondition.LogicalOperator))));
                                            }
                                            else
                                            {
                                                output.Write(string.Format("{0} {1} <span style=\"font: bold;\">{2}</span> {3}", HttpUtility.HtmlEncode(ruleCondition.Field.ToString()), HttpUtility.HtmlEncode(ruleCondition.Matching.ToString()), HttpUtility.HtmlEncode(Convert.ToString(ruleCondition.Value)), HttpUtility.HtmlEncode(Convert.ToString(ruleCondition.LogicalOperator))));
                                            }
											output.RenderEndTag();
										output.RenderEndTag();
									output.RenderEndTag();
								}
							output.RenderEndTag();
						output.RenderEndTag();
					output.RenderEndTag();
				output.RenderEndTag();
		}

        #region IPostBackEventHandler Members

        public void RaisePostBackEvent(string eventArg)
        {
            // Splits at the first colon into a command and a row index, so "EDIT:3" gives EDIT and
            // 3. Commands without a colon keep the index -1, a non-numeric suffix makes int.Parse
            // throw, and unknown commands do nothing.
            int index = eventArg.IndexOf(':');
            string command = eventArg;
            int rowNum = -1;
            if (index > -1)
            {
                command = eventArg.Substring(0, index);
                rowNum = int.Parse(eventArg.Substring(index + 1));
            }

            if (command == "CHECK_ALL")
            {
                this.CheckAll();
            }
            else if (command == "CHECK_ONE")
            {
                this.CheckOne(rowNum);
            }
            else if (command == "DELETE")
            {
                this.Delete();
            }
            else if (command == "EDIT")
            {
                this.Edit(rowNum);
            }
        }

        private void Delete()
        {
            // With select-all on, the collection, the checked indexes and the flag are all
            // cleared; Clear does not call OnRemoveComplete, and nothing is left to renumber.
            if (this.AllChecked)
            {
                Conditions.Clear();
                Checklist.Clear();
                this.AllChecked = false;
            }
            else
            {
                // The checked conditions are gathered before any removal because each removal
                // shifts positions and renumbers. With rows A, B, C and indexes 0 and 2 checked, A
                // and C are collected and removed by reference, and B remains with Ordering 1.
                ArrayList iList = new ArrayList();
                foreach (object selection in Checklist)
                {
                    iList.Add(Conditions[(int)selection]);
                }

                RuleCondition ruleCondition = null;
                foreach (object ruleCond in iList)
                {
                    ruleCondition = (RuleCondition)ruleCond;
                    this.Conditions.Remove(ruleCondition);
                }
                Checklist.Clear();
            }

            OnDeleteClick(new EventArgs());
        }

        /// <summary>
        /// Moves the clicked condition into SelectedCondition and out of the list, which renumbers
        /// the rest. It then drops that index from Checklist and lowers each higher index by one,
        /// so Checklist 1 and 4 becomes 1 and 3 when row 2 is edited. Any exception, such as an
        /// out-of-range index, is swallowed and no event is raised.
        /// </summary>
        private void Edit(int arg)
        {
            try
            {
                this.SelectedCondition = this.Conditions[arg];
                this.Conditions.RemoveAt(arg);
                if (this.Checklist.Contains(arg))
                {
                    this.Checklist.Remove(arg);
                }
                for (int i = 0; i < this.Checklist.Count; i++)
                {
                    if ((int)this.Checklist[i] > arg)
                    {
                        this.Checklist[i] = (int)this.Checklist[i] - 1;
                    }
                }

                OnConditionClick(new EventArgs());
            }
            catch (Exception)
            {
            }
        }

        private void CheckAll()
        {
            // Toggles only the flag and leaves Checklist as it was, so turning select-all off
            // brings back the earlier individual checks.
            this.AllChecked = !this.AllChecked;
            OnSelectAllClick(new EventArgs());
        }

        /// <summary>
        /// Adds the index if it is absent and removes it if present; ArrayList compares boxed ints
        /// by value, and no event is raised.
        /// </summary>
        private void CheckOne(int arg)
        {
            if (Checklist.Contains(arg))
            {
                Checklist.Remove(arg);
            }
            else
            {
                Checklist.Add(arg);
            }
        }
        #endregion
	}
}
