// Stand-in for Revit's API, which runs only inside Revit on Windows: a family document kept in
// memory, with just the members that this project, its example and its tests call. A test bed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
	public enum BuiltInCategory { OST_GenericModel = -2000151, OST_DetailComponents = -2002000 }
	public enum BuiltInParameter { CURVE_VISIBILITY_PARAM }
	public enum GraphicsStyleType { Projection }
	public enum ElementTypeGroup { TextNoteType }
	public enum HorizontalAlign { Left }
	public enum TransactionStatus { Uninitialized, Started, Committed, RolledBack }

	public class ElementId
	{
		public ElementId(int id) { IntegerValue = id; }
		public int IntegerValue { get; }
	}
	public class XYZ
	{
		/// <summary>
		/// The coordinates are dropped here, unlike Revit's XYZ, which keeps them as X, Y and Z.
		/// </summary>
		public XYZ(double x, double y, double z) { }
		public static XYZ Zero { get; } = new XYZ(0, 0, 0);
		public static XYZ BasisZ { get; } = new XYZ(0, 0, 1);
	}
	public class Plane
	{
		public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin) => new Plane();
	}
	public class Curve { }
	public class Line : Curve
	{
		/// <summary>
		/// The endpoints are ignored here, whereas Revit keeps them and throws for points too close
		/// together.
		/// </summary>
		public static Line CreateBound(XYZ start, XYZ end) => new Line();
	}
	public class ApiArray<T> : IEnumerable<T>
	{
		List<T> m_items = new List<T>();
		public void Append(T item) { m_items.Add(item); }
		public int Size => m_items.Count;
		public bool IsEmpty => m_items.Count == 0;
		public IEnumerator<T> GetEnumerator() => m_items.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
	public class CurveArray : ApiArray<Curve> { }
	public class CurveArrArray : ApiArray<CurveArray> { }
	public class ModelCurveArray : ApiArray<ModelCurve> { }

	public class Element
	{
		static int s_lastId;
		public ElementId Id { get; internal set; } = new ElementId(++s_lastId);
		public string Name { get; set; }
	}
	public class Family : Element { public Category FamilyCategory { get; internal set; } }
	public class Material : Element { }
	public class View : Element { }
	public class ViewPlan : View { }
	public class ModelTextType : Element { }
	public class GraphicsStyle : Element { public Category GraphicsStyleCategory { get; internal set; } }
	public class SketchPlane : Element
	{
		public static SketchPlane Create(Document document, Plane plane) => document.add(new SketchPlane());
	}
	public class GenericForm : Element { public Category Subcategory { get; set; } }
	public class Extrusion : GenericForm { public double EndOffset { get; set; } }
	public class ModelText : GenericForm { public string Text { get; internal set; } }
	public class TextNote : Element
	{
		public string Text { get; private set; }
		public ElementId OwnerViewId { get; private set; }
		public static TextNote Create(Document document, ElementId viewId, XYZ position, string text, ElementId typeId)
		{
			if (text == null) throw new ArgumentNullException(nameof(text));
			return document.add(new TextNote { Text = text, OwnerViewId = viewId });
		}
	}
	public class Parameter
	{
		int m_value = 2;
		public bool IsReadOnly => false;
		public int AsInteger() => m_value;
		public bool Set(int value) { m_value = value; return true; }
	}
	public class ModelCurve : Element
	{
		Parameter m_visibility = new Parameter();
		public Element LineStyle { get; set; }
		public Parameter get_Parameter(BuiltInParameter parameter) => m_visibility;
	}

	public class Category : Element
	{
		GraphicsStyle m_style;
		public Material Material { get; set; }
		public CategoryNameMap SubCategories { get; } = new CategoryNameMap();
		public GraphicsStyle GetGraphicsStyle(GraphicsStyleType type) => m_style ??= new GraphicsStyle { Name = Name, GraphicsStyleCategory = this };
	}
	public class CategoryNameMap : Dictionary<string, Category>
	{
		public bool Contains(string name) => ContainsKey(name);
	}
	public class Categories
	{
		Dictionary<BuiltInCategory, Category> m_builtIn = new Dictionary<BuiltInCategory, Category>();
		public Category get_Item(BuiltInCategory category)
		{
			if (!m_builtIn.ContainsKey(category)) m_builtIn[category] = new Category { Id = new ElementId((int)category), Name = category.ToString() };
			return m_builtIn[category];
		}
		/// <summary>
		/// This needs no open transaction, and a rollback does not remove the subcategory; Revit
		/// requires a transaction for this change.
		/// </summary>
		public Category NewSubcategory(Category parent, string name) => parent.SubCategories[name] = new Category { Name = name };
	}
	public class Settings { public Categories Categories { get; } = new Categories(); }

	/// <summary>
	/// A new family made from a template: its family, a default text type and the "Ref. Level" plan.
	/// </summary>
	public class Document
	{
		internal List<Element> m_elements = new List<Element>();
		internal Transaction m_open;
		Element m_textType = new Element { Name = "Text" };
		/// <summary>
		/// Revit's Document has no public constructor; family documents come from the application.
		/// </summary>
		public Document(BuiltInCategory familyCategory)
		{
			OwnerFamily = new Family { Name = "Family1", FamilyCategory = Settings.Categories.get_Item(familyCategory) };
			FamilyCreate = new Autodesk.Revit.Creation.FamilyItemFactory(this);
			m_elements.AddRange(new Element[] { OwnerFamily, m_textType, new ViewPlan { Name = "Ref. Level" } });
		}
		public Family OwnerFamily { get; }
		public Settings Settings { get; } = new Settings();
		public Autodesk.Revit.Creation.FamilyItemFactory FamilyCreate { get; }
		public ElementId GetDefaultElementTypeId(ElementTypeGroup group) => m_textType.Id;
		internal T add<T>(T element) where T : Element
		{
			if (m_open == null) throw new InvalidOperationException("The document has no open transaction.");
			m_elements.Add(element);
			return element;
		}
	}
	public class FilteredElementCollector : IEnumerable<Element>
	{
		IEnumerable<Element> m_elements;
		/// <summary>
		/// Enumerating with no filter works here, but Revit throws unless a filter such as OfClass
		/// is applied first.
		/// </summary>
		public FilteredElementCollector(Document document) { m_elements = document.m_elements; }
		public FilteredElementCollector OfClass(Type type) { m_elements = m_elements.Where(type.IsInstanceOfType); return this; }
		public IEnumerator<Element> GetEnumerator() => m_elements.ToList().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
	public class Transaction : IDisposable
	{
		Document m_document;
		TransactionStatus m_status;
		int m_start;
		public Transaction(Document document, string name) { m_document = document; }
		public TransactionStatus Start()
		{
			m_start = m_document.m_elements.Count;
			m_document.m_open = this;
			return m_status = TransactionStatus.Started;
		}
		public TransactionStatus Commit()
		{
			m_document.m_open = null;
			return m_status = TransactionStatus.Committed;
		}
		public TransactionStatus RollBack()
		{
			// Only elements added since Start are removed, so renames and subcategories stay; a
			// Revit rollback undoes every change.
			m_document.m_elements.RemoveRange(m_start, m_document.m_elements.Count - m_start);
			m_document.m_open = null;
			return m_status = TransactionStatus.RolledBack;
		}
		public TransactionStatus GetStatus() => m_status;
		public void Dispose() { if (m_status == TransactionStatus.Started) RollBack(); }
	}
}

namespace Autodesk.Revit.Creation
{
	using Autodesk.Revit.DB;

	public class FamilyItemFactory
	{
		Document m_document;
		internal FamilyItemFactory(Document document) { m_document = document; }
		public ModelCurveArray NewModelCurveArray(CurveArray curves, SketchPlane sketchPlane)
		{
			ModelCurveArray modelCurves = new ModelCurveArray();
			// The sketch plane is ignored here; Revit throws when a curve does not lie in it.
			foreach (Curve curve in curves) modelCurves.Append(m_document.add(new ModelCurve()));
			return modelCurves;
		}
		public Extrusion NewExtrusion(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, double end)
		{
			// Only empty loops are refused here; Revit also rejects open or otherwise invalid
			// profiles.
			if (profile.Any(loop => loop.IsEmpty)) throw new ArgumentException("A loop of the profile has no curves.");
			return m_document.add(new Extrusion { EndOffset = end });
		}
		public ModelText NewModelText(string text, ModelTextType type, SketchPlane sketchPlane, XYZ position, HorizontalAlign align, double depth)
		{
			if (text == null) throw new ArgumentNullException(nameof(text));
			return m_document.add(new ModelText { Text = text });
		}
	}
}
