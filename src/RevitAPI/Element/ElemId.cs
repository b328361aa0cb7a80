using Autodesk.Revit.DB;

namespace Welvidor.RevitAPI.Element
{
	/// <summary>
	/// Element id helpers.
	/// </summary>
	public static class ElemId
	{
		/// <summary>
		/// The built-in category that a category id stands for.
		/// </summary>
		public static BuiltInCategory GetCategoryValue(ElementId categoryId)
		{
			return (BuiltInCategory)categoryId.IntegerValue;
		}
	}
}
