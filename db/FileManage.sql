-- The FileManage database: schema, views, stored procedures and seed rows.
-- Restored by SetupClass.InstallerDB, which the build copies to bin\DataBase.bak.
-- Run inside the FileManage database. Pdm_SysData ships empty (the program runs unregistered).

CREATE TABLE Base_Department (
	DeptID varchar(10) NOT NULL PRIMARY KEY,
	DeptName nvarchar(50) NOT NULL,
	ParentID varchar(10) NOT NULL,
	Remarks nvarchar(200) NULL
)
GO
CREATE TABLE Base_DictClass (
	DictID varchar(10) NOT NULL PRIMARY KEY,
	DictName nvarchar(50) NOT NULL
)
GO
CREATE TABLE Base_Dictionary (
	ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	DictName nvarchar(50) NOT NULL,
	Code varchar(20) NOT NULL,
	Name nvarchar(50) NULL,
	Flag int NOT NULL DEFAULT 0,
	Remarks nvarchar(200) NULL
)
GO
CREATE TABLE Pdm_UserID (
	UserID varchar(20) NOT NULL PRIMARY KEY,
	SysID varchar(3) NULL,
	UserName nvarchar(50) NULL,
	DepartNo varchar(10) NULL,
	DepartName nvarchar(50) NULL,
	PositionNo varchar(20) NULL,
	PositionName nvarchar(50) NULL,
	Enable bit NOT NULL DEFAULT 1,
	PassWord varchar(50) NULL,
	Remarks nvarchar(200) NULL
)
GO
CREATE TABLE Pdm_UserRoles (
	UserID varchar(20) NOT NULL PRIMARY KEY,
	RoleCode varchar(20) NOT NULL
)
GO
CREATE TABLE Pdm_RoleList (
	RoleCode varchar(20) NOT NULL PRIMARY KEY,
	RoleName nvarchar(50) NULL,
	Remarks nvarchar(200) NULL,
	Flag int NULL
)
GO
CREATE TABLE Pdm_PopedomList (
	ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	FormName varchar(100) NOT NULL,
	FormCaption nvarchar(50) NULL,
	ModulName nvarchar(50) NULL,
	Remarks nvarchar(200) NULL,
	Flag int NULL
)
GO
CREATE TABLE Pdm_ActionList (
	FormName varchar(100) NOT NULL,
	ActionCode varchar(10) NOT NULL,
	ActionCaption nvarchar(50) NULL,
	Remarks nvarchar(200) NULL,
	PRIMARY KEY (FormName, ActionCode)
)
GO
CREATE TABLE Pdm_RolePopedom (
	ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	RoleCode varchar(20) NOT NULL,
	FormName varchar(100) NOT NULL,
	FormCaption nvarchar(50) NULL,
	Property char(41) NOT NULL
)
GO
CREATE TABLE Pdm_AddPopedom (
	ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	UserID varchar(20) NOT NULL,
	FormName varchar(100) NOT NULL,
	FormCaption nvarchar(50) NULL,
	Property char(41) NOT NULL
)
GO
CREATE TABLE Pdm_MenuTree (
	MenuID varchar(5) NOT NULL PRIMARY KEY,
	Context nvarchar(50) NULL,
	ParentID varchar(5) NOT NULL,
	Depth char(1) NULL,
	URL varchar(200) NULL,
	FormName varchar(200) NULL,
	Img varchar(100) NULL
)
GO
CREATE TABLE Pdm_RoleMenu (
	ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	RoleCode varchar(20) NOT NULL,
	MenuID varchar(5) NOT NULL,
	Visible nvarchar(2) NULL
)
GO
CREATE TABLE Pdm_AddMenu (
	ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	UserID varchar(20) NOT NULL,
	MenuID varchar(5) NOT NULL,
	Visible nvarchar(2) NULL
)
GO
CREATE TABLE Pdm_SysData (
	ID varchar(200) NULL,
	IDValue varchar(200) NULL
)
GO
CREATE TABLE File_Config (
	RoleCode varchar(20) NOT NULL PRIMARY KEY,
	RoleName nvarchar(50) NULL,
	UpLoadComm varchar(5) NULL,
	UpLoadUser varchar(5) NULL,
	UserSpace int NULL,
	FileSize int NULL
)
GO
CREATE TABLE File_DocDataBase (
	DocID char(3) NOT NULL PRIMARY KEY,
	Title nvarchar(100) NULL,
	DocType char(2) NULL,
	Auditer varchar(400) NULL,
	ReadDept varchar(90) NULL,
	Creater nvarchar(50) NULL,
	CreateDate datetime NULL,
	Modifyer nvarchar(50) NULL,
	ModifyDate datetime NULL,
	Remark nvarchar(200) NULL
)
GO
CREATE TABLE File_DocDir (
	DirID varchar(10) NOT NULL PRIMARY KEY,
	DocID char(3) NOT NULL,
	DirName nvarchar(50) NULL,
	ParentID varchar(10) NOT NULL,
	Auditer varchar(400) NULL,
	ReadDept varchar(90) NULL,
	Creater nvarchar(50) NULL,
	CreateDate datetime NULL,
	Modifyer nvarchar(50) NULL,
	ModifyDate datetime NULL,
	Remark nvarchar(200) NULL
)
GO
CREATE TABLE File_DocFiles (
	SysID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	DocID char(3) NULL,
	DirID varchar(10) NULL,
	FileID varchar(100) NULL,
	FileImage varchar(100) NULL,
	FileName nvarchar(200) NULL,
	FileSize int NOT NULL DEFAULT 0,
	State char(2) NULL,
	CreateID varchar(20) NULL,
	Creater nvarchar(50) NULL,
	CreateDate datetime NULL,
	Modifyer nvarchar(50) NULL,
	ModifyDate datetime NULL,
	Remarks nvarchar(200) NULL
)
GO
CREATE TABLE File_DocOperLog (
	SysID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	FileID int NOT NULL,
	Type char(2) NULL,
	OperName nvarchar(50) NULL,
	OperDate datetime NULL DEFAULT getdate()
)
GO
CREATE TABLE File_DocMoveDir (
	SysID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	FileID int NOT NULL,
	BDirID varchar(10) NULL,
	EDirID varchar(10) NULL,
	OperName nvarchar(50) NULL,
	OperDate datetime NULL DEFAULT getdate(),
	Remarks nvarchar(200) NULL
)
GO
CREATE TABLE File_UserDir (
	DirID varchar(10) NOT NULL PRIMARY KEY,
	UserID varchar(20) NOT NULL,
	DirName nvarchar(50) NULL,
	ParentID varchar(10) NOT NULL,
	Creater nvarchar(50) NULL,
	CreateDate datetime NULL,
	Modifyer nvarchar(50) NULL,
	ModifyDate datetime NULL,
	Remark nvarchar(200) NULL
)
GO
CREATE TABLE File_UserFiles (
	SysID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	DirID varchar(10) NULL,
	FileID varchar(100) NULL,
	FileImage varchar(100) NULL,
	FileName nvarchar(200) NULL,
	FileSize int NOT NULL DEFAULT 0,
	CreateID varchar(20) NULL,
	Creater nvarchar(50) NULL,
	CreateDate datetime NULL,
	Modifyer nvarchar(50) NULL,
	ModifyDate datetime NULL,
	Remarks nvarchar(200) NULL
)
GO
CREATE TABLE File_UserOperLog (
	SysID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	FileID int NOT NULL,
	Type char(2) NULL,
	OperName nvarchar(50) NULL,
	OperDate datetime NULL DEFAULT getdate()
)
GO
CREATE TABLE File_UserMoveDir (
	SysID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	FileID int NOT NULL,
	BDirID varchar(10) NULL,
	EDirID varchar(10) NULL,
	OperName nvarchar(50) NULL,
	OperDate datetime NULL DEFAULT getdate(),
	Remarks nvarchar(200) NULL
)
GO
CREATE TABLE File_UserShareFiles (
	FileID int NOT NULL PRIMARY KEY,
	DeptID varchar(90) NULL,
	RoleCode varchar(60) NULL,
	UserID varchar(400) NULL
)
GO

-- Views. A tree view returns one TreeView line per node: tree.nodes['<parent>_<node>'] = 'text:..;url:..;';
-- top nodes hang under '0'; the caller's script wrapper supplies the root node '-1_0'.

CREATE VIEW vPdm_UserPopedomList AS
SELECT ur.UserID AS userid, rp.FormName AS formname, rp.Property AS property
FROM Pdm_UserRoles ur, Pdm_RolePopedom rp
WHERE rp.RoleCode = ur.RoleCode
UNION ALL
SELECT UserID, FormName, Property FROM Pdm_AddPopedom
GO
CREATE VIEW vPdm_UserMenuPopedom AS
SELECT g.userid,
	'tree.nodes[''' + mt.ParentID + '_' + mt.MenuID + '''] = ''text:' + isnull(mt.Context, mt.MenuID)
	+ ';url:' + isnull(mt.URL, '') + ';'';' AS TreeView
FROM (SELECT ur.UserID AS userid, rm.MenuID FROM Pdm_UserRoles ur, Pdm_RoleMenu rm
		WHERE rm.RoleCode = ur.RoleCode AND rm.Visible = '√'
	UNION
	SELECT UserID, MenuID FROM Pdm_AddMenu WHERE Visible = '√') g,
	Pdm_MenuTree mt
WHERE mt.MenuID = g.MenuID
UNION
SELECT g.userid,
	'tree.nodes[''' + f.ParentID + '_' + f.MenuID + '''] = ''text:' + isnull(f.Context, f.MenuID) + ';'';'
FROM (SELECT ur.UserID AS userid, rm.MenuID FROM Pdm_UserRoles ur, Pdm_RoleMenu rm
		WHERE rm.RoleCode = ur.RoleCode AND rm.Visible = '√'
	UNION
	SELECT UserID, MenuID FROM Pdm_AddMenu WHERE Visible = '√') g,
	Pdm_MenuTree mt, Pdm_MenuTree f
WHERE mt.MenuID = g.MenuID AND f.MenuID = mt.ParentID
GO
CREATE VIEW vPdm_PopedomListTree AS
SELECT 'tree.nodes[''0_M' + cast(min(ID) AS varchar(10)) + '''] = ''text:' + isnull(ModulName, '')
	+ ';url:PopedomList.aspx?pID=' + isnull(ModulName, '') + '&pDisplayType=0;'';' AS TreeView
FROM Pdm_PopedomList
GROUP BY ModulName
UNION ALL
SELECT 'tree.nodes[''M' + cast(m.ModulID AS varchar(10)) + '_F' + cast(p.ID AS varchar(10)) + '''] = ''text:'
	+ isnull(p.FormCaption, p.FormName) + ';url:PopedomList.aspx?pID=' + p.FormName + '&pDisplayType=1;'';'
FROM Pdm_PopedomList p,
	(SELECT ModulName, min(ID) AS ModulID FROM Pdm_PopedomList GROUP BY ModulName) m
WHERE isnull(p.ModulName, '') = isnull(m.ModulName, '')
GO
CREATE VIEW vPdm_ActionList AS
SELECT a.FormName, p.FormCaption, a.ActionCode, a.ActionCaption, a.Remarks
FROM Pdm_ActionList a LEFT JOIN Pdm_PopedomList p ON p.FormName = a.FormName
GO
CREATE VIEW vPdm_RoleList AS
SELECT 'tree.nodes[''0_' + RoleCode + '''] = ''text:' + isnull(RoleName, RoleCode)
	+ ';url:QueryRolePopedom.aspx?pID=' + RoleCode + '&pDisplayType=1;'';' AS TreeView
FROM Pdm_RoleList
GO
CREATE VIEW vPdm_UserID AS
SELECT 'tree.nodes[''' + CASE WHEN ParentID = '0' THEN '0' ELSE 'D' + ParentID END + '_D' + DeptID
	+ '''] = ''text:' + DeptName + ';'';' AS TreeView
FROM Base_Department
UNION ALL
SELECT 'tree.nodes[''D' + isnull(DepartNo, '') + '_U' + UserID + '''] = ''text:' + isnull(UserName, UserID)
	+ ';url:QueryUserPopedom.aspx?pID=' + UserID + '&pDisplayType=1;'';'
FROM Pdm_UserID
GO
CREATE VIEW vPdm_DictTree AS
SELECT 'tree.nodes[''0_' + DictID + '''] = ''text:' + DictName + ';url:QueryDicts.aspx?pID=' + DictID + ';'';' AS TreeView
FROM Base_DictClass
GO
CREATE VIEW vPdm_DeptTree AS
SELECT 'tree.nodes[''' + ParentID + '_' + DeptID + '''] = ''text:' + DeptName
	+ ';url:QueryDepts.aspx?pID=' + DeptID + ';'';' AS TreeView
FROM Base_Department
GO
CREATE VIEW vFile_DocTree AS
SELECT 'tree.nodes[''0_' + DocID + '''] = ''text:' + isnull(Title, DocID)
	+ ';url:QueryCommFile.aspx?pType=1&pID=' + DocID + ';'';' AS TreeView, ReadDept, Auditer
FROM File_DocDataBase
UNION ALL
SELECT 'tree.nodes[''' + CASE WHEN ParentID = '0' THEN DocID ELSE ParentID END + '_' + DirID
	+ '''] = ''text:' + isnull(DirName, DirID) + ';url:QueryCommFile.aspx?pType=2&pID=' + DirID + ';'';',
	ReadDept, Auditer
FROM File_DocDir
GO
CREATE VIEW vFile_UserTree AS
SELECT UserID, 'tree.nodes[''' + ParentID + '_' + DirID + '''] = ''text:' + isnull(DirName, DirID)
	+ ';url:QueryUserFile.aspx?pID=' + DirID + ';'';' AS TreeView
FROM File_UserDir
GO
CREATE VIEW vFile_DocFiles AS
SELECT f.*, d.ReadDept, d.Auditer
FROM File_DocFiles f, File_DocDir d
WHERE d.DirID = f.DirID
GO

-- Paging: one result set, the rows of page @CurPage (1-based). @Condition has no WHERE and may be blank;
-- @Order is a whole tail clause (" order by X [Desc]" or " group by ModulName").

CREATE PROCEDURE Page_Pagination
	@TableName nvarchar(30),
	@PageSize int,
	@CurPage int,
	@KeyField nvarchar(30),
	@KeyAscDesc nvarchar(4),
	@Fields nvarchar(500),
	@Condition nvarchar(500),
	@Order nvarchar(50)
AS
DECLARE @Where nvarchar(520), @And nvarchar(520), @Key nvarchar(500), @Tail nvarchar(600),
	@Inner nvarchar(600), @Sql nvarchar(4000)
SET @Condition = isnull(@Condition, '')
WHILE len(@Condition) > 0 AND left(@Condition, 1) = ' '
	SET @Condition = substring(@Condition, 2, 500)
IF len(@Condition) = 0
BEGIN
	SET @Where = ''
	SET @And = ''
END
ELSE
BEGIN
	SET @Where = ' where (' + @Condition + ')'
	SET @And = ' and (' + @Condition + ')'
END
SET @Tail = isnull(@Order, '')
IF charindex('group by', @Tail) > 0
BEGIN
	SET @Key = @Fields
	SET @Tail = @Tail + ' order by ' + @Fields
	SET @Inner = @Tail
END
ELSE
BEGIN
	SET @Key = @KeyField
	SET @Inner = ' order by ' + @KeyField + ' ' + isnull(@KeyAscDesc, '')
END
IF isnull(@CurPage, 1) <= 1
	SET @Sql = 'select top ' + cast(@PageSize AS varchar(10)) + ' ' + @Fields + ' from ' + @TableName
		+ @Where + ' ' + @Tail
ELSE
	SET @Sql = 'select top ' + cast(@PageSize AS varchar(10)) + ' ' + @Fields + ' from ' + @TableName
		+ ' where ' + @Key + ' not in (select top ' + cast((@CurPage - 1) * @PageSize AS varchar(10)) + ' ' + @Key
		+ ' from ' + @TableName + @Where + @Inner + ')' + @And + ' ' + @Tail
exec(@Sql)
GO
-- @ViewName is a view name or a whole SELECT; a SELECT is paged as a derived table.
CREATE PROCEDURE Page_ViewPagination
	@ViewName nvarchar(500),
	@PageSize int,
	@CurPage int,
	@KeyField nvarchar(30),
	@KeyAscDesc nvarchar(4),
	@Fields nvarchar(500),
	@Condition nvarchar(500),
	@Order nvarchar(50)
AS
DECLARE @From nvarchar(520), @InnerFrom nvarchar(520), @Where nvarchar(520), @And nvarchar(520),
	@Sql nvarchar(4000)
IF charindex('select', @ViewName) > 0
BEGIN
	SET @From = '(' + @ViewName + ') a'
	SET @InnerFrom = '(' + @ViewName + ') b'
END
ELSE
BEGIN
	SET @From = @ViewName
	SET @InnerFrom = @ViewName
END
SET @Condition = isnull(@Condition, '')
WHILE len(@Condition) > 0 AND left(@Condition, 1) = ' '
	SET @Condition = substring(@Condition, 2, 500)
IF len(@Condition) = 0
BEGIN
	SET @Where = ''
	SET @And = ''
END
ELSE
BEGIN
	SET @Where = ' where (' + @Condition + ')'
	SET @And = ' and (' + @Condition + ')'
END
IF isnull(@CurPage, 1) <= 1
	SET @Sql = 'select top ' + cast(@PageSize AS varchar(10)) + ' ' + @Fields + ' from ' + @From
		+ @Where + ' ' + isnull(@Order, '')
ELSE
	SET @Sql = 'select top ' + cast(@PageSize AS varchar(10)) + ' ' + @Fields + ' from ' + @From
		+ ' where ' + @KeyField + ' not in (select top ' + cast((@CurPage - 1) * @PageSize AS varchar(10)) + ' '
		+ @KeyField + ' from ' + @InnerFrom + @Where + ' order by ' + @KeyField + ' ' + isnull(@KeyAscDesc, '')
		+ ')' + @And + ' ' + isnull(@Order, '')
exec(@Sql)
GO
-- Next free child MenuID under the 3-character folder @sCode: @sCode + 2 digits.
CREATE PROCEDURE Pdm_GetMenuID
	@sCode varchar(3),
	@Returns varchar(5) OUTPUT
AS
DECLARE @Max int
SELECT @Max = max(cast(right(MenuID, 2) AS int)) FROM Pdm_MenuTree WHERE ParentID = @sCode
SET @Returns = @sCode + right('0' + cast(isnull(@Max, 0) + 1 AS varchar(10)), 2)
GO
-- Next free 3-character user SysID.
CREATE PROCEDURE Pdm_GetUserSysID
	@Returns varchar(3) OUTPUT
AS
DECLARE @Max int
SELECT @Max = max(cast(SysID AS int)) FROM Pdm_UserID
SET @Returns = right('00' + cast(isnull(@Max, 0) + 1 AS varchar(10)), 3)
GO
-- Comma list of codes in, comma list of names out ('' for an empty list; unknown codes are skipped).
CREATE PROCEDURE Sys_GetDeptName
	@sCode varchar(90),
	@Returns varchar(400) OUTPUT
AS
DECLARE @List varchar(100), @Code varchar(90), @Name nvarchar(50), @Pos int
SET @Returns = ''
SET @List = isnull(@sCode, '') + ','
SET @Pos = charindex(',', @List)
WHILE @Pos > 0
BEGIN
	SET @Code = left(@List, @Pos - 1)
	SET @List = substring(@List, @Pos + 1, 100)
	SET @Name = NULL
	SELECT @Name = DeptName FROM Base_Department WHERE DeptID = @Code
	IF @Name IS NOT NULL
	BEGIN
		IF len(@Returns) > 0
			SET @Returns = @Returns + ','
		SET @Returns = @Returns + @Name
	END
	SET @Pos = charindex(',', @List)
END
GO
CREATE PROCEDURE Sys_GetRoleName
	@sCode varchar(60),
	@Returns varchar(250) OUTPUT
AS
DECLARE @List varchar(70), @Code varchar(60), @Name nvarchar(50), @Pos int
SET @Returns = ''
SET @List = isnull(@sCode, '') + ','
SET @Pos = charindex(',', @List)
WHILE @Pos > 0
BEGIN
	SET @Code = left(@List, @Pos - 1)
	SET @List = substring(@List, @Pos + 1, 70)
	SET @Name = NULL
	SELECT @Name = RoleName FROM Pdm_RoleList WHERE RoleCode = @Code
	IF @Name IS NOT NULL
	BEGIN
		IF len(@Returns) > 0
			SET @Returns = @Returns + ','
		SET @Returns = @Returns + @Name
	END
	SET @Pos = charindex(',', @List)
END
GO
-- @sCode is a comma list of UserIDs (Auditer, share lists).
CREATE PROCEDURE Sys_GetUserName
	@sCode varchar(400),
	@Returns varchar(2000) OUTPUT
AS
DECLARE @List varchar(410), @Code varchar(400), @Name nvarchar(50), @Pos int
SET @Returns = ''
SET @List = isnull(@sCode, '') + ','
SET @Pos = charindex(',', @List)
WHILE @Pos > 0
BEGIN
	SET @Code = left(@List, @Pos - 1)
	SET @List = substring(@List, @Pos + 1, 410)
	SET @Name = NULL
	SELECT @Name = UserName FROM Pdm_UserID WHERE UserID = @Code
	IF @Name IS NOT NULL
	BEGIN
		IF len(@Returns) > 0
			SET @Returns = @Returns + ','
		SET @Returns = @Returns + @Name
	END
	SET @Pos = charindex(',', @List)
END
GO
-- Folder path of a library folder: the names of @sCode's prefixes (2 characters a level) joined with '/'.
CREATE PROCEDURE File_GetDocDirName
	@sCode varchar(10),
	@Returns varchar(250) OUTPUT
AS
DECLARE @i int, @Name nvarchar(50)
SET @Returns = ''
SET @i = 2
WHILE @i <= len(isnull(@sCode, ''))
BEGIN
	SET @Name = NULL
	SELECT @Name = DirName FROM File_DocDir WHERE DirID = left(@sCode, @i)
	IF @Name IS NOT NULL
	BEGIN
		IF len(@Returns) > 0
			SET @Returns = @Returns + '/'
		SET @Returns = @Returns + @Name
	END
	SET @i = @i + 2
END
GO
CREATE PROCEDURE File_GetUserDirName
	@sCode varchar(10),
	@Returns varchar(250) OUTPUT
AS
DECLARE @i int, @Name nvarchar(50)
SET @Returns = ''
SET @i = 2
WHILE @i <= len(isnull(@sCode, ''))
BEGIN
	SET @Name = NULL
	SELECT @Name = DirName FROM File_UserDir WHERE DirID = left(@sCode, @i)
	IF @Name IS NOT NULL
	BEGIN
		IF len(@Returns) > 0
			SET @Returns = @Returns + '/'
		SET @Returns = @Returns + @Name
	END
	SET @i = @i + 2
END
GO
-- For each personal file in the comma list @FileID, replace its share row; blank lists are stored as NULL.
CREATE PROCEDURE File_SetShareUserFiles
	@FileID varchar(100),
	@DeptID varchar(90),
	@RoleCode varchar(60),
	@UserID varchar(400)
AS
DECLARE @List varchar(110), @ID varchar(100), @Pos int
IF len(isnull(@DeptID, '')) = 0
	SET @DeptID = NULL
IF len(isnull(@RoleCode, '')) = 0
	SET @RoleCode = NULL
IF len(isnull(@UserID, '')) = 0
	SET @UserID = NULL
SET @List = isnull(@FileID, '') + ','
SET @Pos = charindex(',', @List)
WHILE @Pos > 0
BEGIN
	SET @ID = left(@List, @Pos - 1)
	SET @List = substring(@List, @Pos + 1, 110)
	IF len(@ID) > 0
	BEGIN
		DELETE FROM File_UserShareFiles WHERE FileID = cast(@ID AS int)
		INSERT INTO File_UserShareFiles (FileID, DeptID, RoleCode, UserID)
		VALUES (cast(@ID AS int), @DeptID, @RoleCode, @UserID)
	END
	SET @Pos = charindex(',', @List)
END
GO

-- Seed rows.

INSERT INTO Base_Department (DeptID, DeptName, ParentID, Remarks) VALUES ('01', '本公司', '0', '')
INSERT INTO Base_Department (DeptID, DeptName, ParentID, Remarks) VALUES ('11', '办公室', '01', '')
INSERT INTO Base_Department (DeptID, DeptName, ParentID, Remarks) VALUES ('12', '业务部', '01', '')

INSERT INTO Base_DictClass (DictID, DictName) VALUES ('01', '文档类型')
INSERT INTO Base_DictClass (DictID, DictName) VALUES ('02', '职务')
INSERT INTO Base_Dictionary (DictName, Code, Name, Flag, Remarks) VALUES ('文档类型', '11', '需审核文档', 2, '上传后须审核')
INSERT INTO Base_Dictionary (DictName, Code, Name, Flag, Remarks) VALUES ('文档类型', '12', '公开文档', 2, '上传后即可阅读')
INSERT INTO Base_Dictionary (DictName, Code, Name, Flag, Remarks) VALUES ('职务', '01', '经理', 0, '')
INSERT INTO Base_Dictionary (DictName, Code, Name, Flag, Remarks) VALUES ('职务', '02', '职员', 0, '')

INSERT INTO Pdm_RoleList (RoleCode, RoleName, Remarks) VALUES ('JS01', '系统管理员', '管理全部功能')
INSERT INTO Pdm_RoleList (RoleCode, RoleName, Remarks) VALUES ('JS02', '普通用户', '桌面与文档')

INSERT INTO Pdm_UserID (UserID, SysID, UserName, DepartNo, DepartName, PositionNo, PositionName, Enable, PassWord, Remarks)
VALUES ('ADMINSYS', '001', '系统管理员', '11', '办公室', '01', '经理', 1, 'admin', '')
INSERT INTO Pdm_UserID (UserID, SysID, UserName, DepartNo, DepartName, PositionNo, PositionName, Enable, PassWord, Remarks)
VALUES ('USER01', '002', '普通用户', '12', '业务部', '02', '职员', 1, 'user', '')
INSERT INTO Pdm_UserRoles (UserID, RoleCode) VALUES ('ADMINSYS', 'JS01')
INSERT INTO Pdm_UserRoles (UserID, RoleCode) VALUES ('USER01', 'JS02')

INSERT INTO File_Config (RoleCode, RoleName, UpLoadComm, UpLoadUser, UserSpace, FileSize) VALUES ('JS01', '系统管理员', 'true', 'true', 100, 2)
INSERT INTO File_Config (RoleCode, RoleName, UpLoadComm, UpLoadUser, UserSpace, FileSize) VALUES ('JS02', '普通用户', 'true', 'true', 100, 2)

INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('001', '系统管理', '0', '1', '', '', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('00101', '部门管理', '001', '2', '../Popedom/DeptMain.aspx', '../Popedom/QueryDepts.aspx', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('00102', '用户管理', '001', '2', '../Popedom/UserMain.aspx', '../Popedom/QueryUserPopedom.aspx', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('00103', '角色管理', '001', '2', '../Popedom/RoleMain.aspx', '../Popedom/QueryRolePopedom.aspx', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('00104', '屏幕按钮', '001', '2', '../Popedom/PopedmMain.aspx', '../Popedom/PopedomList.aspx', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('00105', '菜单管理', '001', '2', '../Popedom/QueryMenus.aspx', '../Popedom/QueryMenus.aspx', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('00106', '数据字典', '001', '2', '../Popedom/DictsMain.aspx', '../Popedom/QueryDicts.aspx', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('00107', '在线用户', '001', '2', '../Popedom/ShowOnlines.aspx', '../Popedom/ShowOnlines.aspx', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('00108', '文档设置', '001', '2', '../../FileManage/QueryFileOption.aspx', '../../FileManage/QueryFileOption.aspx', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('002', '文档管理', '0', '1', '', '', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('00201', '企业文档', '002', '2', '../../FileManage/CommFile.aspx', '../../FileManage/CommFile.aspx', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('00202', '个人文档', '002', '2', '../../FileManage/UsersFile.aspx', '../../FileManage/UsersFile.aspx', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('00203', '共享文档', '002', '2', '../../FileManage/QueryUserShareFiles.aspx', '../../FileManage/QueryUserShareFiles.aspx', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('00204', '文档查询', '002', '2', '../../FileManage/QueryFiles.aspx', '../../FileManage/QueryFiles.aspx', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('003', '个人设置', '0', '1', '', '', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('00301', '我的桌面', '003', '2', 'DeskMain.aspx', 'DeskMain.aspx', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('00302', '修改密码', '003', '2', '../CommForm/frmChangePw.aspx', '../CommForm/frmChangePw.aspx', '')
INSERT INTO Pdm_MenuTree (MenuID, Context, ParentID, Depth, URL, FormName, Img) VALUES ('00303', '关于系统', '003', '2', '../CommForm/About.aspx', '../CommForm/About.aspx', '')

INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS01', '00101', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS01', '00102', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS01', '00103', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS01', '00104', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS01', '00105', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS01', '00106', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS01', '00107', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS01', '00108', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS01', '00201', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS01', '00202', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS01', '00203', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS01', '00204', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS01', '00301', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS01', '00302', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS01', '00303', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS02', '00201', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS02', '00202', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS02', '00203', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS02', '00204', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS02', '00301', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS02', '00302', '√')
INSERT INTO Pdm_RoleMenu (RoleCode, MenuID, Visible) VALUES ('JS02', '00303', '√')

-- Screens and their buttons. ActionCode n is the CommandArgument of the page's button(s) named in Remarks;
-- Property position 0 is the screen itself, position n the n-th button ('0' allowed, '1' disabled, '2' hidden).
INSERT INTO Pdm_PopedomList (FormName, FormCaption, ModulName, Remarks) VALUES ('../Popedom/QueryDepts.aspx', '部门管理', '系统管理', '')
INSERT INTO Pdm_PopedomList (FormName, FormCaption, ModulName, Remarks) VALUES ('../Popedom/QueryUserPopedom.aspx', '用户管理', '系统管理', '')
INSERT INTO Pdm_PopedomList (FormName, FormCaption, ModulName, Remarks) VALUES ('../Popedom/QueryRolePopedom.aspx', '角色管理', '系统管理', '')
INSERT INTO Pdm_PopedomList (FormName, FormCaption, ModulName, Remarks) VALUES ('../Popedom/PopedomList.aspx', '屏幕按钮', '系统管理', '')
INSERT INTO Pdm_PopedomList (FormName, FormCaption, ModulName, Remarks) VALUES ('../Popedom/QueryMenus.aspx', '菜单管理', '系统管理', '')
INSERT INTO Pdm_PopedomList (FormName, FormCaption, ModulName, Remarks) VALUES ('../Popedom/QueryDicts.aspx', '数据字典', '系统管理', '')

INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryDepts.aspx', '1', '增加部门', 'Btn_Add')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryDepts.aspx', '2', '删除部门', 'Btn_Del')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryDepts.aspx', '3', '修改部门', 'Btn_Mod')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryUserPopedom.aspx', '1', '增加用户', 'Btn_AddUser')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryUserPopedom.aspx', '2', '删除用户', 'Btn_DelUser Btn_DelUser1')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryUserPopedom.aspx', '3', '修改用户', 'Btn_ModUser Btn_ModUser1')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryUserPopedom.aspx', '4', '增加附加权限', 'Btn_AddPdm')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryUserPopedom.aspx', '5', '删除附加权限', 'Btn_DelPdm')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryUserPopedom.aspx', '6', '修改附加权限', 'Btn_ModPdm')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryUserPopedom.aspx', '7', '增加附加菜单', 'Btn_TreeAdd')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryUserPopedom.aspx', '8', '删除附加菜单', 'Btn_TreeDel')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryUserPopedom.aspx', '9', '修改附加菜单', 'Btn_TreeMod')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryRolePopedom.aspx', '1', '增加角色', 'Btn_AddRole')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryRolePopedom.aspx', '2', '删除角色', 'Btn_DelRole Btn_DelRole1')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryRolePopedom.aspx', '3', '修改角色', 'Btn_ModRole Btn_ModRole1')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryRolePopedom.aspx', '4', '增加角色权限', 'Btn_AddPdm')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryRolePopedom.aspx', '5', '删除角色权限', 'Btn_DelPdm')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryRolePopedom.aspx', '6', '修改角色权限', 'Btn_ModPdm')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryRolePopedom.aspx', '7', '增加角色菜单', 'Btn_AddMenu')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryRolePopedom.aspx', '8', '删除角色菜单', 'Btn_DelMenu')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryRolePopedom.aspx', '9', '修改角色菜单', 'Btn_ModMenu')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/PopedomList.aspx', '1', '增加屏幕', 'Btn_AddPdm')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/PopedomList.aspx', '2', '删除屏幕', 'Btn_DelPdm Btn_DelPdm1')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/PopedomList.aspx', '3', '修改屏幕', 'Btn_ModPdm Btn_ModPdm1')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/PopedomList.aspx', '4', '增加按钮', 'Btn_AddBtn')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/PopedomList.aspx', '5', '删除按钮', 'Btn_delBtn')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/PopedomList.aspx', '6', '修改按钮', 'Btn_ModBtn')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryMenus.aspx', '1', '增加菜单', 'Btn_Add')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryMenus.aspx', '2', '删除菜单', 'Btn_Del')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryMenus.aspx', '3', '修改菜单', 'Btn_Mod')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryDicts.aspx', '1', '增加字典', 'Btn_Add')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryDicts.aspx', '2', '删除字典', 'Btn_Del')
INSERT INTO Pdm_ActionList (FormName, ActionCode, ActionCaption, Remarks) VALUES ('../Popedom/QueryDicts.aspx', '3', '修改字典', 'Btn_Mod')

INSERT INTO Pdm_RolePopedom (RoleCode, FormName, FormCaption, Property) VALUES ('JS01', '../Popedom/QueryDepts.aspx', '部门管理', '00000000000000000000000000000000000000000')
INSERT INTO Pdm_RolePopedom (RoleCode, FormName, FormCaption, Property) VALUES ('JS01', '../Popedom/QueryUserPopedom.aspx', '用户管理', '00000000000000000000000000000000000000000')
INSERT INTO Pdm_RolePopedom (RoleCode, FormName, FormCaption, Property) VALUES ('JS01', '../Popedom/QueryRolePopedom.aspx', '角色管理', '00000000000000000000000000000000000000000')
INSERT INTO Pdm_RolePopedom (RoleCode, FormName, FormCaption, Property) VALUES ('JS01', '../Popedom/PopedomList.aspx', '屏幕按钮', '00000000000000000000000000000000000000000')
INSERT INTO Pdm_RolePopedom (RoleCode, FormName, FormCaption, Property) VALUES ('JS01', '../Popedom/QueryMenus.aspx', '菜单管理', '00000000000000000000000000000000000000000')
INSERT INTO Pdm_RolePopedom (RoleCode, FormName, FormCaption, Property) VALUES ('JS01', '../Popedom/QueryDicts.aspx', '数据字典', '00000000000000000000000000000000000000000')
GO
