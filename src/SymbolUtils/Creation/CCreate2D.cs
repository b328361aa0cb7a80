using Autodesk.Revit.DB;

using MagiRevitGeo = Welvidor.RevitAPI.Geometry;

namespace Welvidor.SymbolUtils.Creation
{
	/// <summary>
	/// Creates 2D styles.
	/// </summary>
	internal class CCreate2D
	{
		/// <summary>
		/// The projection style of the named subcategory; null for a blank name.
		/// </summary>
		public static GraphicsStyle createGraphicsStyle(Document document, BuiltInCategory category, string subCategoryName)
		{
			if (string.IsNullOrWhiteSpace(subCategoryName))
			{
				return null;
			}
			return MagiRevitGeo.LineStyleUtils.CreateSubCategory(document, category, subCategoryName).GetGraphicsStyle(GraphicsStyleType.Projection);
		}
	}
}
