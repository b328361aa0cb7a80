using System.Linq;
using Autodesk.Revit.DB;

namespace Welvidor.RevitAPI.FamilyDocument
{
	/// <summary>
	/// Data of a family document.
	/// </summary>
	public static class FamilyDocumentData
	{
		/// <summary>
		/// Finds the family's floor plan named "Ref. Level"; false when there is none.
		/// </summary>
		public static bool getViewForRefLevel(Document document, out View view)
		{
			view = new FilteredElementCollector(document).OfClass(typeof(ViewPlan)).Cast<View>().FirstOrDefault(plan => plan.Name == "Ref. Level");
			return view != null;
		}
	}
}
