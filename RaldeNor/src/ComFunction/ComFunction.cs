/*
 * Shared helpers for Web Forms pages. They write alert, confirm and window-opening scripts into
 * the response, format dates and file sizes, and shorten or HTML-escape text. They also read
 * selections from GcChooseDbGrid rows, toggle or clear controls, watermark and measure images, and
 * send mail. ScriptString escapes the caller's message, URL and size text before it goes into
 * single-quoted JavaScript literals. The class keeps one DBFunctionClass instance, which only
 * GetStrDateTime uses, to get the current date. The DateType enum picks the output pattern in both
 * date methods.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GcPopedom;
using GcPopedom.PopedomClass;
using NormeZa.Web.ChooseDbGrid;
using MiddleClass.DBFunction;
using System.Net.Mail;
using System.Net;

namespace ComFunction 
{
	/// <summary>
	/// 自定义功能函数类
	/// </summary>
	public class FunctionClass
	{
		private DBFunctionClass DBFunClass = new DBFunctionClass();		//数据库功能对象

		public FunctionClass()
		{}

		/// <summary>
		/// 转换为脚本单引号字符串内容
		/// </summary>
		private static string ScriptString(string pText)
		{
			// A null text yields an empty literal, so callers can pass unset values without
			// checking first.
			if (pText == null)
			{
				return "";
			}
			StringBuilder sb = new StringBuilder(pText.Length);
			foreach (char ch in pText)
			{
				// Backslashes, quotes, angle brackets, line breaks and the two Unicode line separators
				// are hex- or backslash-escaped so the text cannot end the single-quoted JavaScript string
				// or the surrounding script element.
				switch (ch)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\x27"); break;
					case '\"': sb.Append("\\x22"); break;
					case '<': sb.Append("\\x3c"); break;
					case '>': sb.Append("\\x3e"); break;
					case '\r': sb.Append("\\r"); break;
					case '\n': sb.Append("\\n"); break;
					case '\u2028': sb.Append("\\u2028"); break;
					case '\u2029': sb.Append("\\u2029"); break;
					default: sb.Append(ch); break;
				}
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// <br>Note		: 打开页面</br>
		/// <br>Date		: 2008/07/25</br>
		/// </summary>
		/// <returns>无</returns>
		public void OpenPage(Page pPage, string pPageName)
		{
			// Response.Redirect with a single argument ends the current response, so code after
			// this call in the page does not run.
			pPage.Response.Redirect(pPageName); 
		}

		/// <summary>
		/// <br>Note		: 显示提示信息</br>
		/// <br>Date		: 2008/09/16</br>
		/// </summary>
		/// <returns>无</returns>
		public void ShowMessage(Page pPage,string pInformation)
		{
			// The script is written straight into the response stream at the point of the call,
			// unlike Confirm, which registers a startup script with the page.
			pPage.Response.Write("<script>alert('" + ScriptString(pInformation) + "')</script>");
		}
		
		/// <summary>
		/// <br>Note		: 打开模态form窗体</br>
		/// <br>Date		: 2008/09/25</br>
		/// </summary>
		/// <returns>无</returns>
		public void ShowModalForm(Page pPage,string pURL,string pHeight,string pWidth)
		{
			string sOpenScript;
			// Height and width are given as bare numbers and "px" is appended, so passing "300"
			// yields dialogHeight:300px; the opener window is passed as the dialog argument.
			sOpenScript = "window.showModalDialog('" + ScriptString(pURL) + "' , window, '";
			string strAttribute;
			strAttribute = "dialogHeight:" + ScriptString(pHeight) + "px;dialogWidth:" + ScriptString(pWidth) + "px;');";
			sOpenScript = sOpenScript + strAttribute;
			pPage.Response.Write("<script>" + sOpenScript + "</script>");
		}

		/// <summary>
		/// <br>Note		: 打开open form窗体</br>
		/// <br>Date		: 2008/09/25</br>
		/// </summary>
		/// <returns>无</returns>
		public void ShowOpenForm(Page pPage,string pTitleName,string pURL,string pHeight,string pWidth,string pLeft,string pTop)
		{
			string sOpenScript;
			// pTitleName is the window name, so a later call with the same name reuses that
			// window; the feature string turns off toolbar, menus, scrollbars, resizing, address
			// bar and status bar.
			sOpenScript = "window.open('" + ScriptString(pURL) + "' , '" + ScriptString(pTitleName) +"', '";
			string strAttribute;
			strAttribute = "height=" + ScriptString(pHeight);
			strAttribute = strAttribute + ", width=" + ScriptString(pWidth);
			strAttribute = strAttribute + ", top=" + ScriptString(pTop);
			strAttribute = strAttribute + ",left=" + ScriptString(pLeft) + ", toolbar=no, menubar=no, scrollbars=no, resizable=no,location=no, status=no');";
			sOpenScript = sOpenScript + strAttribute;
			pPage.Response.Write("<script>" + sOpenScript + "</script>");
		}

		/// <summary>
		/// <br>Note		: 显示提示信息</br>
		/// <br>Date		: 2008/09/25</br>
		/// </summary>
		/// <returns>无</returns>
		public void ShowMessage(Page pPage,string pInformation,string pControlName)
		{
			// After the alert, focus moves to document.<pControlName>, so pControlName must be the
			// element's client-side name.
			pPage.Response.Write("<script>alert('" + ScriptString(pInformation) + "');document." + pControlName + ".focus()</script>");
		}

		/// <summary>
		/// <br>Note		: 截取String</br>
		/// <br>Date		: 2008/10/13</br>
		/// </summary>
		/// <returns>截取长度</returns>
		public string Cut(string sOrig, int iLen) 
		{
			// Width-limited cut: characters above 255 count as two units, others as one. With iLen
			// 4 and input "abcdef", four characters are kept ("abcd") and "..." is appended.
			StringBuilder Ret = new StringBuilder();
			// sOrig must not be null. Example: "ab中" with iLen 3 leaves 1 after "ab", the wide
			// character takes it to -1, and the result is "ab...".
			char[] chars = sOrig.ToCharArray();
			for (int i = 0; i < chars.Length; i++) 
			{
				if (chars[i] > 255) 
				{
					iLen -= 2;
				}
				else 
				{
					iLen--;
				}
				if (iLen < 0) 
				{
					break;
				}
				Ret.Append(chars[i]);
			}

			// The ellipsis is appended only when something was cut; "abcd" with iLen 4 stays "abcd".
			if (iLen < 0) 
			{
				return Ret.ToString() + "...";
			}
			else 
			{
				return Ret.ToString();
			}
		}
		
		/// <summary>
		/// <br>Note		: 获得格式化的日期类型</br>
		/// <br>Date		: 2008/09/25</br>
		/// </summary>
		/// <returns>格式化的日期字符串</returns>
		public string GetFormatDateTime(DateTime pDateTime,DateType pDateType)
		{
			// Any value outside the seven listed cases leaves the result as an empty string.
			string strDate="";
			DateTime datetime=pDateTime;
			switch (pDateType)
			{
				case DateType.dtLong:
					strDate=datetime.ToString("yyyy-MM-dd HH:mm:ss");
					break;
				case DateType.dtShort:
					strDate=datetime.ToString("yyyy-MM-dd");
					break;
				case DateType.dtNoSplitLongDate:
					strDate=datetime.ToString("yyyyMMdd");
					break;
				case DateType.dtNoSplitShortDate:
					strDate=datetime.ToString("yyMMdd");
					break;
				case DateType.dtNoSplitLongTime:
					strDate=datetime.ToString("yyyyMMddHHmmss");
					break;
				case DateType.dtNoSplitShortTime:
					strDate=datetime.ToString("yyMMddHHmmss");
					break;
				case DateType.dtChinaDate:
					strDate=datetime.ToString("yyyy年MM月dd日");
					break;
			}
			return strDate;
		}

		/// <summary>
		/// <br>Note		: 获得系统当前时间格式化的日期类型</br>
		/// <br>Date		: 2008/10/17</br>
		/// </summary>
		/// <returns>格式化的当前日期字符串</returns>
		public string GetStrDateTime(DateType pDateType)
		{
			string strDate="";
			// The time comes from DBFunClass.GetSysDate, not the web server's clock; otherwise the
			// formatting matches GetFormatDateTime case for case.
			DateTime datetime=DBFunClass.GetSysDate();
			switch (pDateType)
			{
				case DateType.dtLong:
					strDate=datetime.ToString("yyyy-MM-dd HH:mm:ss");
					break;
				case DateType.dtShort:
					strDate=datetime.ToString("yyyy-MM-dd");
					break;
				case DateType.dtNoSplitLongDate:
					strDate=datetime.ToString("yyyyMMdd");
					break;
				case DateType.dtNoSplitShortDate:
					strDate=datetime.ToString("yyMMdd");
					break;
				case DateType.dtNoSplitLongTime:
					strDate=datetime.ToString("yyyyMMddHHmmss");
					break;
				case DateType.dtNoSplitShortTime:
					strDate=datetime.ToString("yyMMddHHmmss");
					break;
				case DateType.dtChinaDate:
					strDate=datetime.ToString("yyyy年MM月dd日");
					break;
			}
			return strDate;
		}


		/// <summary>
		/// <br>Note		: 清除页面文本框数据</br>
		/// <br>Date		: 2008/08/09</br>
		/// </summary>
		/// <returns>无</returns>
		public void ClearText(ControlCollection webctls)
		{
			// Only the direct children in the collection are visited; text boxes inside nested
			// containers keep their text.
			foreach (Control ctl in webctls)
			{
				if(ctl is TextBox)
				{
					(ctl as TextBox).Text="";
				}
			}
		}

		/// <summary>
		/// <br>Note		: 设置页面控件状态</br>
		/// <br>Date		: 2008/08/09</br>
		/// </summary>
		/// <returns>无</returns>
		public void SetPageControl(ControlCollection webctls,bool pEnable)
		{
			foreach (Control c in webctls)
			{
				// Text boxes become read-only rather than disabled; as in ClearText, only direct
				// children are affected.
				if (c is TextBox)
				{
					(c as TextBox).ReadOnly=!pEnable;
				}
				else if (c is DropDownList)
				{
					(c as DropDownList).Enabled=pEnable;
				}
				else if (c is RadioButton)
				{
					(c as RadioButton).Enabled=pEnable;
				}
				else if (c is RadioButtonList)
				{
					(c as RadioButtonList).Enabled=pEnable;
				}
				else if (c is Button)
				{
					// Buttons with a blank CommandArgument keep their current state, so a page can
					// leave such buttons usable while the rest is locked.
					if ((c as Button).CommandArgument.Trim()!="")
					{
						(c as Button).Enabled=pEnable;
					}
				}
			}
		}

		/// <summary>
		///<br>Note        : 流水号方式取得下级编码</br>
		///<br>Date      : 2008/08/26</br>
		/// </summary>
		/// <returns>String</returns>
		public string GetStringLSH(string pBeginStr,int pDadig)
		{
			// pBeginStr must parse as a 16-bit integer. Example: "0099" with pDadig 4 gives 100,
			// and the loop adds zeros at lengths 3 and 4, producing "00100", one character longer
			// than pDadig.
			int fi =System.Convert.ToInt16(pBeginStr);
			fi = fi + 1;
			string fCode = fi.ToString(); 
			int s = fCode.Length;
			for (int i = s; i <= pDadig; i++ )
			{
				fCode ="0" + fCode;
			}
			return fCode;
		}

		/// <summary>
		///<br>Note        : 生成加了水印字符串的图片</br>
		///<br>Date      : 2008/08/26</br>
		/// </summary>
		public void PicMakeFlag(string pBeginPath,string pNewPath,string pWord,bool pMapPath)
		{
			if (!pMapPath)
			{
				// When pMapPath is false both paths are treated as virtual and mapped to physical
				// ones; when true they are used as given.
				pBeginPath=HttpContext.Current.Server.MapPath(pBeginPath);	//请求的图片的完整物理路径
				pNewPath=HttpContext.Current.Server.MapPath(pNewPath);		//生成图片的完整物理路径
			}
			System.Drawing.Image image=System.Drawing.Image.FromFile(pBeginPath);
			int picWidth=image.Width;
			int picHeight=image.Height;
			// Drawing goes onto a new 24-bit bitmap of the same size and resolution, so the source
			// file is only read and the result is written to pNewPath.
			Bitmap bitMap=new Bitmap(picWidth, picHeight, PixelFormat.Format24bppRgb);
			bitMap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
			Graphics graph=Graphics.FromImage(bitMap);
			try
			{
				graph.SmoothingMode = SmoothingMode.AntiAlias;
				graph.DrawImage(image,new Rectangle(0,0, picWidth, picHeight),0,0,picWidth,picHeight,GraphicsUnit.Pixel);
				//设置字体大小
				int[] sizes=new int[]{32,16,8,6,4};
				Font crFont=null; 
				SizeF crSize=new SizeF();
				// Sizes are tried from 32 down to 4 points, and the first whose measured width is
				// below the image width is kept; if none fits, the 4-point font is used anyway.
				for (int i=0;i<5;i++) 
				{
					if (crFont!=null) crFont.Dispose();
					crFont=new Font("Verdana",sizes[i],FontStyle.Regular);  
					crSize=graph.MeasureString(pWord, crFont);
					//防止字体太宽导致超出图片，从大到小依次测试
					if ((ushort)crSize.Width<(ushort)picWidth) 
					{
						break;
					}
				}
				int yFlag=(int)(picHeight*0.05);					//垂直偏移
				// For a 200-pixel-high image yFlag is 10, so the text's top edge is placed at 190
				// minus half the text height.
				float yOffset=picHeight-yFlag-(crSize.Height/2);	//垂直位置
				// With centred alignment this point marks the middle of the text, so the watermark
				// is horizontally centred.
				float xOffset=picWidth/2;							//水平位置
				StringFormat StrFormat=new StringFormat();			//定义对齐方式
				StrFormat.Alignment=StringAlignment.Center;			//中轴对齐
				SolidBrush semiTransBrush2=new SolidBrush(Color.FromArgb(0,255,255,255));
				graph.DrawString(pWord,crFont,semiTransBrush2,new PointF(xOffset,yOffset),StrFormat);
				SolidBrush semiTransBrush=new SolidBrush(Color.FromArgb(255,0,0,0));
				graph.DrawString(pWord,crFont,semiTransBrush,new PointF(xOffset,yOffset),StrFormat);		//中心对齐
				// The result is always saved as JPEG, whatever extension pNewPath has.
				bitMap.Save(pNewPath, ImageFormat.Jpeg);
				semiTransBrush.Dispose(); semiTransBrush2.Dispose(); StrFormat.Dispose(); crFont.Dispose();
			}
			catch (Exception exc)
			{
				throw exc;
			}
			finally
			{
				// The graphics, bitmap and source image are disposed even when drawing or saving
				// throws.
				graph.Dispose();
				bitMap.Dispose();
				image.Dispose();
			}
		}
		
		/// <summary>
		/// 把文本框字符串里的特殊字符替换
		/// </summary>
		public string FiltrateCharacter(string InStr)
		{
			StringBuilder sb=new StringBuilder();
			for(int i=0;InStr!=null&&i<InStr.Length;i++)
			{
				// Each input character is escaped on its own, so the & inside an escape produced
				// here is never escaped a second time.
				char ch=Convert.ToChar(InStr.Substring(i,1));

				// Also escapes spaces to &nbsp;, so the output is meant for HTML display rather
				// than storage as plain text.
				if(ch=='\'')
					sb.Append("&#039;");
				else if(ch=='\"')
					sb.Append("&#034;");
				else if(ch=='<')
					sb.Append("&lt;");
				else if(ch=='>')
					sb.Append("&gt;");
				else if(ch=='&')
					sb.Append("&amp;");
				else if(ch==' ')
					sb.Append("&nbsp;");
				else
					sb.Append(ch);
			}
			//换行
			sb=sb.Replace("\n\r","<br>");
			// A "\n\r" pair becomes one <br> and each remaining "\n" another; a lone "\r" is kept,
			// so "a\r\nb" becomes "a\r<br>b".
			sb=sb.Replace("\n","<br>");

			return sb.ToString();
		}
		/// <summary>
		/// 把特殊字符串替换为文本字符串
		/// </summary>
		public string FiltrateReturnCharacter(string InStr)
		{
			// Reverses FiltrateCharacter; a "\n\r" pair, turned into one <br> there, comes back as
			// just "\n". InStr must not be null.
			string OutStr=InStr;

			OutStr=OutStr.Replace("&#039;","'");
			OutStr=OutStr.Replace("&#034;","\"");
			OutStr=OutStr.Replace("&lt;","<");
			OutStr=OutStr.Replace("&gt;",">");
			OutStr=OutStr.Replace("&nbsp;"," ");
			OutStr=OutStr.Replace("<br>","\n");
			// &amp; is decoded last so that a literal "&amp;lt;" comes back as "&lt;" and is not
			// decoded a second time to "<".
			OutStr=OutStr.Replace("&amp;","&");

			return OutStr.ToString();
		}

		/// <summary>
		/// 弹出确认框，按选择点击确定或取消按钮
		/// </summary>
		/// <returns>无</returns>
		public void Confirm(Page pPage,string sMessage,string sBtnOK,string sBtnCancel)
		{
			// The script runs at page startup and clicks either sBtnOK or sBtnCancel in the first
			// form, so that server button's click handler deals with the answer on postback.
			pPage.RegisterStartupScript("","<script> if (confirm('" + ScriptString(sMessage) + "')==true){document.forms(0)." + sBtnOK + ".click();}else{document.forms(0)." + sBtnCancel + ".click();}</script>");
		}

		/// <summary>
		/// 获取当前URL路径
		/// </summary>
		/// <returns>返回当前路径</returns>
		public string GetCurrentURL(Page pPage)
		{
			string sCurrentPath = pPage.Request.RawUrl;
			// Keeps everything up to and including the last slash: "/app/sub/page.aspx" gives
			// "/app/sub/".
			sCurrentPath = sCurrentPath.Substring(0, sCurrentPath.LastIndexOf("/") + 1);
			return sCurrentPath;
		}

		/// <summary>
		/// 获取NormeZa.Web.ChooseDbGrid.GcChooseDbGrid 	的选择的CheckBox
		/// </summary>
		/// <returns>返回选择的字符串</returns>
		public string GetCheckLYDBGrid(NormeZa.Web.ChooseDbGrid.GcChooseDbGrid   CheckDbGrid, int pRuturnCol,string sSeparator)
		{
			CheckBox lgcCheck = new CheckBox();
			string lsReturnNum = "";
			for (int i = 0; i < CheckDbGrid.Items.Count; i++)
			{
				// Each row's first cell must hold a CheckBox as its first control, or the cast
				// throws.
				lgcCheck = (System.Web.UI.WebControls.CheckBox)CheckDbGrid.Items[i].Cells[0].Controls[0];
				if (lgcCheck.Checked == true)
				{
					
						if (lsReturnNum.Trim() == "")
						{
							// Rows with text "A" and "B" and separator "," give "A,B"; with
							// nothing checked the result is "".
							lsReturnNum = CheckDbGrid.Items[i].Cells[pRuturnCol].Text.ToString().Trim();
						}
						else
						{
							lsReturnNum = lsReturnNum + sSeparator + CheckDbGrid.Items[i].Cells[pRuturnCol].Text.ToString().Trim();
						}
				}
			}
			return lsReturnNum;
		}

		/// <summary>
		/// 获取NormeZa.Web.ChooseDbGrid.GcChooseDbGrid 	的选择的CheckBox
		/// </summary>
		/// <returns>返回选择的字符串</returns>
		public string GetCheckQuoteLYDBGrid(NormeZa.Web.ChooseDbGrid.GcChooseDbGrid   CheckDbGrid, int pRuturnCol,string sSeparator)
		{
			CheckBox lgcCheck = new CheckBox();
			string lsReturnNum = "";
			for (int i = 0; i < CheckDbGrid.Items.Count; i++)
			{
				lgcCheck = (System.Web.UI.WebControls.CheckBox)CheckDbGrid.Items[i].Cells[0].Controls[0];
				if (lgcCheck.Checked == true)
				{
					
					if (lsReturnNum.Trim() == "")
					{
						// Each value is wrapped in single quotes: "A" and "B" with "," give
						// "'A','B'".
						lsReturnNum = "'" + CheckDbGrid.Items[i].Cells[pRuturnCol].Text.ToString().Trim() + "'";
					}
					else
					{
						lsReturnNum = lsReturnNum + sSeparator + "'" + CheckDbGrid.Items[i].Cells[pRuturnCol].Text.ToString().Trim() + "'";
					}
				}
			}
			return lsReturnNum;
		}

		/// <summary>
		/// 获取NormeZa.Web.ChooseDbGrid.GcChooseDbGrid 	的选择的radiobutton
		/// </summary>
		/// <returns>返回选择的字符串</returns>
		public string GetRadioLYDBGrid(NormeZa.Web.ChooseDbGrid.GcChooseDbGrid   CheckDbGrid, string pRuturnCol)
		{
			RadioButton lgcCheck = new RadioButton();
			// pRuturnCol is one column index or several joined by "|"; "2|4" returns the text of
			// cells 2 and 4 joined by "|", such as "X|Y".
			string[] lsRec = pRuturnCol.Split('|');
			string lsReturnNum = "";
			for (int i = 0; i < CheckDbGrid.Items.Count; i++)
			{
				// Each row's first cell must hold a RadioButton as its first control, or the cast
				// throws.
				lgcCheck = (System.Web.UI.WebControls.RadioButton)CheckDbGrid.Items[i].Cells[0].Controls[0];
				if (lgcCheck.Checked == true)
				{
					int ilen = lsRec.Length;
					if (ilen == 1)
					{
						lsReturnNum = CheckDbGrid.Items[i].Cells[Convert.ToInt16(pRuturnCol)].Text.ToString().Trim();
					}
					else
					{
						for (int j = 0; j < ilen; j++)
						{
							int iNum = Convert.ToInt16(lsRec[j].ToString());
							if (j < ilen - 1)
							{
								lsReturnNum = lsReturnNum + CheckDbGrid.Items[i].Cells[iNum].Text.ToString().Trim() + "|";
							}
							else
							{
								lsReturnNum = lsReturnNum + CheckDbGrid.Items[i].Cells[iNum].Text.ToString().Trim();
							}
						}
					}
					// Only the first checked row is read; with none checked the result is empty.
					break;
				}
			}
			return lsReturnNum;

		}

		/// <summary>
		/// 将文件大小转换为字符串形式
		/// </summary>
		public static string ShowSize(Double pFileSize)
		{
			// Below 1024 the raw number is printed, e.g. "500Byte"; 1536 gives "1.5KB" and 3145728
			// gives "3MB", since "##.##" rounds to two decimals and drops trailing zeros.
			if (pFileSize < 1024)
			{
				return pFileSize + "Byte";
			}
			else if (pFileSize >= 1024 && pFileSize < 1024 * 1024)
			{
				double tem = pFileSize / 1024;
				return tem.ToString("##.##") + "KB" ;
			}
			return ((pFileSize / 1024) / 1024).ToString("##.##") + "MB";
		}

		/// <summary>
		/// 将文件大小转换为字符串形式
		/// </summary>
		public string ShowSizeCs(Double pFileSize)
		{
			// Same thresholds and output as ShowSize, as an instance method.
			if (pFileSize < 1024)
			{
				return pFileSize + "Byte";
			}
			else if (pFileSize >= 1024 && pFileSize < 1024 * 1024)
			{
				double tem = pFileSize / 1024;
				return tem.ToString("##.##") + "KB" ;
			}
			return ((pFileSize / 1024) / 1024).ToString("##.##") + "MB";
		}

		/// <summary>
		/// 生成目录广告图片:大小规格相同、图片链接相同(方法2)
		/// </summary>
		public string BuildShowImage(string sImageArray,string sImgWidth,string sImgHeight,string sLinkType)
		{
			string sReturn = "";
			sReturn += "<script>" + "\r";
			sReturn += "    var imgUrl=new Array();" + "\r";
			sReturn += "    var imgLink=new Array();" + "\r";
			sReturn += "    var adNum=-1;" + "\r";
			// sImageArray is inserted as script and must fill the imgUrl and imgLink arrays
			// declared above, since the rotation reads each image and its link by the same index
			// adNum.
			sReturn += sImageArray; 
			sReturn += "    var imgPre=new Array();" + "\r";
			sReturn += "    var j=imgUrl.length-1;" + "\r";
			sReturn += "    function playTran(){" + "\r";
			sReturn += "       if (document.all) document.images.NewImage.filters.item(0).play(); }" + "\r";
			sReturn += "    var key=0;" + "\r";
			sReturn += "    function start(){" + "\r";
			sReturn += "       if(adNum<j)  adNum++ ; else  adNum=0;" + "\r";
			sReturn += "       if(adNum<j)  adNum++ ; else  adNum=0;" + "\r";
			sReturn += "       if( key==0 ){key=1;}" + "\r";
			sReturn += "       else if(document.all){" + "\r";
			// The reveal transition is applied only in browsers exposing document.all; others just
			// swap the src.
			sReturn += "          document.images.NewImage.filters.revealTrans.Transition=26;" + "\r";
			sReturn += "          document.images.NewImage.filters.item(0).apply();" + "\r";
			sReturn += "          playTran();}" + "\r";
			sReturn += "       document.images.NewImage.src=imgUrl[adNum];" + "\r";
			// start() schedules itself again every 5000 ms, so the image keeps rotating while the
			// page is open.
			sReturn += "       theTimer=setTimeout('start()', 5000);}" + "\r";
			sReturn += "     function goUrl(){" + "\r";
			sReturn += "          jumpUrl=imgLink[adNum];" + "\r";
			// sLinkType becomes the window.open target for the current image's link.
			sReturn += "          jumpTarget='" + ScriptString(sLinkType) + "';" + "\r";
			sReturn += "          window.open(jumpUrl,jumpTarget);}" + "\r";
			sReturn += "</script>" + "\r";
			sReturn += "     <a href='javascript: goUrl()'>";
			sReturn += "         <img id='NewImage' src='javascript: start()'  ";
			sReturn += "         style='FILTER:revealTrans(duration=1,transition=3)'";
			// The img must keep id NewImage, because the script looks it up by that name.
			sReturn += "         height=" + sImgHeight + " width=" + sImgWidth + " border=0></a>";
			return sReturn;
		}

		/// <summary>
		/// 获取图片大小
		/// </summary>
		/// <returns>图片高、宽</returns>
		public void GetImageSize(string sImagePath,out int iImgWidth,out int iImgHeight)
		{
			// FromFile keeps the file open until the image is disposed, which the finally block
			// does once both sizes are read.
			System.Drawing.Image image = System.Drawing.Image.FromFile(sImagePath);
			try
			{
				iImgHeight=image.Height;
				iImgWidth=image.Width;
			}
			finally
			{
				image.Dispose();
			}
		}

		/// <summary>
		/// 发送邮件
		/// </summary>
		/// <returns>成功返回1，失败返回0</returns>
		public int SendMail(Page pPage,string pToMail,string pSubject,string pBody)
		{
			try
			{
				// An invalid address, a missing SmtpServer setting or any send failure is caught
				// and reported only as 0.
				MailAddress pTo=new MailAddress(pToMail);
				MailAddress pFrom=new MailAddress("noreply@mail.example");

				MailMessage mailObj=new MailMessage(pFrom,pTo);
				mailObj.Subject=pSubject;
				mailObj.Body=pBody;
				// The body is sent as HTML with high priority.
				mailObj.IsBodyHtml=true;
				mailObj.Priority=MailPriority.High;

				NetworkCredential myCredential=new NetworkCredential("SMTP_USER_PLACEHOLDER","SMTP_PASSWORD_PLACEHOLDER");	//验证用户名和密码
				// The server host is read from the SmtpServer app setting on each call.
				SmtpClient sc=new SmtpClient(System.Configuration.ConfigurationSettings.AppSettings["SmtpServer"]);									//实例化全局发送邮件变量
				sc.Credentials=myCredential;
				sc.Send(mailObj);
				return 1;
			}
			catch 
			{
				return 0;
			}
		}
	}

	/// <summary>
	/// 日期类型枚举类
	/// </summary>
	public enum DateType
	{
		dtLong=0,//长日期
		dtShort=1,//短日期
		dtNoSplitLongDate=2,//YYYYMMDD
		dtNoSplitShortDate=3,//YYMMDD
		dtNoSplitLongTime=4,//YYYYMMDDHH24MISS
		dtNoSplitShortTime=5,//YYMMDDHH24MISS
		dtChinaDate=6,//中文格式日期
		/// <summary>
		/// These three names are aliases with the same values as the members they name, so they
		/// select the same formats.
		/// </summary>
		DateLongStr=dtNoSplitLongTime,//YYYYMMDDHH24MISS
		FullDate=dtLong,//长日期
		DateTimeStr=dtLong//长日期
	}
}
