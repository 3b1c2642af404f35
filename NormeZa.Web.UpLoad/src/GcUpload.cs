/*
 * Renders a plain file input named by the control's UniqueID. When Save is called during a
 * postback, it stores the file posted under that name at ToPath/SavePath/FileName plus the
 * original extension. Paths and the size limit live in ViewState, while the original name, size
 * and success flag are plain fields, so they reflect only a Save made in the current request.
 * OnPreRender switches the form to multipart encoding, without which the browser sends no file
 * content.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace NormeZa.Web.UpLoad
{
	/// <summary>
	/// 保存结果
	/// </summary>
	public enum Boolean
	{
		Succeed = 0,
		Failed = 1
	}

	/// <summary>
	/// 文件上传控件: 显示文件选择框, Save 把上传的文件存入 ToPath 下的 SavePath 目录
	/// </summary>
	[ToolboxData("<{0}:GcUpload runat=server></{0}:GcUpload>")]
	public class GcUpload : WebControl
	{
		private Boolean isSaveSucceed = Boolean.Failed;
		private string beginFileName = "";
		private string beginFileSize = "0";

		/// <summary>
		/// 存储根目录
		/// </summary>
		public string ToPath
		{
			get { return ViewState["ToPath"] == null ? "" : (string)ViewState["ToPath"]; }
			set { ViewState["ToPath"] = value; }
		}

		/// <summary>
		/// 根目录下的存储目录
		/// </summary>
		public string SavePath
		{
			get { return ViewState["SavePath"] == null ? "" : (string)ViewState["SavePath"]; }
			set { ViewState["SavePath"] = value; }
		}

		/// <summary>
		/// 文件最大长度(KB)
		/// </summary>
		public int Maxsize
		{
			get { return ViewState["Maxsize"] == null ? 100 : (int)ViewState["Maxsize"]; }
			set { ViewState["Maxsize"] = value; }
		}

		/// <summary>
		/// 存储文件名(不含扩展名)
		/// </summary>
		public string FileName
		{
			get { return ViewState["FileName"] == null ? "" : (string)ViewState["FileName"]; }
			set { ViewState["FileName"] = value; }
		}

		/// <summary>
		/// 上传前的文件名
		/// </summary>
		public string BeginFileName
		{
			get { return beginFileName; }
		}

		/// <summary>
		/// 上传文件的大小(字节)
		/// </summary>
		public string BeginFileSize
		{
			get { return beginFileSize; }
		}

		/// <summary>
		/// 是否保存成功
		/// </summary>
		public Boolean IsSaveSucceed
		{
			get { return isSaveSucceed; }
		}

		/// <summary>
		/// 保存上传的文件
		/// </summary>
		/// <returns>存储的文件名(含扩展名), 失败时为空</returns>
		public string Save()
		{
			isSaveSucceed = Boolean.Failed;
			HttpPostedFile postedFile = Page.Request.Files[UniqueID];
			if (postedFile == null || postedFile.FileName == "")
				return "";
			beginFileName = Path.GetFileName(postedFile.FileName);
			beginFileSize = postedFile.ContentLength.ToString();
			// Maxsize is in KB, so the default 100 allows up to 102400 bytes. An oversized file
			// has already set BeginFileName and BeginFileSize, so the caller can report them, but
			// Save returns "" and IsSaveSucceed stays Failed.
			if (postedFile.ContentLength > Maxsize * 1024)
				return "";
			// An empty FileName yields a name made only of the extension, for example ".doc";
			// SaveAs overwrites an existing file of the same name.
			string saveName = FileName + Path.GetExtension(beginFileName);
			string saveDir = Path.Combine(ToPath, SavePath);
			Directory.CreateDirectory(saveDir);
			postedFile.SaveAs(Path.Combine(saveDir, saveName));
			isSaveSucceed = Boolean.Succeed;
			return saveName;
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Page.Form != null)
				Page.Form.Enctype = "multipart/form-data";
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<input type=\"file\" name=\"" + UniqueID + "\" id=\"" + ClientID + "\" />");
		}
	}
}
