// Stand-in for namespaces of ICSharpCode.TextEditor and ICSharpCode.SharpDevelop.Dom that the
// code only imports (using directives) without naming any of their types. A namespace exists
// for the compiler only when a type lives in it, so each holds one internal marker type.

namespace ICSharpCode.TextEditor.Actions
{
	internal static class NamespaceMarker
	{
	}
}

namespace ICSharpCode.TextEditor.Commands
{
	internal static class NamespaceMarker
	{
	}
}

namespace ICSharpCode.TextEditor.Gui.CompletionWindow
{
	internal static class NamespaceMarker
	{
	}
}

namespace ICSharpCode.SharpDevelop.Dom.CSharp
{
	internal static class NamespaceMarker
	{
	}
}
