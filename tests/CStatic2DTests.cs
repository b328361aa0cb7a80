/*
 * Runs each CStatic2D job on a Generic Model family and reads back the elements it leaves through
 * FilteredElementCollector. xUnit makes a new class instance for each test, so the m_doc field
 * gives every test its own document. The helpers build a closed unit square, one-loop shapes and
 * lookups of subcategories. The last test repeats every job on a Detail Components family and
 * expects each job to be refused.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Welvidor.SymbolUtils.Creation;
using Xunit;

namespace UtilsTests
{
	public class CStatic2DTests
	{
		Document m_doc = newFamily(BuiltInCategory.OST_GenericModel);

		static Document newFamily(BuiltInCategory category)
		{
			Document doc = new Document(category);
			// The material lets the shape test check that a new subcategory takes this very
			// object.
			doc.Settings.Categories.NewSubcategory(doc.OwnerFamily.FamilyCategory, "magi2D").Material = new Material();
			return doc;
		}

		static CurveArray square()
		{
			XYZ[] corners = { new XYZ(0, 0, 0), new XYZ(1, 0, 0), new XYZ(1, 1, 0), new XYZ(0, 1, 0) };
			CurveArray curves = new CurveArray();
			for (int i = 0; i < 4; i++)
			{
				// (i + 1) % 4 joins corner 3 back to corner 0, so the square closes with four
				// lines.
				curves.Append(Line.CreateBound(corners[i], corners[(i + 1) % 4]));
			}
			return curves;
		}

		static CurveArrArray shape(CurveArray loop)
		{
			CurveArrArray shape = new CurveArrArray();
			shape.Append(loop);
			return shape;
		}

		/// <summary>
		/// OfClass matches subclasses too, so all&lt;Element&gt; lists every element in the order
		/// it was added.
		/// </summary>
		static List<T> all<T>(Document doc)
		{
			return new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().ToList();
		}

		Category subCategory(string name)
		{
			return m_doc.OwnerFamily.FamilyCategory.SubCategories[name];
		}

		[Fact]
		public void modelCurvesTakeTheSubcategoryStyle()
		{
			CStatic2D static2D = new CStatic2D(m_doc);
			Assert.True(static2D.createModelCurves(square(), "Outline"));
			List<ModelCurve> curves = all<ModelCurve>(m_doc);
			Assert.Equal(4, curves.Count);
			Assert.All(curves, curve => Assert.Same(subCategory("Outline").GetGraphicsStyle(GraphicsStyleType.Projection), curve.LineStyle));
			// A new curve's visibility parameter reads 2, so reading 1 shows that the job set it.
			Assert.All(curves, curve => Assert.Equal(1, curve.get_Parameter(BuiltInParameter.CURVE_VISIBILITY_PARAM).AsInteger()));
			Assert.False(static2D.createModelCurves(new CurveArray(), "Outline"));
		}

		[Fact]
		public void shapesAre2mmThickUnderTheirSubcategory()
		{
			CStatic2D static2D = new CStatic2D(m_doc);
			Assert.True(static2D.create2DShapes(new List<CurveArrArray> { shape(square()), shape(square()) }, "Fill"));
			List<Extrusion> extrusions = all<Extrusion>(m_doc);
			Assert.Equal(2, extrusions.Count);
			// 2 / 304.8 feet is 2 mm, since a foot is 304.8 mm; the values are compared to 12
			// decimal places.
			Assert.All(extrusions, extrusion => Assert.Equal(2 / 304.8, extrusion.EndOffset, 12));
			Assert.All(extrusions, extrusion => Assert.Same(subCategory("Fill"), extrusion.Subcategory));
			Assert.Same(subCategory("magi2D").Material, subCategory("Fill").Material);
			// A blank name puts the third extrusion under magi2D itself.
			Assert.True(static2D.create2DShapes(new List<CurveArrArray> { shape(square()) }, " "));
			Assert.Same(subCategory("magi2D"), all<Extrusion>(m_doc)[2].Subcategory);
		}

		[Fact]
		public void shapesAreAllOrNone()
		{
			CStatic2D static2D = new CStatic2D(m_doc);
			// The empty loop makes NewExtrusion throw for the second shape. No extrusion remains,
			// so the first one was undone too, and the single error is counted and named.
			Assert.False(static2D.create2DShapes(new List<CurveArrArray> { shape(square()), shape(new CurveArray()) }, null));
			Assert.Empty(all<Extrusion>(m_doc));
			Assert.Equal(1, static2D.errCount);
			Assert.Contains("ArgumentException", static2D.errInfo);
			// A shape with no loops at all is also refused and leaves no extrusion.
			Assert.False(static2D.create2DShapes(new List<CurveArrArray> { shape(square()), new CurveArrArray() }, null));
			Assert.Empty(all<Extrusion>(m_doc));
		}

		[Fact]
		public void textNotesGoToTheRefLevelPlan()
		{
			CStatic2D static2D = new CStatic2D(m_doc);
			List<TextNoteCreationData> notes = new List<TextNoteCreationData> { new TextNoteCreationData { text = "A", position = XYZ.Zero }, new TextNoteCreationData { text = "B", position = XYZ.Zero } };
			Assert.True(static2D.createTextNotes(notes));
			View view = CStatic2D.getView(m_doc);
			Assert.Equal("Ref. Level", view.Name);
			Assert.Equal(new[] { "A", "B" }, all<TextNote>(m_doc).Select(note => note.Text));
			Assert.All(all<TextNote>(m_doc), note => Assert.Equal(view.Id.IntegerValue, note.OwnerViewId.IntegerValue));
			// The null text makes the second note throw. The count stays at the two notes from the
			// first call, so this call's first note was undone.
			notes[1].text = null;
			Assert.False(static2D.createTextNotes(notes));
			Assert.Equal(2, all<TextNote>(m_doc).Count);
		}

		[Fact]
		public void modelTextsTakeTheSubcategory()
		{
			CStatic2D static2D = new CStatic2D(m_doc);
			ModelTextCreationData text = new ModelTextCreationData { text = "A", position = XYZ.Zero, depth = 0.01 };
			Assert.True(static2D.createModelTexts(new List<ModelTextCreationData> { text, text }, "Caption"));
			List<ModelText> texts = all<ModelText>(m_doc);
			Assert.Equal(2, texts.Count);
			Assert.All(texts, modelText => Assert.Same(subCategory("Caption"), modelText.Subcategory));
			Assert.False(static2D.createModelTexts(new List<ModelTextCreationData>(), "Caption"));
		}

		[Fact]
		public void setSymbolNameRenamesTheFamily()
		{
			Assert.Same(m_doc, new CStatic2D(m_doc).setSymbolName("Symbol 1"));
			Assert.Equal("Symbol 1", m_doc.OwnerFamily.Name);
		}

		[Fact]
		public void everyJobRefusesAnotherCategory()
		{
			Document doc = newFamily(BuiltInCategory.OST_DetailComponents);
			// The before list is compared at the end: the same elements in the same order means
			// that no job added anything.
			List<Element> before = all<Element>(doc);
			CStatic2D static2D = new CStatic2D(doc);
			Assert.False(static2D.createModelCurves(square(), "Outline"));
			Assert.False(static2D.create2DShapes(new List<CurveArrArray> { shape(square()) }, "Fill"));
			Assert.False(static2D.createTextNotes(new List<TextNoteCreationData> { new TextNoteCreationData { text = "A", position = XYZ.Zero } }));
			Assert.False(static2D.createModelTexts(new List<ModelTextCreationData> { new ModelTextCreationData { text = "A", position = XYZ.Zero } }, "Caption"));
			Assert.Null(static2D.setSymbolName("Symbol 1"));
			// getView gives null here even though this family also has a "Ref. Level" plan.
			Assert.Null(CStatic2D.getView(doc));
			Assert.Equal(before, all<Element>(doc));
		}
	}
}
