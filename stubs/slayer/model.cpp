// Stands in for slayer.dll, the native NVivo engine (no real engine can be had here).
// Model helpers shared by the exports: object kinds, naming rules, removal, and the result structs
// that many calls repeat (business objects, node and classification structs, coding references).
#include "slayer.h"

bool isSource(int t) { return t == T_DOCUMENT || t == T_MEMO || t == T_EXTERNAL || t == T_AUDIO || t == T_VIDEO || t == 33 || t == T_PDF || t == T_DATASET; }
bool isNode(int t) { return t == T_NODE || t == T_RESULTNODE; }
bool isClassification(int t) { return t == T_SRCCLASS || t == T_NODECLASS; }
static int kind(int t) { return isSource(t) ? 1000 : isNode(t) ? 1001 : t == T_SEARCHFOLDER ? T_FOLDER : t; }

string user(Project& p)
{
	Obj* u = p.get(p.prop("user"));
	return u ? u->x("initials") : "";
}

std::vector<Obj*> children(Project& p, const string& parent, const std::function<bool(const Obj&)>& pred)
{
	std::vector<Obj*> o;
	for (auto& e : p.s.objs)
		if (e.second.parent == parent && e.first != parent && (!pred || pred(e.second))) o.push_back(&e.second);
	return o;
}

static bool nameTaken(Project& p, const Obj& o, const string& name)
{
	for (Obj* s : children(p, o.parent))
		if (s->id != o.id && s->name == name && kind(s->type) == kind(o.type)) return true;
	return false;
}

int create(Ctx& c, Obj& o, bool absoluteName)
{
	if (absoluteName)
	{
		// "A\B\name": the leading parts name existing containers below the given parent
		size_t cut;
		while ((cut = o.name.find('\\')) != string::npos)
		{
			string part = o.name.substr(0, cut);
			o.name = o.name.substr(cut + 1);
			auto hit = children(P, o.parent, [&](const Obj& s) { return s.name == part; });
			if (hit.empty()) return E_NOSUCH;
			o.parent = hit[0]->id;
			if (!isNode(hit[0]->type)) o.owner = hit[0]->id;
		}
	}
	if (o.name.empty()) return E_EMPTY;
	if (!o.parent.empty() && !P.get(o.parent)) return E_NOSUCH;
	if (nameTaken(P, o, o.name)) return E_NOTUNIQUE;
	if (o.id.empty()) o.id = newGuid();
	if (P.get(o.id)) return E_FAILED;
	o.created = o.modified = nowMs();
	o.createdBy = o.modifiedBy = user(P);
	P.change();
	P.s.objs[o.id] = o;
	P.touch(o.id, F_CREATE);
	return E_OK;
}

int rename(Ctx& c, Obj& o, const string& name, const string& desc, bool setDesc)
{
	if (name.empty()) return E_EMPTY;
	if (nameTaken(P, o, name)) return E_NOTUNIQUE;
	string id = o.id;
	P.change();
	Obj& n = P.s.objs[id];
	n.name = name;
	if (setDesc) n.desc = desc;
	n.modified = nowMs();
	n.modifiedBy = user(P);
	P.touch(id, F_PROPS);
	return E_OK;
}

void removeObj(Project& p, const string& id)
{
	Strs doomed;
	for (auto& e : p.s.objs)
		if (e.second.parent == id || e.second.x("target") == id) doomed.push_back(e.first);
	for (auto& d : doomed) if (p.get(d)) removeObj(p, d);
	p.touch(id, F_DESTROY);
	p.s.objs.erase(id);
	std::vector<Ref> keep;
	for (auto& r : p.s.refs) if (r.node != id && r.source != id) keep.push_back(r);
	p.s.refs = keep;
	for (auto& e : p.s.objs)
		for (auto it = e.second.ext.begin(); it != e.second.ext.end();)
			it = it->second == id && (it->first == "memo" || it->first == "classification" || it->first.rfind("av:", 0) == 0) ? e.second.ext.erase(it) : std::next(it);
}

string folderPath(Project& p, const string& id)
{
	string path;
	for (Obj* o = p.get(id); o; o = o->parent.empty() || o->parent == o->id ? nullptr : p.get(o->parent))
		path = o->name + (path.empty() ? "" : "\\" + path);
	return path;
}

std::u16string text16(const Obj& o) { return u8to16(o.content); }

string slice(const Obj& o, int start, int length)
{
	std::u16string t = text16(o);
	if (start < 0) start = 0;
	if (start > (int)t.size()) return "";
	t = t.substr(start, length < 0 ? std::u16string::npos : (size_t)length);
	return u16to8(t.c_str());
}

int refCount(Project& p, const string& id, bool node, std::set<string>* others)
{
	int n = 0;
	for (auto& r : p.s.refs)
		if ((node ? r.node : r.source) == id) { n++; if (others) others->insert(node ? r.source : r.node); }
	return n;
}

void* boid(Project& p, const string& id) { return W(&p).s16(id).u64(0).done(); }

void* boStruct(Project& p, const Obj& o)
{
	void* ctx = dictStruct(p, {{"path", genStr(p, folderPath(p, o.id))}});
	return W(&p).s16(o.id).s16(o.name).i32(o.type).s16(o.createdBy).s16(o.modifiedBy).i64(o.created).i64(o.modified).s16(o.owner).ptr(ctx).done();
}

void* gpStruct(Project& p, const Obj& o)
{
	return W(&p).s16(o.id).s16(o.name).s16(o.desc).s16(o.createdBy).s16(o.modifiedBy).i64(o.created).i64(o.modified).done();
}

void* itemGp(Project& p, const Obj& o) { return W(&p).s16(o.name).s16(o.desc).s16(o.owner).done(); }

void* nodeStruct(Project& p, const Obj& o)
{
	Obj* parent = p.get(o.parent);
	return W(&p).ptr(itemGp(p, o)).s16(parent && isNode(parent->type) ? parent->id : "").i32(o.x("aggregate") == "1").done();
}

void* assignedClass(Project& p, const Obj& o)
{
	Obj* cls = p.get(o.x("classification"));
	std::vector<void*> values;
	if (cls)
		for (Obj* a : children(p, cls->id, [](const Obj& s) { return s.type == T_ATTRIBUTE; }))
		{
			Obj* v = p.get(o.x("av:" + a->id));
			values.push_back(W(&p).s16(a->id).s16(a->name).i32((int)stoi64(a->x("order"))).s16(v ? v->id : "").s16(v ? v->name : "").done());
		}
	return W(&p).s16(cls ? cls->id : "").s16(cls ? cls->name : "").ptr(arr(p, values)).done();
}

void* rangeStruct(Project& p, const Ref& r) { return W(&p).i32(r.start).i32(r.length).i32(0).i32(0).i32(0).i32(0).done(); }

void* refRangeId(Project& p, const Ref& r)
{
	return W(&p).ptr(boid(p, r.id)).i32(r.type).ptr(boid(p, r.source)).ptr(boid(p, r.node)).ptr(rangeStruct(p, r)).i64(r.created).done();
}

// the rows of a delimited text, a field in the quote character holding separators, line breaks and doubled quotes
std::vector<Strs> delimited(const string& text, char sep, char quote)
{
	std::vector<Strs> rows(1, Strs(1));
	bool quoted = false;
	for (size_t i = 0; i < text.size(); i++)
	{
		char ch = text[i];
		if (quote && ch == quote && (quoted || rows.back().back().empty())) { if (quoted && i + 1 < text.size() && text[i + 1] == quote) rows.back().back() += text[++i]; else quoted = !quoted; }
		else if (quoted || (ch != sep && ch != '\n' && ch != '\r')) rows.back().back() += ch;
		else if (ch == sep) rows.back().emplace_back();
		else if (ch == '\n') rows.emplace_back(1);
	}
	while (!rows.empty() && rows.back().size() == 1 && rows.back()[0].empty()) rows.pop_back();
	return rows;
}

#pragma region structs kept as text

static const char* closing(const char* sp)
{
	for (int depth = 1; *sp; sp++)
	{
		if (*sp == '[' || *sp == '{') depth++;
		else if ((*sp == ']' || *sp == '}') && --depth == 0) return sp + 1;
	}
	return sp;
}

static void enc(const char* sp, const char* end, R& r, Strs& out)
{
	while (sp < end && *sp != ']' && *sp != '}')
	{
		char t = *sp++;
		switch (t)
		{
			case 'i': out.push_back(itos(r.i32())); break;
			case 'b': out.push_back(itos(r.u8())); break;
			case 'q': out.push_back(itos(r.i64())); break;
			case 'u': out.push_back(itos((int64_t)r.get<uint64_t>())); break;
			case 'd': { double v = r.f64(); int64_t bits; memcpy(&bits, &v, 8); out.push_back(itos(bits)); break; }
			case 'w': out.push_back(r.s16()); break;
			case 'a': out.push_back(r.s8()); break;
			case 'S': { Strs v = strs(r.ptr()); out.push_back(itos(v.size())); out.insert(out.end(), v.begin(), v.end()); break; }
			case 'I': { auto v = ints(r.ptr()); out.push_back(itos(v.size())); for (int x : v) out.push_back(itos(x)); break; }
			case '[': { const char* e = closing(sp); R sub(r.ptr()); enc(sp, e, sub, out); sp = e; break; }
			case '{':
			{
				const char* e = closing(sp);
				std::vector<const void*> items;
				each(r.ptr(), [&](const void* it) { items.push_back(it); });
				out.push_back(itos(items.size()));
				for (auto it : items) { R sub(it); enc(sp, e, sub, out); }
				sp = e;
				break;
			}
		}
	}
}

static void dec(Project& p, const char* sp, const char* end, const Strs& in, size_t& k, W& w)
{
	auto next = [&]() -> string { return k < in.size() ? in[k++] : ""; };
	while (sp < end && *sp != ']' && *sp != '}')
	{
		char t = *sp++;
		switch (t)
		{
			case 'i': w.i32((int32_t)stoi64(next())); break;
			case 'b': w.u8((uint8_t)stoi64(next())); break;
			case 'q': w.i64(stoi64(next())); break;
			case 'u': w.u64((uint64_t)stoi64(next())); break;
			case 'd': { int64_t bits = stoi64(next()); double v; memcpy(&v, &bits, 8); w.f64(v); break; }
			case 'w': w.s16(next()); break;
			case 'a': w.s8(next()); break;
			case 'S': { Strs v((size_t)stoi64(next())); for (auto& s : v) s = next(); w.ptr(sarr(p, v)); break; }
			case 'I':
			{
				int n = (int)stoi64(next());
				int32_t* a = (int32_t*)p.alloc(n * 4);
				for (int i = 0; i < n; i++) a[i] = (int32_t)stoi64(next());
				w.ptr(W(&p).ptr(a).i32(n).done());
				break;
			}
			case '[': { const char* e = closing(sp); W sub(&p); dec(p, sp, e, in, k, sub); w.ptr(sub.done(8)); sp = e; break; }
			case '{':
			{
				const char* e = closing(sp);
				int n = (int)stoi64(next());
				std::vector<void*> items;
				for (int i = 0; i < n; i++) { W sub(&p); dec(p, sp, e, in, k, sub); items.push_back(sub.done(8)); }
				w.ptr(arr(p, items));
				sp = e;
				break;
			}
		}
	}
}

string pack(const char* spec, const void* ptr)
{
	Strs out;
	R r(ptr);
	enc(spec, spec + strlen(spec), r, out);
	string s;
	for (auto& t : out) s += t + '\x1f';
	return s;
}

Strs tokens(const string& packed)
{
	Strs v;
	size_t a = 0, b;
	while ((b = packed.find('\x1f', a)) != string::npos) { v.push_back(packed.substr(a, b - a)); a = b + 1; }
	return v;
}

void* unpack(Project& p, const char* spec, const string& packed)
{
	Strs in = tokens(packed);
	size_t k = 0;
	W w(&p);
	dec(p, spec, spec + strlen(spec), in, k, w);
	return w.done(8);
}

#pragma endregion
