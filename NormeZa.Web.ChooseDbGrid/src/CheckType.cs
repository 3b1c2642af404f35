/*
 * Selection modes for the grid's leading column: none, checkboxes with a select-all header, or a
 * single radio choice.
 */
namespace NormeZa.Web.ChooseDbGrid
{
	public enum CheckType : int
	{
		ChkNO = 0,
		ChkAll = 1,
		ChkOne = 2,
	}
}
