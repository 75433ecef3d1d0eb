// Stand-in for the ICSharpCode.SharpDevelop.Dom types the editor names: the expression finder
// contract used by the tooltips (IExpressionFinder, ExpressionResult, DomRegion), the parser
// state fields (ParseInformation, DefaultProjectContent), and the resolve/entity/ambience types
// that only the tooltip provider's unused GetText/GetMemberText methods compile against.
using System;

namespace ICSharpCode.SharpDevelop.Dom
{
	/// <summary>A start position (line, column) in a text; Empty when both are 0 or less.</summary>
	public struct DomRegion
	{
		public static readonly DomRegion Empty = new DomRegion(-1, -1);

		public DomRegion(int beginLine, int beginColumn)
		{
			BeginLine = beginLine;
		}

		public int BeginLine { get; private set; }

		public bool IsEmpty
		{
			get { return BeginLine <= 0; }
		}
	}

	/// <summary>The expression found at an offset (null when there is none) and where it starts.</summary>
	public struct ExpressionResult
	{
		public string Expression;

		public ExpressionResult(string expression) : this(expression, DomRegion.Empty)
		{
		}

		public ExpressionResult(string expression, DomRegion region)
		{
			Expression = expression;
			Region = region;
		}

		public DomRegion Region { get; set; }
	}

	/// <summary>Finds the expression around an offset of a text.</summary>
	public interface IExpressionFinder
	{
		ExpressionResult FindFullExpression(string text, int offset);
	}

	public class ParseInformation
	{
	}

	public class DefaultProjectContent
	{
	}

	[Flags]
	public enum ConversionFlags
	{
		None = 0,
		ShowReturnType = 1,
		UseFullyQualifiedTypeNames = 2,
		StandardConversionFlags = ShowReturnType
	}

	public interface IEntity
	{
		string Documentation { get; }
	}

	public interface IMember : IEntity
	{
	}

	public interface IField : IMember
	{
	}

	public interface IProperty : IMember
	{
	}

	public interface IEvent : IMember
	{
	}

	public interface IMethod : IMember
	{
	}

	public interface IClass : IEntity
	{
	}

	public interface IReturnType
	{
	}

	/// <summary>Turns entities into display text.</summary>
	public interface IAmbience
	{
		ConversionFlags ConversionFlags { get; set; }

		string Convert(IField field);

		string Convert(IProperty property);

		string Convert(IEvent e);

		string Convert(IMethod method);

		string Convert(IClass c);

		string Convert(IReturnType returnType);
	}

	public class ResolveResult
	{
		public IReturnType ResolvedType { get; set; }
	}

	public class MixedResolveResult : ResolveResult
	{
		public ResolveResult PrimaryResult { get; set; }
	}

	public class MemberResolveResult : ResolveResult
	{
		public IMember ResolvedMember { get; set; }
	}

	public class LocalResolveResult : ResolveResult
	{
		public bool IsParameter { get; set; }

		public IField Field { get; set; }
	}

	public class NamespaceResolveResult : ResolveResult
	{
		public string Name { get; set; }
	}

	public class TypeResolveResult : ResolveResult
	{
		public IClass ResolvedClass { get; set; }
	}

	public class MethodGroupResolveResult : ResolveResult
	{
		public IReturnType ContainingType { get; set; }

		public string Name { get; set; }

		public IMethod Method { get; set; }

		/// <summary>The method when the group has exactly one overload, else null.</summary>
		public IMethod GetMethodIfSingleOverload()
		{
			return Method;
		}
	}
}
