using Autodesk.Revit.DB;

namespace Welvidor.SymbolUtils.Creation
{
	/// <summary>
	/// Data of a text note to create.
	/// </summary>
	public class TextNoteCreationData
	{
		/// <summary>
		/// Text.
		/// </summary>
		public string text { get; set; }
		/// <summary>
		/// Position.
		/// </summary>
		public XYZ position { get; set; }
	}
}
