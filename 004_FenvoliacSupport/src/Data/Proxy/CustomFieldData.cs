/*
 * Carries one custom field's settings as plain public fields with no logic of its own.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
  using System.Collections.Generic;

  public class CustomFieldData
  {
    public int ID;
    public int CollectionID;
    public CustomFieldType Type;
    public int Row;
    public string Label;
    public bool RequiredOnSave;
    public bool RequiredOnClose;
    public string Options;
    public string DefaultValue;
    public bool AvailableToCustomers;
    /// <summary>
    /// Starts as an empty list rather than null, while the other fields keep their type defaults.
    /// </summary>
    public List<int> EudsWithAccessIds = new List<int>();
  }
}
