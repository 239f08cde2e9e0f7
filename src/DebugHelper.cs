/*
 * Walks a FlowDocument's content from start to end with a TextPointer and builds an indented-free,
 * XML-like outline of element type names and text runs in a StringBuilder.
 */
using System;
using System.Text;
using System.Windows.Documents;

namespace Viewer
{
	class DebugHelper
	{
		internal static void TraceDocumentStructure(FlowDocument document) {
			StringBuilder xamlBuilder = new StringBuilder();
			TextPointer position = document.ContentStart;
			// The type name of the element holding ContentStart opens and closes the outline.
			string rootElementName = position.Parent.GetType().Name;
			xamlBuilder.AppendFormat("<{0}>\n", rootElementName);
			while(position != null && position.CompareTo(document.ContentEnd) < 0) {
				// Only what lies just ahead of the pointer decides which tag or text line is
				// appended.
				switch(position.GetPointerContext(LogicalDirection.Forward)) {
					case TextPointerContext.ElementStart:
						xamlBuilder.AppendFormat("<{0}>\n", position.GetAdjacentElement(LogicalDirection.Forward).GetType().Name);
						break;
					case TextPointerContext.ElementEnd:
						xamlBuilder.AppendFormat("</{0}>\n", position.GetAdjacentElement(LogicalDirection.Forward).GetType().Name);
						break;
					case TextPointerContext.EmbeddedElement:
						xamlBuilder.AppendFormat("<{0}/>\n", position.GetAdjacentElement(LogicalDirection.Forward).GetType().Name);
						break;
					case TextPointerContext.Text:
						xamlBuilder.AppendFormat("{0}\n", position.GetTextInRun(LogicalDirection.Forward));
						break;
				}
				// Stepping by context position skips past a whole tag, embedded element or text
				// run, so each is written once; a null result ends the loop.
				position = position.GetNextContextPosition(LogicalDirection.Forward);
			}
			xamlBuilder.AppendFormat("</{0}>\n", rootElementName);
		}
	}
}
