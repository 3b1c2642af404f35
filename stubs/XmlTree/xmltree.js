// A small replacement for the XML tree widget this program used, written from its callers: the pickers load
// <tree id="0"><item text=".." id=".." im0=".." im1=".." im2=".."> ... </item></tree> (DeptTreeManage.aspx,
// UserTreeManage.aspx, FileManage/DocTreeManage.aspx, FileManage/UserTreeManage.aspx) and let the user pick items.
//
//   var tree = new XmlTree('box', 'check');   // element or its id; 'check' (check boxes), 'radio' (one) or 'none'
//   tree.cascade = true;                      // optional: checking an item checks the items under it
//   tree.pickable = function (node) { .. };   // optional: false leaves an item without a box
//   tree.onSelect = function (node) { .. };   // optional: called when an item's text is clicked
//   tree.load('DeptTreeManage.aspx', function () { tree.setChecked('11,12'); });
//   tree.getChecked()  -> the checked nodes (check boxes, or the chosen radio); tree.selected -> the last clicked node
//   tree.find(id)      -> a node
// A node is { id, text, im0, im1, im2, parent, children, box }; the image names are kept, no images are drawn.
function XmlTree(container, mode) {
	this.box = typeof container == 'string' ? document.getElementById(container) : container;
	this.mode = mode || 'none';
	this.name = 'xmltree' + (XmlTree.count = (XmlTree.count || 0) + 1);
	this.cascade = false;
	this.nodes = [];
	this.selected = null;
	this.onSelect = null;
	this.pickable = null;
}

XmlTree.prototype.load = function (url, done) {
	var self = this, req = new XMLHttpRequest();
	req.open('GET', url, true);
	req.onreadystatechange = function () {
		if (req.readyState != 4) return;
		var doc = new DOMParser().parseFromString(req.responseText, 'text/xml');
		var root = doc.documentElement;
		if (req.status != 200 || !root || root.nodeName != 'tree') {
			self.box.innerHTML = '<span style="color:red">树数据读取失败</span>';
			return;
		}
		self.nodes = [];
		self.box.innerHTML = '';
		self.box.appendChild(self.build(root, null));
		if (done) done();
	};
	req.send(null);
};

// The list of the <item> children of an XML element, with their own lists inside.
XmlTree.prototype.build = function (element, parent) {
	var list = document.createElement('div'), i;
	if (parent) list.style.marginLeft = '18px';
	for (i = 0; i < element.childNodes.length; i++) {
		var item = element.childNodes[i];
		if (item.nodeName != 'item') continue;
		var node = { id: item.getAttribute('id'), text: item.getAttribute('text'), im0: item.getAttribute('im0'),
			im1: item.getAttribute('im1'), im2: item.getAttribute('im2'), parent: parent, children: [], box: null };
		this.nodes.push(node);
		if (parent) parent.children.push(node);
		var row = document.createElement('div'), sign = document.createElement('span'), label = document.createElement('a');
		row.style.whiteSpace = 'nowrap';
		sign.style.fontFamily = 'monospace';
		sign.style.cursor = 'pointer';
		row.appendChild(sign);
		if ((this.mode == 'check' || this.mode == 'radio') && (!this.pickable || this.pickable(node))) {
			node.box = document.createElement('input');
			node.box.type = this.mode == 'check' ? 'checkbox' : 'radio';
			node.box.name = this.name;
			node.box.value = node.id;
			node.box.onclick = this.clicked(node);
			row.appendChild(node.box);
		}
		label.href = 'javascript:void(0)';
		label.appendChild(document.createTextNode(node.text == null ? node.id : node.text));
		label.onclick = this.chosen(node, label);
		row.appendChild(label);
		list.appendChild(row);
		var kids = this.build(item, node);
		if (node.children.length) {
			list.appendChild(kids);
			sign.innerHTML = '[-]';
			sign.onclick = XmlTree.toggle(sign, kids);
		} else {
			sign.innerHTML = '&nbsp;&nbsp;&nbsp;';
		}
	}
	return list;
};

XmlTree.toggle = function (sign, kids) {
	return function () {
		var open = kids.style.display == 'none';
		kids.style.display = open ? '' : 'none';
		sign.innerHTML = open ? '[-]' : '[+]';
	};
};

XmlTree.prototype.clicked = function (node) {
	var self = this;
	return function () {
		if (self.cascade && self.mode == 'check') self.checkUnder(node, node.box.checked);
	};
};

XmlTree.prototype.checkUnder = function (node, on) {
	for (var i = 0; i < node.children.length; i++) {
		if (node.children[i].box) node.children[i].box.checked = on;
		this.checkUnder(node.children[i], on);
	}
};

// Clicking an item's text selects it (bold) and, with boxes, ticks its box.
XmlTree.prototype.chosen = function (node, label) {
	var self = this;
	return function () {
		if (self.selected && self.selected.label) self.selected.label.style.fontWeight = '';
		self.selected = node;
		node.label = label;
		label.style.fontWeight = 'bold';
		if (node.box) {
			node.box.checked = self.mode == 'radio' ? true : !node.box.checked;
			self.clicked(node)();
		}
		if (self.onSelect) self.onSelect(node);
		return false;
	};
};

XmlTree.prototype.find = function (id) {
	for (var i = 0; i < this.nodes.length; i++)
		if (this.nodes[i].id == id) return this.nodes[i];
	return null;
};

// Ticks the items whose ids are in a comma list (or an array).
XmlTree.prototype.setChecked = function (ids) {
	var list = typeof ids == 'string' ? ids.split(',') : (ids || []);
	for (var i = 0; i < list.length; i++) {
		var node = this.find(list[i].replace(/^\s+|\s+$/g, ''));
		if (node && node.box) node.box.checked = true;
	}
};

XmlTree.prototype.getChecked = function () {
	var found = [];
	for (var i = 0; i < this.nodes.length; i++)
		if (this.nodes[i].box && this.nodes[i].box.checked) found.push(this.nodes[i]);
	return found;
};
