using Autodesk.Revit.DB;

namespace Welvidor.SymbolUtils.Utility
{
	/// <summary>
	/// Support for the creation steps.
	/// </summary>
	internal class CSupport
	{
		/// <summary>
		/// A new sketch plane on the XY plane of the reference level.
		/// </summary>
		public SketchPlane createSketchPlane(Document document)
		{
			return SketchPlane.Create(document, Plane.CreateByNormalAndOrigin(XYZ.BasisZ, XYZ.Zero));
		}
	}
}
