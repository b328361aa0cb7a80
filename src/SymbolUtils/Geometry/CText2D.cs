using System.Collections.Generic;
using Autodesk.Revit.DB;
using Welvidor.SymbolUtils.Creation;

namespace Welvidor.SymbolUtils.Geometry
{
	/// <summary>
	/// Creates text notes.
	/// </summary>
	internal class CText2D
	{
		/// <summary>
		/// Creates a text note in the view for each data; false if any creation fails.
		/// </summary>
		public static bool createTextNotes(Document document, List<TextNoteCreationData> textNoteDataList, View view)
		{
			try
			{
				foreach (TextNoteCreationData data in textNoteDataList)
				{
					TextNote.Create(document, view.Id, data.position, data.text, document.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType));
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
