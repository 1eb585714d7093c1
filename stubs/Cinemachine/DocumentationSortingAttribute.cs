// Stand-in for the Cinemachine package's documentation attribute (the package is not available here):
// it only tags the copied Cinemachine utility classes and has no effect.
using System;

namespace Cinemachine
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class DocumentationSortingAttribute : Attribute
	{
		public enum Level { Undoc, API, UserRef }

		public float SortOrder { get; private set; }
		public Level Category { get; private set; }

		public DocumentationSortingAttribute(float sortOrder, Level category)
		{
			SortOrder = sortOrder;
			Category = category;
		}
	}
}
