/*
 * Checks that GcPagination rounds its page count up and that a postback argument reaches
 * PageChanged as the new page index.
 */
using NormeZa.Web.Pagination;
using Xunit;

namespace FileManage.Tests
{
	public class PaginationTests
	{
		[Fact]
		public void PageCountRoundsUpAndAPostBackRaisesPageChanged()
		{
			GcPagination pager = new GcPagination { PageSize = 10, RecordCount = 21 };
			Assert.Equal(3, pager.PageCount);
			// With no records there is still one page, not zero.
			pager.RecordCount = 0;
			Assert.Equal(1, pager.PageCount);

			int newPage = 0;
			// The handler keeps the index so the test can check the value the postback argument
			// "3" produced.
			pager.PageChanged += delegate(object src, PageChangedEventArgs e) { newPage = e.NewPageIndex; };
			((System.Web.UI.IPostBackEventHandler)pager).RaisePostBackEvent("3");
			Assert.Equal(3, newPage);
		}
	}
}
