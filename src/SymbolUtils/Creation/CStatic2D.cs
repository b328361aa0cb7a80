using System;
using System.Collections.Generic;
using System.Linq;


using Autodesk.Revit.DB;

using MagiSymbUtil = Welvidor.SymbolUtils;
using MagiRevitElem = Welvidor.RevitAPI.Element;
using MagiFamilyDoc = Welvidor.RevitAPI.FamilyDocument;
using MagiRevitGeo = Welvidor.RevitAPI.Geometry;
using MagiSymbGeo = Welvidor.SymbolUtils.Geometry;


namespace Welvidor.SymbolUtils.Creation
{
	/// <summary>
	/// Creates static 2D elements.
	/// </summary>
	internal class CStatic2D
	{
		Autodesk.Revit.Creation.FamilyItemFactory creationFamily;
		Utility.CSupport m_util;
		Autodesk.Revit.DB.Document m_familyDocument;
		int m_errCount;
		string m_errorInfo;
		/// <summary>
		/// familyDocument.
		/// </summary>
		public Autodesk.Revit.DB.Document familyDocument
		{
			set { m_familyDocument = value; }
		}

		/// <summary>
		/// Error Count.
		/// </summary>
		public int errCount
		{
			get
			{
				return m_errCount;
			}
		}
		/// <summary>
		/// Error Info.
		/// </summary>
		public string errInfo
		{
			get
			{
				return m_errorInfo;
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="familyDocument">Revit Document.</param>
		public CStatic2D(Autodesk.Revit.DB.Document familyDocument)
		{
			this.m_familyDocument = familyDocument;
			m_util = new Utility.CSupport();
		}

		/// <summary>
		/// Create a list of static 2D curve.
		/// It is list of CurveArray.
		/// </summary>
		/// <param name="curveArr"></param>
		/// <param name="subCategoryName"></param>
		/// <returns></returns>
		public bool createModelCurves(CurveArray curveArr, string subCategoryName)
		{
			// Each public step runs in its own transaction, so a failure rolls back only that step
			// and keeps what earlier steps created.
			using (MagiSymbUtil.Utility.CTransaction trans = new MagiSymbUtil.Utility.CTransaction(this.m_familyDocument, "Family Document 01"))
			{
				creationFamily = this.m_familyDocument.FamilyCreate;
				//Check the category of the family
				if(MagiRevitElem.ElemId.GetCategoryValue(this.m_familyDocument.OwnerFamily.FamilyCategory.Id) != BuiltInCategory.OST_GenericModel)
				{
					return trans.rollBack();
				}
				if (curveArr.IsEmpty)
				{
					return trans.rollBack();
				}
				trans.start();
				// Create new SketchPlane for the static 2d
				SketchPlane sketchPlane = this.m_util.createSketchPlane(this.m_familyDocument);

				// All curves share one new sketch plane, so they must lie in the plane
				// createSketchPlane returns.
				ModelCurveArray modelCureArr = this.creationFamily.NewModelCurveArray(curveArr, sketchPlane);
				if (modelCureArr == null || modelCureArr.IsEmpty)
				{
					return trans.rollBack();
				}
				else
				{
					// A null style leaves each curve with its default line style instead of
					// failing the step.
					GraphicsStyle gs = CCreate2D.createGraphicsStyle(this.m_familyDocument, BuiltInCategory.OST_GenericModel, subCategoryName);
					foreach (ModelCurve modelCurve in modelCureArr)
					{
						if (gs != null)
						{
							modelCurve.LineStyle = gs;
						}
						Parameter curveVisibility = modelCurve.get_Parameter(BuiltInParameter.CURVE_VISIBILITY_PARAM);
						// The visibility value is written only when it is already non-zero and
						// writable, so curves set to 0 stay as they are.
						if (curveVisibility != null && (!curveVisibility.IsReadOnly) && curveVisibility.AsInteger() != 0) curveVisibility.Set(1);
					}
					// modelCureArr was already checked as non-empty above, so in practice this
					// branch always commits.
					if (modelCureArr != null && modelCureArr.Size > 0)
						return trans.commit();
					else
						return trans.rollBack();
				}
			}
		}

		/// <summary>
		/// Create new family instance using shape list based on Extrusion.
		/// </summary>
		/// <param name="shapes">shape list.</param>
		/// <returns>status. true : success, false : failure</returns>
		public bool create2DShapes(List<CurveArrArray> shapes, string subCategoryName)
		{
			bool ret = true;
			Extrusion extr;
			using (MagiSymbUtil.Utility.CTransaction trans = new MagiSymbUtil.Utility.CTransaction(this.m_familyDocument, "Family Document 02"))
			{
				creationFamily = this.m_familyDocument.FamilyCreate;
				// check whether new family is generic model
				if (MagiRevitElem.ElemId.GetCategoryValue(this.m_familyDocument.OwnerFamily.FamilyCategory.Id) != BuiltInCategory.OST_GenericModel)
				{
					return trans.rollBack();
				}
				if (shapes.Count <= 0)
				{
					return trans.rollBack();
				}
				ret = true;

				// start transaction
				trans.start();

				// get Subcategory for 2d shape for roomtag
				Autodesk.Revit.DB.Category baseCate = m_familyDocument.OwnerFamily.FamilyCategory;
				Autodesk.Revit.DB.CategoryNameMap baseSubCategory = baseCate.SubCategories;
				// The indexer throws if the family category has no "magi2D" subcategory, so the
				// template must define it before this method is called.
				Autodesk.Revit.DB.Category magi2DCate = baseSubCategory["magi2D"];
				// A named subcategory replaces "magi2D" but keeps its material, so the 2D shapes
				// look the same whichever subcategory holds them.
				if (!string.IsNullOrWhiteSpace(subCategoryName))
				{
					Autodesk.Revit.DB.Material mat2d = magi2DCate.Material;
					magi2DCate = MagiRevitGeo.LineStyleUtils.CreateSubCategory(m_familyDocument, BuiltInCategory.OST_GenericModel, subCategoryName);
					if (mat2d != null)
					{
						magi2DCate.Material = mat2d;
					}
				}
				// One empty or failed shape sets ret to false and rolls back the whole list, so
				// either all shapes are created or none are.
				foreach (CurveArrArray shapeCArr in shapes)
				{
					if (shapeCArr.Size > 0)
					{
						// Create new SketchPlane for the static 2d
						SketchPlane sketchPlane = this.m_util.createSketchPlane(this.m_familyDocument);
						extr = null;
						string excp = null;
						// A failed extrusion is caught and recorded as a null result instead of
						// ending the loop, so every shape is still tried before the single commit
						// or rollback.
						try
						{
							extr = creationFamily.NewExtrusion(true, shapeCArr, sketchPlane, 2.0);
							// The end offset is 0.006561679790026247 feet, which is 2 mm (2 /
							// 304.8), so each shape is a 2 mm thick solid extrusion; the 2.0 start
							// value passed to NewExtrusion is overwritten here.
							extr.EndOffset = 0.006561679790026247;

							extr.Subcategory = magi2DCate;
						}
						catch (System.Exception except)
						{
							excp = except.ToString();
							extr = null;
						}

						if (extr != null)
						{
							ret &= ret;
						}
						else
						{
							ret = false;
							m_errCount++;
							m_errorInfo = excp;
						}
					}
					else
					{
						ret = false;
					}
				}

				// finish transaction
				if (ret)
				{
					return trans.commit();
				}
				else
				{
					return trans.rollBack();
				}
			}
		}

		/// <summary>
		/// Create new TextNote in family using those information about IDM.
		/// </summary>
		/// <param name="textNoteDataList">TextNote information.</param>
		/// <returns>status. true : success, false : failure</returns>
		public bool createTextNotes(List<TextNoteCreationData> textNoteDataList)
		{
			// The category, list and view checks run before any transaction opens, so these early
			// returns leave the document unchanged.
			if (MagiRevitElem.ElemId.GetCategoryValue(this.m_familyDocument.OwnerFamily.FamilyCategory.Id) != BuiltInCategory.OST_GenericModel)
			{
				// Check Category.
				return false;
			}
			if (textNoteDataList.Count <= 0)
			{
				// Check TextNotes.
				return false;
			}

			// get View
			View view = getView(this.m_familyDocument);
			if (view == null)
			{
				return false;
			}

			// This uses the same transaction name as createModelTexts.
			using (MagiSymbUtil.Utility.CTransaction trans = new MagiSymbUtil.Utility.CTransaction(this.m_familyDocument, "Family Document 03"))
			{
				creationFamily = this.m_familyDocument.FamilyCreate;
				// start new TransactionGroup about creating TextNotes in family.
				trans.start();

				// Create TextNote
				if (!MagiSymbGeo.CText2D.createTextNotes(this.m_familyDocument, textNoteDataList, view))
				{
					// rollback
					trans.rollBack();
					return false;
				}

				// commit

				return trans.commit();
			}
		}

		/// <summary>
		/// Create new ModelText in family using those information about caption.
		/// </summary>
		/// <param name="staticTexList">list of static text</param>
		/// <param name="subCategoryName">Sub category name</param>
		/// <returns></returns>
		public bool createModelTexts(List<ModelTextCreationData> staticTexList, string subCategoryName)
		{
			if (MagiRevitElem.ElemId.GetCategoryValue(this.m_familyDocument.OwnerFamily.FamilyCategory.Id) != BuiltInCategory.OST_GenericModel)
			{
				// Check Category.
				return false;
			}
			if (staticTexList.Count <= 0)
			{
				// Check TextNotes.
				return false;
			}

			// get View
			View view = getView(this.m_familyDocument);
			if (view == null)
			{
				return false;
			}

			using (MagiSymbUtil.Utility.CTransaction trans = new MagiSymbUtil.Utility.CTransaction(this.m_familyDocument, "Family Document 03"))
			{
				creationFamily = this.m_familyDocument.FamilyCreate;
				// start new TransactionGroup about creating TextNotes in family.
				trans.start();

				// Model texts are model elements placed on a sketch plane, so they take the plane
				// instead of the view; the view is only required to exist.
				SketchPlane sketchPlane = this.m_util.createSketchPlane(this.m_familyDocument);

				// Create ModelText
				if (!MagiSymbGeo.CModelText2D.createModelTexts(this.m_familyDocument, staticTexList, sketchPlane, subCategoryName))
				{
					// rollback
					trans.rollBack();
					return false;
				}

				// commit
				return trans.commit();
			}
		}


		/// <summary>
		/// Set Family Symbol Name.
		/// </summary>
		/// <param name="syName"></param>
		/// <returns></returns>
		public Document setSymbolName(string syName)
		{
			using (MagiSymbUtil.Utility.CTransaction trans = new MagiSymbUtil.Utility.CTransaction(this.m_familyDocument, "Family Document 04"))
			{
				if (MagiRevitElem.ElemId.GetCategoryValue(this.m_familyDocument.OwnerFamily.FamilyCategory.Id) != BuiltInCategory.OST_GenericModel)
				{
					// Check Category.
					return null;
				}

				trans.start();

				// Renaming the owner family changes the family name used when the family is loaded
				// into a project.
				this.m_familyDocument.OwnerFamily.Name = syName;

				// commit
				trans.commit();

				return this.m_familyDocument;
			}
		}


		/// <summary>
		/// Get the View from family document.
		/// </summary>
		/// <param name="document"></param>
		/// <returns></returns>
		public static View getView(Document document)
		{
			// Non-generic families return null, which every caller treats as a failure.
			if (MagiRevitElem.ElemId.GetCategoryValue(document.OwnerFamily.FamilyCategory.Id) == BuiltInCategory.OST_GenericModel)
			{
				View view = null;

				MagiFamilyDoc.FamilyDocumentData.getViewForRefLevel(document, out view);
				return view;
			}
			else
			{
				return null;
			}
		}

	}
}
