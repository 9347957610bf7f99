/*
 * Holds the values SaveDiagnosisReport sends as stored procedure parameters.
 */
using System;

namespace Fenvolia.cSupport.Data.Proxy
{
	public class DiagnosisReportsData
	{
		public DateTime DateCreated;
		public string Title;
		public int CreatedBy;
		public string Comments;
		public string DiagnosisTable;

		public DiagnosisReportsData() { }
	}
}
