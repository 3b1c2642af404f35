// A small replacement for the client-side tree library this program used, written from its callers:
// var tree = new TreeView('tree'); tree.setIconPath(path); tree.nodes['<parent>_<id>'] = 'text:..;url:..;';
// tree.setTarget(frame); document.write(tree.toString()) gives a clickable tree whose folders open and close.
function TreeView(name) {
	this.name = name;
	this.nodes = {};
	this.iconPath = '';
	this.target = '';
	TreeView.all[name] = this;
}
TreeView.all = {};
TreeView.prototype.setIconPath = function (path) { this.iconPath = path; };
TreeView.prototype.setTarget = function (target) { this.target = target; };

TreeView.escape = function (s) {
	return String(s).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/"/g, '&quot;');
};

// Opens or closes the children of a node.
TreeView.toggle = function (id) {
	var box = document.getElementById(id + '_c'), sign = document.getElementById(id + '_s');
	var icon = document.getElementById(id + '_i'), tree = TreeView.all[id.substring(0, id.lastIndexOf('_'))];
	if (!box) return;
	var open = box.style.display == 'none';
	box.style.display = open ? '' : 'none';
	sign.innerHTML = open ? '[-]' : '[+]';
	if (icon && tree) icon.src = tree.iconPath + (open ? 'folderopen.gif' : 'folder.gif');
};

TreeView.prototype.toString = function () {
	var items = [], byId = {}, key, i;
	for (key in this.nodes) {
		if (!Object.prototype.hasOwnProperty.call(this.nodes, key)) continue;
		var cut = key.indexOf('_'), node = { parent: key.substring(0, cut), id: key.substring(cut + 1), kids: [] };
		var parts = String(this.nodes[key]).split(';');
		for (i = 0; i < parts.length; i++) {
			var colon = parts[i].indexOf(':');
			if (colon > 0) node[parts[i].substring(0, colon)] = parts[i].substring(colon + 1);
		}
		items.push(node);
		byId[node.id] = node;
	}
	var roots = [];
	for (i = 0; i < items.length; i++) {
		var parent = byId[items[i].parent];
		if (parent && parent !== items[i]) parent.kids.push(items[i]); else roots.push(items[i]);
	}
	var self = this, count = 0;
	function order(a, b) { return a.id < b.id ? -1 : a.id > b.id ? 1 : 0; }
	function draw(list, depth) {
		var html = '';
		list.sort(order);
		for (var j = 0; j < list.length; j++) {
			var n = list[j], id = self.name + '_' + (count++), open = depth < 2, hasKids = n.kids.length > 0;
			var text = TreeView.escape(n.text == null ? n.id : n.text);
			html += '<div style="white-space:nowrap">';
			html += hasKids ? '<a href="javascript:void(0)" id="' + id + '_s" onclick="TreeView.toggle(\'' + id + '\')"'
				+ ' style="text-decoration:none;font-family:monospace">' + (open ? '[-]' : '[+]') + '</a>'
				: '<span style="font-family:monospace">&nbsp;&nbsp;&nbsp;</span>';
			html += '<img id="' + id + '_i" src="' + TreeView.escape(self.iconPath + (hasKids ? (open ? 'folderopen.gif' : 'folder.gif') : 'page.gif'))
				+ '" width="16" height="16" border="0" align="absmiddle" alt="">';
			if (n.url) {
				var target = n.target || self.target;
				html += '<a href="' + TreeView.escape(n.url) + '"' + (target ? ' target="' + TreeView.escape(target) + '" onclick="return TreeView.go(this)"' : '') + '>' + text + '</a>';
			} else if (hasKids) {
				html += '<a href="javascript:void(0)" onclick="TreeView.toggle(\'' + id + '\')" style="text-decoration:none;color:inherit">' + text + '</a>';
			} else {
				html += '<span>' + text + '</span>';
			}
			if (hasKids)
				html += '<div id="' + id + '_c" style="margin-left:18px' + (open ? '' : ';display:none') + '">' + draw(n.kids, depth + 1) + '</div>';
			html += '</div>';
		}
		return html;
	}
	return '<div class="TreeView">' + draw(roots, 0) + '</div>';
};

// Browsers look a frame name up from the top window, and the desktop's work area is a 'mainframe'
// too: a link goes to the frame of its target's name beside the tree first.
TreeView.go = function (a) {
	var frame = parent != window ? parent.frames[a.target] : null;
	if (!frame) return true;
	frame.location.href = a.href;
	return false;
};
