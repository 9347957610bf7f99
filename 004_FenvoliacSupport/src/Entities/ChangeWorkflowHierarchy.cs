using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// The tree of workflow items of a change workflow or workflow definition, and its XML form.
	/// </summary>
	/// <remarks>
	/// The XML is the value of the WORKFLOW column:
	/// <code>
	/// &lt;ChangeWorkflowHierarchy&gt;
	///   &lt;WorkflowItems&gt;
	///     &lt;WorkflowItem Guid="..." Name="..." TemplateId="3" ChangeId="42" ItemCompleted="false" DependsUponWorkflowItemGuid="..."&gt;
	///       &lt;ChildItems&gt;&lt;WorkflowItem ... /&gt;&lt;/ChildItems&gt;
	///     &lt;/WorkflowItem&gt;
	///   &lt;/WorkflowItems&gt;
	/// &lt;/ChangeWorkflowHierarchy&gt;
	/// </code>
	/// The change queries read <c>(//WorkflowItems/WorkflowItem/@ChangeId)[1]</c> as the change of
	/// the top item, so the top-level list is written first and under that name.
	/// </remarks>
	[Serializable]
	[XmlRoot("ChangeWorkflowHierarchy")]
	public class ChangeWorkflowHierarchy
	{
		/// <summary>
		/// One serializer serves every call; XmlSerializer is thread safe for Serialize and
		/// Deserialize.
		/// </summary>
		private static readonly XmlSerializer serializer = new XmlSerializer(typeof(ChangeWorkflowHierarchy));

		private List<WorkflowItem> items = new List<WorkflowItem>();

		/// <summary>
		/// Creates an empty hierarchy.
		/// </summary>
		public ChangeWorkflowHierarchy()
		{
		}

		/// <summary>
		/// Gets the top-level items, in order. The list is never null and is changed in place.
		/// </summary>
		[XmlArray("WorkflowItems")]
		[XmlArrayItem("WorkflowItem")]
		public List<WorkflowItem> Items
		{
			get { return items; }
		}

		/// <summary>
		/// Finds the item with the given Guid anywhere in the tree, visiting a node before its
		/// children.
		/// </summary>
		/// <param name="guid">The item's <see cref="WorkflowItem.Guid"/>.</param>
		/// <returns>The item, or null when no item has that Guid or the Guid is empty.</returns>
		public WorkflowItem FindItem(Guid guid)
		{
			if (guid == Guid.Empty)
			{
				return null;
			}
			return FindItem(guid, items);
		}

		private static WorkflowItem FindItem(Guid guid, List<WorkflowItem> list)
		{
			foreach (WorkflowItem item in list)
			{
				if (item.Guid == guid)
				{
					return item;
				}
				WorkflowItem found = FindItem(guid, item.ChildItems);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Writes the hierarchy as the XML stored in the WORKFLOW column, without an XML
		/// declaration or namespace declarations.
		/// </summary>
		/// <returns>The XML text.</returns>
		public string Serialize()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			settings.Indent = false;

			XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
			namespaces.Add(string.Empty, string.Empty);

			StringBuilder xml = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(xml, settings))
			{
				serializer.Serialize(writer, this, namespaces);
			}
			return xml.ToString();
		}

		/// <summary>
		/// Reads a hierarchy from the XML stored in the WORKFLOW column.
		/// </summary>
		/// <param name="xml">The XML text; null, empty or blank gives an empty hierarchy.</param>
		/// <returns>A new hierarchy.</returns>
		/// <exception cref="InvalidOperationException">The text is not a serialized hierarchy.</exception>
		public static ChangeWorkflowHierarchy Deserialize(string xml)
		{
			if (string.IsNullOrEmpty(xml) || xml.Trim().Length == 0)
			{
				return new ChangeWorkflowHierarchy();
			}

			using (StringReader reader = new StringReader(xml))
			{
				return (ChangeWorkflowHierarchy)serializer.Deserialize(reader);
			}
		}
	}
}
