using System.Collections.Generic;
using Autodesk.Revit.DB;
using Welvidor.SymbolUtils.Creation;

using MagiRevitGeo = Welvidor.RevitAPI.Geometry;

namespace Welvidor.SymbolUtils.Geometry
{
	/// <summary>
	/// Creates model texts.
	/// </summary>
	internal class CModelText2D
	{
		/// <summary>
		/// Creates a model text on the sketch plane for each data, under the named subcategory;
		/// false if any creation fails.
		/// </summary>
		public static bool createModelTexts(Document document, List<ModelTextCreationData> modelTextDataList, SketchPlane sketchPlane, string subCategoryName)
		{
			try
			{
				Category subCategory = string.IsNullOrWhiteSpace(subCategoryName) ? null : MagiRevitGeo.LineStyleUtils.CreateSubCategory(document, BuiltInCategory.OST_GenericModel, subCategoryName);
				foreach (ModelTextCreationData data in modelTextDataList)
				{
					ModelText modelText = document.FamilyCreate.NewModelText(data.text, null, sketchPlane, data.position, HorizontalAlign.Left, data.depth);
					if (subCategory != null)
					{
						modelText.Subcategory = subCategory;
					}
				}
			}
			catch (System.Exception)
			{
				return false;
			}
			return true;
		}
	}
}
