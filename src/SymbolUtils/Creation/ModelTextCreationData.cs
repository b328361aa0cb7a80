using Autodesk.Revit.DB;

namespace Welvidor.SymbolUtils.Creation
{
	/// <summary>
	/// Data of a model text to create.
	/// </summary>
	public class ModelTextCreationData
	{
		/// <summary>
		/// Text.
		/// </summary>
		public string text { get; set; }
		/// <summary>
		/// Position.
		/// </summary>
		public XYZ position { get; set; }
		/// <summary>
		/// Depth in feet.
		/// </summary>
		public double depth { get; set; }
	}
}
