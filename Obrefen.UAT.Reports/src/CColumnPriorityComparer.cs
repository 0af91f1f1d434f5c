using System.Collections;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// Orders template columns by their sort priority (1 first).
	/// </summary>
	public class CColumnPriorityComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return ((CColumn)x).m_sortPriority.CompareTo(((CColumn)y).m_sortPriority);
		}
	}
}
