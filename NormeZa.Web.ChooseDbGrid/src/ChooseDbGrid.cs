/*
 * Extends DataGrid with an optional leading selection column, per-cell text truncation and row
 * hover colouring. DataGridTemplate fills that column: checkboxes for ChkAll, and a header label
 * plus row radio buttons for ChkOne. OnInit inserts the column once at index 0. OnItemDataBound
 * then shortens long cell text and wires mouse handlers on each data row. OnPreRender registers a
 * page-wide style block and, when a selection column exists, client script read from the type's
 * resources. Hover restore colours are stored as attributes on the grid, set in OnInit and read
 * back by each row's onmouseout handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Web.UI.WebControls;
using System.Web.UI;
namespace NormeZa.Web.ChooseDbGrid
{
	/// <summary>
	/// Builds the content of one template slot of the selection column; the item type and selection
	/// mode are fixed at construction, so one instance serves one slot.
	/// </summary>
	public class DataGridTemplate:ITemplate
	{
		ListItemType lit;
		CheckType ct;
		public DataGridTemplate(ListItemType pTemplType,CheckType pChkType)
		{
			lit = pTemplType;
			ct = pChkType;
		}
		/// <summary>
		/// 创建模板
		/// </summary>
		/// <param name="Container"></param>
		public void InstantiateIn(System.Web.UI.Control Container)
		{
			// Every item type gets a checkbox here: header and data rows get an ID and a SelectAll
			// click handler, while any other item type gets an unnamed checkbox with no handler.
			if(ct==CheckType.ChkAll)
			{
				CheckBox chk = new CheckBox();
				switch(lit)
				{
					case ListItemType.Header:
						chk.ID = "chkAll";
						chk.Text = "全";
						chk.Attributes.Add("onclick","javascript:return SelectAll(this,this.id)");
						break;
					case ListItemType.Item:
						chk.ID = "chkOne";
						chk.Attributes.Add("onclick","javascript:return SelectAll(this,this.id)");
						break;
					case ListItemType.AlternatingItem:
						chk.ID = "chkOne";
						chk.Attributes.Add("onclick","javascript:return SelectAll(this,this.id)");
						break;
				}
				
				Container.Controls.Add(chk);
			}

			if(ct==CheckType.ChkOne)
			{
				//创建RadioButton
				RadioButton rdb = new RadioButton();
				
                // The radio button is created up front but added only for data rows; the header
                // gets a plain label instead, and edit or other rows get nothing.
                switch(lit)
				{
					case ListItemType.Header:
						Label lab = new Label();
						lab.Text = "选";
						Container.Controls.Add(lab);
						break;
					case ListItemType.Item:
						rdb.ID = "rdbOne";
						rdb.Attributes.Add("onclick","javascript:return SelectOne(this)");
						Container.Controls.Add(rdb);
						break;
					case ListItemType.AlternatingItem:
						rdb.ID = "rdbOne";
						rdb.Attributes.Add("onclick","javascript:return SelectOne(this)");
						Container.Controls.Add(rdb);
						break;
					case ListItemType.EditItem:
						break;
				}
			}
		}

	}


	[ToolboxData("<{0}:GcChooseDbGrid runat=server></{0}:GcChooseDbGrid>")]
	public class GcChooseDbGrid : DataGrid
	{
		//定义书签样式
		private const string BOOKMARK_STYLE = @"<STYLE TYPE=""text/css""> TD {FONT-SIZE: 9pt; COLOR: #333333; LINE-HEIGHT: 150%; FONT-FAMILY: Arial}</STYLE>";
		private Color _dataBorderColor;
		private int _ItemShowLength = 0 ;
		private int _dataBorderSize = 1;
		public GcChooseDbGrid()
		{
		}

		/// 是否光亮显示
		[DefaultValue(true),
		Bindable(true),
		Category("ObvaLio"),
		Description("获得或者设置是否当鼠标移动到行上高量显示")]
		/// <summary>
		/// 获得或者设置是否当鼠标移动到行上高量显示
		/// </summary>
		public bool IsHighLight
		{
			get
			{
				return isHighLight;
			}
			set
			{
				isHighLight = value;
			}
		}

		/// 是否带全选框
		[DefaultValue(false),
		Bindable(true),
		Category("ObvaLio"),
		Description("获得或者设置是否显示全选框！")]
		/// <summary>
		/// 获得或者设置是否显示全选框！
		/// </summary>
		public CheckType CheckBoxType
		{
			get
			{
				return _checktype;
			}
			set
			{
				_checktype = value;
			}
		}

		/// 截取前*个字
		[DefaultValue(0),
		Bindable(true),
		Category("ObvaLio"),
		Description("得到或者设置一个值用来指示该DataGrid需要显示的字数，该属性用来截取无法显示的字符用...来代替。")]
		/// <summary>
		/// 得到或者设置一个值用来指示该DataGrid需要显示的字数，该属性用来截取无法显示的字符用...来代替。
		/// </summary>
		public int ItemShowLength
		{
			get
			{
				return _ItemShowLength;
			}
			set
			{
				_ItemShowLength = value;
			}
		}

		/// 数据表格的边框颜色
		[DefaultValue("#FFFFFF"),
		Bindable(true),
		Category("ObvaLio"),
		Description("获得或者设置数据表格的边框颜色！")]
		/// <summary>
		/// 获得或者设置数据表格的边框颜色！
		/// </summary>
		public Color DataBorderColor
		{
			get
			{
				return _dataBorderColor;
			}
			set
			{
				_dataBorderColor = value;
			}
		}

		/// 数据表格的边框宽度
		[DefaultValue("1"),
		Bindable(true),
		Category("ObvaLio"),
		Description("获得或者设置数据表格的边框宽度！")]
		/// <summary>
		/// 获得或者设置数据表格的边框宽度！
		/// </summary>
		public int DataBorderSize
		{
			get
			{
				return _dataBorderSize;
			}				
			set
			{
				_dataBorderSize = value;
			}
		}
		
		[Bindable(true),
		DefaultValue(" "),
		Category("ObvaLio"),
		Description("闪烁行的颜色")]
		public string FlashColor
		{
			get
			{
				return _flashColor;
			}
			set
			{
				_flashColor = value;
			}
		}

		/// <summary>
		/// 当对象将被初始化时发生
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit (e);
			// These attributes render on the grid's table and hold the alternating and plain row
			// colours, which each row's onmouseout handler reads back through the grid's ClientID.
			if (IsHighLight) 
			{
				this.Attributes.Add("oldValue","#EEEDE3");
				this.Attributes.Add("singleValue","#FFFFFF");
			}
            this.SelectedItemStyle.BackColor=System.Drawing.Color.FromName("CornflowerBlue");
			//增加CheckBox
			if (CheckBoxType == CheckType.ChkOne && columns == 1) 
			{
				columns++;
				TemplateColumn tc = new TemplateColumn();
				//创建 tc 的模板

				tc.HeaderTemplate = new DataGridTemplate(ListItemType.Header,this.CheckBoxType);
				tc.ItemTemplate = new DataGridTemplate(ListItemType.Item,this.CheckBoxType);
				// Inserting at index 0 puts the selection column before any declared columns; only
				// header and item templates are set on it.
				this.Columns.AddAt(0,tc);
				Columns[0].ItemStyle.Width = Unit.Pixel(25);
			}
			// Same insertion as above, but with the checkbox template and a 35-pixel width.
			if (CheckBoxType == CheckType.ChkAll && columns == 1) 
			{
				columns++;
				TemplateColumn tc = new TemplateColumn();
				//创建 tc 的模板
				tc.HeaderTemplate = new DataGridTemplate(ListItemType.Header,CheckBoxType);
				tc.ItemTemplate = new DataGridTemplate(ListItemType.Item,CheckBoxType);
				this.Columns.AddAt(0,tc);
				Columns[0].ItemStyle.Width = Unit.Pixel(35);
			}

			this.SelectedItemStyle.Font.Bold=true;
			this.HeaderStyle.BackColor=System.Drawing.Color.FromName("#8FC1E6");
		}

		/// <summary>
		/// 每次个DataItem被创建时发生
		/// </summary>
		/// <param name="e"></param>
		protected override void OnItemDataBound(DataGridItemEventArgs e)
		{
			base.OnItemDataBound (e);
			int TempIndex;
			int RealColumnCount;
			if(e.Item.ItemType==ListItemType.AlternatingItem||e.Item.ItemType==ListItemType.Item)
			{			
				// Last valid cell index; the loop below is inclusive, so every cell, the selection
				// column included, is checked.
				RealColumnCount = e.Item.Cells.Count-1;
				for(TempIndex=0;TempIndex<=RealColumnCount;TempIndex++)
				{
					// Zero or less turns truncation off. With a limit of 10, a 25-character cell
					// keeps 10 characters plus "..." and the full text becomes its tooltip. The
					// length is measured on cell text, which may already be HTML-encoded; the
					// tooltip takes it decoded, as the attribute is encoded again when rendered.
					if (ItemShowLength > 0 && e.Item.Cells[TempIndex].Text.Length > ItemShowLength)
					{
						string st = e.Item.Cells[TempIndex].Text;
						e.Item.Cells[TempIndex].Text = st.Remove(ItemShowLength, st.Length - ItemShowLength) + "...";						
						e.Item.Cells[TempIndex].Attributes.Add("title", System.Web.HttpUtility.HtmlDecode(st));
					}
				}

				if (IsHighLight) 
				{
					// Hover colour choice: an empty FlashColor, or any value that is not seven
					// characters starting with '#', falls back to #C1D2EE. For example, "#FF0000"
					// is used as given, while "red" falls back.
					if (FlashColor == "")
						e.Item.Attributes.Add("onmouseover","this.bgColor='#C1D2EE'");
					else if (FlashColor.Length == 7 && FlashColor.IndexOf("#") == 0)
						e.Item.Attributes.Add("onmouseover","this.bgColor='" + FlashColor + "'");
					else
						e.Item.Attributes.Add("onmouseover","this.bgColor='#C1D2EE'");

					// Each row's starting bgColor equals the value its onmouseout restores from
					// the grid attribute, so alternating rows return to #EEEDE3 and plain rows to
					// white.
					if(e.Item.ItemType ==  ListItemType.AlternatingItem)
					{
						e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('"+ this.ClientID +"').oldValue");
						e.Item.Attributes.Add("bgColor","#EEEDE3");
					}
					else
					{
						e.Item.Attributes.Add("onmouseout","this.bgColor=document.getElementById('"+ this.ClientID +"').singleValue");
						e.Item.Attributes.Add("bgColor","#ffffff");
					}
				}
			}
		}
		private bool isHighLight = true;
		private CheckType _checktype = CheckType.ChkNO;
		private string _flashColor = "#C1D2EE";
		/// <summary>
		/// Starts at 1 and is compared with 1 in OnInit, so the selection column is not inserted
		/// twice.
		/// </summary>
		private int columns = 1;
		/// <summary>
		/// 渲染对象即将发往客户端时发生。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
   			// Resources are looked up by this type's full name for the current culture, creating
   			// the set if needed and falling back to parent cultures.
   			ResourceManager rm = new ResourceManager(this.GetType());   
			ResourceSet resourceSet = rm.GetResourceSet(CultureInfo.CurrentCulture,true,true);   
			// Registration keys are page-wide, so several grids on one page emit the style block
			// only once.
			if (!this.Page.IsStartupScriptRegistered("NormeZa.WebControls.GcChooseDbGrid Style")) 
				this.Page.RegisterStartupScript("NormeZa.WebControls.GcChooseDbGrid Style", BOOKMARK_STYLE);
			// Script is registered only when a selection column exists, since only its controls
			// carry SelectAll or SelectOne click handlers.
			if (CheckBoxType != CheckType.ChkNO) 
			{
				if (!this.Page.IsStartupScriptRegistered("NormeZa.WebControls.GcChooseDbGrid Check")) 
				{
					// The script text comes from the CheckScript resource entry and is emitted as
					// a client script block.
					string script = resourceSet.GetString("CheckScript");   
					this.Page.RegisterClientScriptBlock("NormeZa.WebControls.GcChooseDbGrid Check", script);
				}
			}
		}
	}
}
