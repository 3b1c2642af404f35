using System.Linq;
using System.Web.UI.WebControls;
using GcPopedom.PopedomClass;
using NormeZa.Web.ChooseDbGrid;
using Xunit;

namespace FileManage.Tests
{
	/// <summary>
	/// The paging and ID procedures as the pages call them through PopedomService. The grids
	/// don't highlight rows: outside a page, the ClientID that highlighting reads switches Mono to
	/// the web configuration system, and the test's appSettings are gone from then on.
	/// </summary>
	public class ProcedureTests
	{
		readonly PopedomService pdm = new PopedomService();

		static string[] Column(GcChooseDbGrid grid, int cell)
		{
			return grid.Items.Cast<DataGridItem>().Select(item => item.Cells[cell].Text).ToArray();
		}

		[Fact]
		public void PaginationPagesFromOneAndKeepsAnOrConditionTogether()
		{
			GcChooseDbGrid grid = new GcChooseDbGrid { IsHighLight = false };
			pdm.GetPagination(grid, "Base_Department", 2, 2, "DeptID", "Asc", "DeptID", "DeptID in ('01','11','12')", " order by DeptID");
			Assert.Equal(new[] { "12" }, Column(grid, 0));

			pdm.GetPagination(grid, "Base_Department", 1, 2, "DeptID", "Asc", "DeptID", "DeptID='01' or DeptID='12'", " order by DeptID");
			Assert.Equal(new[] { "12" }, Column(grid, 0));

			pdm.GetPagination(grid, "Pdm_PopedomList", 10, 1, "FormName", "Asc", "ModulName", "", " group by ModulName");
			Assert.Equal(new[] { "系统管理" }, Column(grid, 0));
		}

		[Fact]
		public void ViewPaginationPagesASelect()
		{
			GcChooseDbGrid grid = new GcChooseDbGrid { IsHighLight = false };
			pdm.GetViewPagination(grid, "select dt.DeptID,isnull(pdt.DeptName,'无上级部门') as ParentName from Base_Department dt left join Base_Department pdt on dt.ParentID=pdt.DeptID ",
				2, 1, "DeptID", "Asc", "*", "DeptID like('%1') or DeptID like('1%')", " order by DeptID");
			Assert.Equal(new[] { "01", "11" }, Column(grid, 0));
			Assert.Equal(new[] { "无上级部门", "本公司" }, Column(grid, 1));
		}

		[Fact]
		public void IdProceduresGiveTheNextFreeCode()
		{
			string menuId = pdm.GetMenuID("001");
			Assert.Matches("^001[0-9][0-9]$", menuId);
			Assert.Equal("0", pdm.GetQueryValue("select count(1) from Pdm_MenuTree where MenuID='" + menuId + "'"));

			string sysId = pdm.GetUserSysID();
			Assert.Matches("^[0-9]{3}$", sysId);
			Assert.Equal("0", pdm.GetQueryValue("select count(1) from Pdm_UserID where SysID='" + sysId + "'"));
		}
	}
}
