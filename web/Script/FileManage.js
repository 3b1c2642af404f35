// The site's shared script functions, for the functions that the code-behind emits or expects.

// Login (FrmLogin): opens the desktop in this window; with isClose = 1 in a new one, closing the login window.
function OpenNewAndColseParent(isClose) {
	var desk = '../ComForm/index.aspx';
	if (isClose == 1 && window.open(desk, '_blank')) {
		window.close();
	} else {
		window.top.location.href = new URL(desk, location.href).href;
	}
}

// Desktop (DeskMain): a library document's or a personal file's details, in a window of their own.
function ShowDocFileDetail(id) {
	window.open('../../FileManage/ShowDocFileDetail.aspx?pSysID=' + encodeURIComponent(id), 'DocFileDetail',
		'width=760,height=560,scrollbars=yes,resizable=yes');
}
function ShowUserFileDetail(id) {
	window.open('../../FileManage/ShowUserFileDetail.aspx?pSysID=' + encodeURIComponent(id), 'UserFileDetail',
		'width=760,height=560,scrollbars=yes,resizable=yes');
}
