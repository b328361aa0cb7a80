using Autodesk.Revit.DB;

namespace Welvidor.RevitAPI.Geometry
{
	/// <summary>
	/// Line style helpers.
	/// </summary>
	public static class LineStyleUtils
	{
		/// <summary>
		/// The subcategory of that name under the parent category, made when it is missing.
		/// </summary>
		public static Category CreateSubCategory(Document document, BuiltInCategory parent, string name)
		{
			Category parentCategory = document.Settings.Categories.get_Item(parent);
			if (parentCategory.SubCategories.Contains(name))
			{
				return parentCategory.SubCategories[name];
			}
			return document.Settings.Categories.NewSubcategory(parentCategory, name);
		}
	}
}
