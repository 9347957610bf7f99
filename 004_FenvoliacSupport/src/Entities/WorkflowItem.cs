using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// One step of a change workflow hierarchy: the change template the step's change is created
	/// from, the change once it exists, the step it waits for, and the steps below it.
	/// </summary>
	/// <remarks>
	/// Items are kept as XML in the WORKFLOW column of a workflow or workflow definition (see
	/// <see cref="ChangeWorkflowHierarchy"/>). The scalar members are written as attributes, which
	/// the change workflow queries search by XPath (for example <c>//*[@ChangeId="42"]</c> and
	/// <c>//*[@Guid="..."]</c>), so their names are part of the stored format.
	/// </remarks>
	[Serializable]
	[XmlType("WorkflowItem")]
	public class WorkflowItem
	{
		private Guid guid = Guid.Empty;
		private string name = string.Empty;
		private int templateId;
		private int changeId;
		private bool itemCompleted;
		private Guid dependsUponWorkflowItemGuid = Guid.Empty;
		private List<WorkflowItem> childItems = new List<WorkflowItem>();

		/// <summary>
		/// Creates an item with an empty Guid, no template, no change and no children. A stub item
		/// is one whose <see cref="ChangeId"/> is still 0.
		/// </summary>
		public WorkflowItem()
		{
		}

		/// <summary>
		/// Gets or sets the item's identity within its hierarchy; <see cref="System.Guid.Empty"/>
		/// until the item is placed in a hierarchy.
		/// </summary>
		[XmlAttribute("Guid")]
		public Guid Guid
		{
			get { return guid; }
			set { guid = value; }
		}

		/// <summary>
		/// Gets or sets the step's display name. Null is stored as empty.
		/// </summary>
		[XmlAttribute("Name")]
		public string Name
		{
			get { return name; }
			set { name = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// Gets or sets the identifier of the change template the step's change is created from;
		/// 0 when the item has no template.
		/// </summary>
		[XmlAttribute("TemplateId")]
		public int TemplateId
		{
			get { return templateId; }
			set { templateId = value; }
		}

		/// <summary>
		/// Gets or sets the identifier of the change created for the step; 0 while no change
		/// exists.
		/// </summary>
		[XmlAttribute("ChangeId")]
		public int ChangeId
		{
			get { return changeId; }
			set { changeId = value; }
		}

		/// <summary>
		/// Gets or sets whether the step's change has been closed.
		/// </summary>
		[XmlAttribute("ItemCompleted")]
		public bool ItemCompleted
		{
			get { return itemCompleted; }
			set { itemCompleted = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Guid"/> of the item whose change must be completed before
		/// this step's change is created; <see cref="System.Guid.Empty"/> for no dependency.
		/// </summary>
		[XmlAttribute("DependsUponWorkflowItemGuid")]
		public Guid DependsUponWorkflowItemGuid
		{
			get { return dependsUponWorkflowItemGuid; }
			set { dependsUponWorkflowItemGuid = value; }
		}

		/// <summary>
		/// Gets the steps below this one, in order. The list is never null and is changed in
		/// place.
		/// </summary>
		[XmlArray("ChildItems")]
		[XmlArrayItem("WorkflowItem")]
		public List<WorkflowItem> ChildItems
		{
			get { return childItems; }
		}
	}
}
