/*
 * Builds a Generic Model family with a "magi2D" subcategory, runs each CStatic2D job once on a
 * closed triangle or simple data, and prints each result. It then prints a product key id and how
 * many elements of each type the document holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Welvidor.RevitCommonUtils;
using Welvidor.SymbolUtils.Creation;

// Plays the caller: a new Generic Model family of the Revit stand-in, then each job once.
Document doc = new Document(BuiltInCategory.OST_GenericModel);
// This is made before any job. The tests give their families the same subcategory, and a shape
// with a blank subcategory name is put under it.
doc.Settings.Categories.NewSubcategory(doc.OwnerFamily.FamilyCategory, "magi2D");
CStatic2D static2D = new CStatic2D(doc);

XYZ[] corners = { new XYZ(0, 0, 0), new XYZ(1, 0, 0), new XYZ(1, 1, 0) };
CurveArray outline = new CurveArray();
for (int i = 0; i < corners.Length; i++)
{
	// (i + 1) % 3 wraps the last corner back to the first, so i = 2 draws the closing side.
	outline.Append(Line.CreateBound(corners[i], corners[(i + 1) % corners.Length]));
}
CurveArrArray shape = new CurveArrArray();
shape.Append(outline);

Console.WriteLine("1 model curves: " + static2D.createModelCurves(outline, "Outline"));
Console.WriteLine("2 2D shapes: " + static2D.create2DShapes(new List<CurveArrArray> { shape }, null));
Console.WriteLine("3 text notes: " + static2D.createTextNotes(new List<TextNoteCreationData> { new TextNoteCreationData { text = "Note", position = XYZ.Zero } }));
Console.WriteLine("4 model texts: " + static2D.createModelTexts(new List<ModelTextCreationData> { new ModelTextCreationData { text = "Caption", position = XYZ.Zero, depth = 0.01 } }, "Caption"));
Console.WriteLine("5 symbol name: " + static2D.setSymbolName("Static 2D Symbol").OwnerFamily.Name);
Console.WriteLine("6 product key: " + new CQbProductKey("PK-1001", 1).id);
Console.WriteLine("document holds: " + string.Join(", ", new FilteredElementCollector(doc).GroupBy(element => element.GetType().Name).Select(group => group.Count() + " " + group.Key)));
