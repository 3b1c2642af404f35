/*
 * Renders a pager of first, previous, next and last links that post back to the control and raise
 * PageChanged with the chosen 1-based page number. Every setting is kept in ViewState, so it
 * survives postbacks. The control never changes CurrentPageIndex itself, so a PageChanged handler
 * must set it and rebind the data.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace NormeZa.Web.Pagination
{
	/// <summary>
	/// 翻页事件的参数
	/// </summary>
	public class PageChangedEventArgs : EventArgs
	{
		private int newPageIndex;
		public PageChangedEventArgs(int pNewPageIndex)
		{
			newPageIndex = pNewPageIndex;
		}
		/// <summary>
		/// 要转到的页号(从1开始)
		/// </summary>
		public int NewPageIndex
		{
			get { return newPageIndex; }
		}
	}

	public delegate void PageChangedEventHandler(object src, PageChangedEventArgs e);

	/// <summary>
	/// 分页控件: 显示记录信息和首页、上一页、下一页、尾页链接, 点击时回发并引发 PageChanged
	/// </summary>
	[DefaultEvent("PageChanged"), ToolboxData("<{0}:GcPagination runat=server></{0}:GcPagination>")]
	public class GcPagination : WebControl, IPostBackEventHandler
	{
		public event PageChangedEventHandler PageChanged;

		/// <summary>
		/// 记录总数
		/// </summary>
		public int RecordCount
		{
			get { return ViewState["RecordCount"] == null ? 0 : (int)ViewState["RecordCount"]; }
			set { ViewState["RecordCount"] = value; }
		}

		/// <summary>
		/// 每页记录数
		/// </summary>
		public int PageSize
		{
			get { return ViewState["PageSize"] == null ? 10 : (int)ViewState["PageSize"]; }
			set { ViewState["PageSize"] = value; }
		}

		/// <summary>
		/// 当前页号(从1开始)
		/// </summary>
		public int CurrentPageIndex
		{
			get { return ViewState["CurrentPageIndex"] == null ? 1 : (int)ViewState["CurrentPageIndex"]; }
			set { ViewState["CurrentPageIndex"] = value; }
		}

		/// <summary>
		/// 总页数
		/// </summary>
		public int PageCount
		{
			// Ceiling division: 25 records at 10 per page give (25 + 9) / 10 = 3 pages; with 0
			// records the quotient is 0 and Math.Max raises it to 1, so the last-page label is
			// plain text.
			get { return Math.Max(1, (RecordCount + PageSize - 1) / PageSize); }
		}

		/// <summary>
		/// 自定义信息(HTML)
		/// </summary>
		public string CustomInfoText
		{
			get { return ViewState["CustomInfoText"] == null ? "" : (string)ViewState["CustomInfoText"]; }
			set { ViewState["CustomInfoText"] = value; }
		}

		protected virtual void OnPageChanged(PageChangedEventArgs e)
		{
			if (PageChanged != null)
				PageChanged(this, e);
		}

		/// <summary>
		/// The argument is the page number that RenderLink put into the postback hyperlink; it is
		/// passed on unchanged, so CurrentPageIndex still holds the old page while handlers run.
		/// </summary>
		public void RaisePostBackEvent(string eventArgument)
		{
			OnPageChanged(new PageChangedEventArgs(Convert.ToInt32(eventArgument)));
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.Write(CustomInfoText + "&nbsp;&nbsp;");
			RenderLink(writer, "首页", 1);
			RenderLink(writer, "上一页", CurrentPageIndex - 1);
			RenderLink(writer, "下一页", CurrentPageIndex + 1);
			RenderLink(writer, "尾页", PageCount);
		}

		private void RenderLink(HtmlTextWriter writer, string pText, int pPageIndex)
		{
			// A target outside 1..PageCount or equal to the current page is written as plain text.
			// On page 1 of 3, the first and previous labels are text, and next links to page 2.
			if (pPageIndex < 1 || pPageIndex > PageCount || pPageIndex == CurrentPageIndex)
				writer.Write(pText);
			else
				writer.Write("<a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, pPageIndex.ToString()) + "\">" + pText + "</a>");
			writer.Write("&nbsp;");
		}
	}
}
