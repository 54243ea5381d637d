// Stands in for slayer.dll, the native NVivo engine (no real engine can be had here).
// Exports for the project (properties, settings, delete), folders and containers, shortcuts,
// permissions and passwords, logging, undo/redo/save, subscriptions and the test service.
#include "slayer.h"
#include <algorithm>
#include <atomic>
#include <chrono>
#include <thread>

#pragma region project properties and settings

static Strs defaultStopWords(int language)
{
	switch (language)
	{
		case 2: case 9: return {"a", "an", "and", "are", "as", "at", "be", "but", "by", "for", "from", "in", "is", "it", "of", "on", "or", "that", "the", "to", "was", "with"};
		case 1: return {"de", "het", "een", "en", "van", "in", "is", "op"};
		case 3: return {"le", "la", "les", "de", "des", "et", "un", "une", "est"};
		case 4: return {"der", "die", "das", "und", "ein", "eine", "ist", "zu"};
		case 5: case 8: return {"o", "a", "os", "as", "de", "e", "el", "la", "que", "y"};
		default: return {};
	}
}

static Strs lines(const string& v)
{
	Strs o;
	size_t a = 0, b;
	while (!v.empty() && (b = v.find('\n', a)) != string::npos) { o.push_back(v.substr(a, b - a)); a = b + 1; }
	if (a < v.size()) o.push_back(v.substr(a));
	return o;
}

static string joined(const Strs& v) { string o; for (auto& s : v) o += s + "\n"; return o; }

Strs stopWords(Project& p, int language)
{
	auto it = p.s.props.find("stop." + itos(language));
	return it == p.s.props.end() ? defaultStopWords(language) : lines(it->second);
}

EXPORT uint64_t nvGetProjectProperties_Async(void* pid, CB)
{
	RUN {
		std::vector<void*> users;
		for (auto& e : P.s.objs)
			if (e.second.type == 8) users.push_back(W(&P).s8(e.first).s8(e.second.name).s8(e.second.x("initials")).done());
		void* props = W(&P).ptr(boid(P, P.prop("id"))).s16(P.prop("title")).s16(P.prop("description")).ptr(arr(P, users))
			.i32(P.prop("embedSources") == "1").i32((int)stoi64(P.prop("embeddedFileSizeLimitBytes")))
			.s16(P.prop("unassignedLabel")).s16(P.prop("notApplicableLabel")).done();
		c.w.ptr(props);
		return 0;
	});
}

EXPORT uint64_t nvSetProjectProperties_Async(void* pid, const void* projectProperties, CB)
{
	RUN {
		R r(projectProperties);
		r.ptr();
		string title = r.s16(), desc = r.s16();
		const void* users = r.ptr();
		int embed = r.i32(), limit = r.i32();
		string unassigned = r.s16(), na = r.s16();
		if (title.empty()) return E_FAILED;
		P.change();
		P.prop("title") = title; P.prop("description") = desc;
		P.prop("embedSources") = embed ? "1" : "0"; P.prop("embeddedFileSizeLimitBytes") = itos(limit);
		P.prop("unassignedLabel") = unassigned; P.prop("notApplicableLabel") = na;
		each(users, [&](const void* u) {
			R ur(u);
			string id = ur.s8(), name = ur.s8(), initials = ur.s8();
			if (id.empty()) id = newGuid();
			Obj& o = P.s.objs[id];
			if (o.id.empty()) { o.id = id; o.type = 8; o.created = nowMs(); }
			o.name = name; o.ext["initials"] = initials; o.modified = nowMs();
		});
		return 0;
	});
}

EXPORT uint64_t nvGetProjectIdentifier_Async(void* pid, CB) { RUN { c.w.s16(P.prop("id")); return 0; }); }
EXPORT uint64_t nvGetProjectTitle_Async(void* pid, CB) { RUN { c.w.s16(P.prop("title")); return 0; }); }
EXPORT uint64_t nvGetResourceURL_Async(void* pid, CB) { RUN { c.w.s16(P.path); return 0; }); }

EXPORT uint64_t nvGetGuids_Async(void* pid, int32_t count, CB)
{
	RUN {
		if (count < 0) return E_FAILED;
		Strs ids;
		for (int i = 0; i < count; i++) ids.push_back(newGuid());
		c.w.ptr(sarr(P, ids));
		return 0;
	});
}

static uint64_t projectBytes(Project& p)
{
	uint64_t n = 0;
	for (auto& e : p.s.objs) { n += e.second.content.size() + e.second.name.size() + e.second.desc.size() + 64; for (auto& x : e.second.ext) n += x.first.size() + x.second.size(); }
	return n + p.s.refs.size() * 64;
}

// limits: the project's own setting when it has one, else the stand-in's limits (10 GB project, embedded file limit per item)
EXPORT uint64_t nvGetMaxProjectSize_Async(void* pid, CB) { RUN { string v = P.prop("option.maxProjectSize"); c.w.u64(v.empty() ? 10ULL << 30 : stoi64(v)); return 0; }); }
EXPORT uint64_t nvGetMaxItemSize_Async(void* pid, CB) { RUN { int64_t v = stoi64(P.prop("embeddedFileSizeLimitBytes")); c.w.u64(v > 0 ? v : 1ULL << 30); return 0; }); }
EXPORT uint64_t nvGetCurrentProjectSize_Async(void* pid, CB) { RUN { c.w.u64(projectBytes(P)); return 0; }); }
EXPORT uint64_t nvGetIndexLanguage_Async(void* pid, CB) { RUN { c.w.i32((int)stoi64(P.prop("indexLanguage"))); return 0; }); }

EXPORT uint64_t nvSetIndexLanguage_Async(void* pid, int32_t language, CB)
{
	RUN {
		if (language < 0 || language > 9) return E_FAILED;
		P.change();
		P.prop("indexLanguage") = itos(language);
		return 0;
	});
}

EXPORT uint64_t nvGetStopWordsForIndexLanguage_Async(void* pid, int32_t language, CB)
{
	RUN {
		if (language < 0 || language > 9) return E_FAILED;
		c.w.ptr(sarr(P, stopWords(P, language)));
		return 0;
	});
}

EXPORT uint64_t nvGetDefaultStopWordsForIndexLanguage_Async(void* pid, int32_t language, CB)
{
	RUN { if (language < 0 || language > 9) return E_FAILED; c.w.ptr(sarr(P, defaultStopWords(language))); return 0; });
}

EXPORT uint64_t nvSetStopWordsForIndexLanguage_Async(void* pid, const void* stopWords, int32_t language, CB)
{
	RUN {
		if (language < 0 || language > 9) return E_FAILED;
		P.change();
		P.prop("stop." + itos(language)) = joined(strs(stopWords));
		return 0;
	});
}

EXPORT uint64_t nvResetStopWordsForIndexLanguage_Async(void* pid, int32_t language, CB)
{
	RUN {
		if (language < 0 || language > 9) return E_FAILED;
		P.change();
		P.s.props.erase("stop." + itos(language));
		return 0;
	});
}

EXPORT uint64_t nvGetAbsolutePathToObject_Async(void* pid, const char* id, CB)
{
	RUN { if (!P.get(id ? id : "")) return E_NOSUCH; c.w.s16(folderPath(P, id)); return 0; });
}

EXPORT uint64_t nvUpdateGeneralProperties_Async(void* pid, const void* id, BOOL32 absoluteName, const void* optionalArguments, CB)
{
	RUN {
		Obj* o = P.get(R(id).s16());
		if (!o) return E_NOSUCH;
		auto args = dict(optionalArguments);
		string name = args.count("name") ? args["name"] : o->name;
		if (absoluteName && name.find('\\') != string::npos) name = name.substr(name.rfind('\\') + 1);
		return rename(c, *o, name, args["description"], args.count("description") > 0);
	});
}

EXPORT uint64_t nvDelete_Async(void* pid, const void* businessObjectIds, BOOL32 deleteLinkedMemo, CB)
{
	RUN {
		Strs ids = strs(businessObjectIds);
		for (auto& id : ids) { Obj* o = P.get(id); if (!o) return E_NOSUCH; if (o->x("system") == "1") return E_FAILED; }
		P.change();
		for (auto& id : ids)
		{
			Obj* o = P.get(id);
			if (!o) continue;
			string memo = o->x("memo");
			removeObj(P, id);
			if (deleteLinkedMemo && P.get(memo)) removeObj(P, memo);
		}
		return 0;
	});
}

#pragma endregion

#pragma region folders and containers

static bool isFolder(const Obj& o) { return o.type == T_FOLDER || o.type == T_SEARCHFOLDER; }

EXPORT uint64_t nvGetAllFolders_Async(void* pid, CB)
{
	RUN {
		std::vector<void*> v;
		for (auto& e : P.s.objs)
			if (isFolder(e.second))
				v.push_back(W(&P).s16(e.first).i32(e.second.type).i32((int)stoi64(e.second.x("contents"))).s16(e.second.name).i32(e.second.x("system") == "1").s16(e.second.owner).done());
		c.w.ptr(arr(P, v));
		return 0;
	});
}

static bool hasMemo(const Obj& o) { return !o.x("memo").empty(); }

// FolderContentsType: 0 any, 1 internals, 2 externals, 3 memos
static bool sourceOfKind(const Obj& o, int kind)
{
	if (!isSource(o.type)) return false;
	return kind == 0 || (kind == 2 && o.type == T_EXTERNAL) || (kind == 3 && o.type == T_MEMO) || (kind == 1 && o.type != T_EXTERNAL && o.type != T_MEMO);
}

static void* sourceContent(Project& p, const Obj& o)
{
	std::set<string> nodes;
	int refs = refCount(p, o.id, false, &nodes);
	return W(&p).ptr(boStruct(p, o)).i32((int)nodes.size()).i32(refs).i32(hasMemo(o)).done();
}

EXPORT uint64_t nvGetFolderContents_Async(void* pid, const char* folderId, int32_t folderContentsType, CB)
{
	RUN {
		Obj* f = P.get(folderId ? folderId : "");
		if (!f) return E_NOSUCH;
		std::vector<void*> v;
		for (Obj* o : children(P, f->id, [&](const Obj& s) { return sourceOfKind(s, folderContentsType); })) v.push_back(sourceContent(P, *o));
		c.w.ptr(arr(P, v));
		return 0;
	});
}

static void nodeRows(Project& p, const string& parent, int depth, std::vector<void*>& out)
{
	int order = 0;
	for (Obj* n : children(p, parent, [](const Obj& s) { return isNode(s.type); }))
	{
		std::set<string> sources;
		int refs = refCount(p, n->id, true, &sources);
		Obj* pn = p.get(n->parent);
		out.push_back(W(&p).ptr(boStruct(p, *n)).s16(pn && isNode(pn->type) ? pn->id : "").i32(order++).i32(depth).i32((int)sources.size()).i32(refs).i32(hasMemo(*n)).done());
		nodeRows(p, n->id, depth + 1, out);
	}
}

EXPORT uint64_t nvGetNodeFolderContents_Async(void* pid, const char* folderId, int32_t folderContentsType, CB)
{
	RUN {
		Obj* f = P.get(folderId ? folderId : "");
		if (!f) return E_NOSUCH;
		std::vector<void*> v;
		nodeRows(P, f->id, 0, v);
		c.w.ptr(arr(P, v));
		return 0;
	});
}

EXPORT uint64_t nvGetShortcutFolderContents_Async(void* pid, const char* folderId, int32_t folderContentsType, CB)
{
	RUN {
		Obj* f = P.get(folderId ? folderId : "");
		if (!f) return E_FAILED;
		std::vector<void*> v;
		for (Obj* s : children(P, f->id, [](const Obj& o) { return o.type == T_SHORTCUT; }))
		{
			Obj* t = P.get(s->x("target"));
			if (!t) continue;
			std::set<string> others;
			int refs = refCount(P, t->id, isNode(t->type), &others);
			v.push_back(W(&P).ptr(boStruct(P, *s)).i32((int)others.size()).i32(refs).i32(hasMemo(*t)).ptr(boStruct(P, *t)).done());
		}
		c.w.ptr(arr(P, v));
		return 0;
	});
}

EXPORT uint64_t nvGetClassificationFolderContents_Async(void* pid, const char* folderId, int32_t folderContentsType, CB)
{
	RUN {
		Obj* f = P.get(folderId ? folderId : "");
		if (!f) return E_NOSUCH;
		std::vector<void*> v;
		for (Obj* k : children(P, f->id, [](const Obj& o) { return isClassification(o.type); }))
		{
			std::vector<void*> attrs;
			for (Obj* a : children(P, k->id, [](const Obj& o) { return o.type == T_ATTRIBUTE; })) attrs.push_back(boStruct(P, *a));
			v.push_back(W(&P).ptr(boStruct(P, *k)).ptr(arr(P, attrs)).done());
		}
		c.w.ptr(arr(P, v));
		return 0;
	});
}

EXPORT uint64_t nvGetMemoLinkFolderContents_Async(void* pid, CB)
{
	RUN {
		std::vector<void*> v;
		for (auto& e : P.s.objs)
		{
			Obj* m = P.get(e.second.x("memo"));
			if (m) v.push_back(W(&P).i32(e.second.type).s16(e.second.name).s16(folderPath(P, e.second.parent)).s16(m->name).s16(folderPath(P, m->parent)).done());
		}
		c.w.ptr(arr(P, v));
		return 0;
	});
}

EXPORT uint64_t nvIsFolderNameValid_Async(void* pid, const char* parentFolderId, const char* folderName, CB)
{
	RUN {
		Obj* f = P.get(parentFolderId ? parentFolderId : "");
		if (!f) return E_NOSUCH;
		string name = folderName ? folderName : "";
		bool valid = !name.empty() && name.size() <= 256 && name.find('\\') == string::npos
			&& children(P, f->id, [&](const Obj& o) { return isFolder(o) && o.name == name; }).empty();
		c.w.i32(valid);
		return 0;
	});
}

EXPORT uint64_t nvCreateFolder_Async(void* pid, const void* generalProperties, BOOL32 absoluteName, const void* optionalArguments, CB)
{
	RUN {
		R r(generalProperties);
		Obj o;
		o.type = T_FOLDER;
		o.name = r.s16(); o.desc = r.s16(); o.parent = o.owner = r.id();
		o.id = dict(optionalArguments)["guid"];
		Obj* parent = P.get(o.parent);
		o.ext["contents"] = parent ? parent->x("contents") : "0";
		if (int e = create(c, o, absoluteName)) return e;
		c.w.s16(o.id).s16(o.name);
		return 0;
	});
}

EXPORT uint64_t nvGetFolderProperties_Async(void* pid, const char* folderId, CB)
{
	RUN {
		Obj* f = P.get(folderId ? folderId : "");
		if (!f || !isFolder(*f)) return E_NOSUCH;
		std::map<int, int> counts;
		for (Obj* o : children(P, f->id)) counts[o->type]++;
		std::vector<void*> info;
		for (auto& e : counts) info.push_back(W(&P).i32(e.first).i32(e.second).done());
		c.w.ptr(W(&P).ptr(gpStruct(P, *f)).ptr(arr(P, info)).done());
		return 0;
	});
}

static int renameFolder(Ctx& c, const char* folderId, const char* name, const char* desc)
{
	Obj* f = P.get(folderId ? folderId : "");
	if (!f || !isFolder(*f)) return E_NOSUCH;
	if (f->x("system") == "1") return E_FAILED;
	return rename(c, *f, name ? name : "", desc ? desc : "", desc != nullptr);
}

EXPORT uint64_t nvUpdateFolderNameAndDescription_Async(void* pid, const char* folderId, const char* name, const char* description, CB)
{
	RUN { return renameFolder(c, folderId, name, description ? description : ""); });
}

EXPORT uint64_t nvRenameFolder_Async(void* pid, const char* folderId, const char* name, CB) { RUN { return renameFolder(c, folderId, name, nullptr); }); }

EXPORT uint64_t nvDeleteFolders_Async(void* pid, const void* folderIds, CB)
{
	RUN {
		Strs ids = strs(folderIds);
		for (auto& id : ids) { Obj* f = P.get(id); if (!f || !isFolder(*f)) return E_NOSUCH; if (f->x("system") == "1") return E_FAILED; }
		P.change();
		for (auto& id : ids) if (P.get(id)) removeObj(P, id);
		return 0;
	});
}

static string freeName(Project& p, const string& parent, const string& name)
{
	string n = name;
	for (int i = 2; !children(p, parent, [&](const Obj& o) { return o.name == n; }).empty(); i++) n = name + " (" + itos(i) + ")";
	return n;
}

static string copyTree(Project& p, const Obj& src, const string& parent, const string& owner)
{
	Obj o = src;
	o.id = newGuid();
	o.parent = parent;
	o.owner = owner;
	o.name = freeName(p, parent, src.name);
	o.created = o.modified = nowMs();
	p.s.objs[o.id] = o;
	p.touch(o.id, F_CREATE);
	for (auto& r : std::vector<Ref>(p.s.refs))
		if (r.node == src.id || r.source == src.id)
		{
			Ref n = r;
			n.id = newGuid();
			(r.node == src.id ? n.node : n.source) = o.id;
			p.s.refs.push_back(n);
		}
	for (Obj* ch : children(p, src.id)) { Obj copy = *ch; copyTree(p, copy, o.id, isNode(o.type) ? owner : o.id); }
	return o.id;
}

static uint64_t intoContainer(void* pid, const char* containerId, const void* ids, bool copy, CB)
{
	RUN {
		Obj* box = P.get(containerId ? containerId : "");
		if (!box) return E_NOSUCH;
		string boxId = box->id, owner = isNode(box->type) ? box->owner : box->id;
		Strs list = strs(ids);
		for (auto& id : list)
		{
			Obj* o = P.get(id);
			if (!o) return E_NOSUCH;
			if (!copy && !children(P, boxId, [&](const Obj& s) { return s.name == o->name && s.id != o->id; }).empty()) return E_NOTUNIQUE;
			for (Obj* up = box; up; up = up->parent.empty() ? nullptr : P.get(up->parent)) if (up->id == id) return E_FAILED;	// not into itself
		}
		P.change();
		std::vector<void*> out;
		for (auto& id : list)
		{
			string newId = id;
			if (copy) newId = copyTree(P, *P.get(id), boxId, owner);
			else { Obj& o = P.s.objs[id]; o.parent = boxId; o.owner = owner; o.modified = nowMs(); P.touch(id, F_PROPS); }
			Obj& o = P.s.objs[newId];
			out.push_back(W(&P).s16(o.id).s16(o.name).s16(o.owner).done());
		}
		c.w.ptr(arr(P, out));
		return 0;
	});
}

EXPORT uint64_t nvMoveIntoContainer_Async(void* pid, const char* containerId, const void* ids, CB) { return intoContainer(pid, containerId, ids, false, CBA); }
EXPORT uint64_t nvCopyIntoContainer_Async(void* pid, const char* containerId, const void* ids, CB) { return intoContainer(pid, containerId, ids, true, CBA); }

EXPORT uint64_t nvCreateShortcuts_Async(void* pid, const void* businessObjectIds, const char* folderId, CB)
{
	RUN {
		Obj* f = P.get(folderId ? folderId : "");
		if (!f || !isFolder(*f)) return 3;	// CREATESHORTCUTS_ERROR_INVALID_FOLDER
		Strs targets = strs(businessObjectIds), made;
		for (auto& t : targets) if (!P.get(t)) return E_NOSUCH;
		P.change();
		for (auto& t : targets)
		{
			Obj o;
			o.id = newGuid(); o.type = T_SHORTCUT; o.parent = o.owner = f->id;
			o.name = freeName(P, f->id, P.get(t)->name);
			o.created = o.modified = nowMs(); o.createdBy = o.modifiedBy = user(P);
			o.ext["target"] = t;
			P.s.objs[o.id] = o;
			P.touch(o.id, F_CREATE);
			made.push_back(o.id);
		}
		c.w.ptr(sarr(P, made));
		return 0;
	});
}

#pragma endregion

#pragma region permissions, passwords, user profile

static string hash(const string& v)
{
	uint64_t h = 1469598103934665603ULL;
	for (unsigned char ch : "slayer:" + v) { h ^= ch; h *= 1099511628211ULL; }
	return itos((int64_t)h);
}

static bool matches(Project& p, const string& which, const char* pw) { string h = p.prop(which); return !h.empty() && h == hash(pw ? pw : ""); }

// UserAccessLevel: Public 0, Reader 1, Contrib 2, Admin 3
EXPORT uint64_t nvGetUserRoleLevel_Async(void* pid, CB) { RUN { c.w.i32(P.accessLevel); return 0; }); }

EXPORT uint64_t nvSetUserProfile_Async(void* pid, const char* userName, const char* userInitials, CB)
{
	RUN {
		string name = userName ? userName : "", initials = userInitials ? userInitials : "";
		if (name.empty()) return E_FAILED;
		P.change();
		string id;
		for (auto& e : P.s.objs) if (e.second.type == 8 && e.second.name == name) id = e.first;
		if (id.empty()) { id = newGuid(); Obj u; u.id = id; u.type = 8; u.name = name; u.created = nowMs(); P.s.objs[id] = u; }
		P.s.objs[id].ext["initials"] = initials;
		P.s.objs[id].modified = nowMs();
		P.prop("user") = id;
		return 0;
	});
}

EXPORT uint64_t nvGetPasswordSpecifications_Async(void* pid, CB)
{
	RUN { c.w.i32(!P.prop("readPassword").empty()).i32(!P.prop("writePassword").empty()).s16(P.prop("readHint")).s16(P.prop("writeHint")); return 0; });
}

EXPORT uint64_t nvChangeAccessLevel_Async(void* pid, const char* password, CB)
{
	RUN {
		if (P.prop("writePassword").empty() || matches(P, "writePassword", password)) P.accessLevel = 3;
		else if (matches(P, "readPassword", password)) P.accessLevel = 1;
		else return E_FAILED;
		c.w.i32(P.accessLevel);
		return 0;
	});
}

EXPORT uint64_t nvDropAccessLevel_Async(void* pid, CB) { RUN { P.accessLevel = 1; return 0; }); }

static int setPassword(Ctx& c, const string& which, const char* pw, const char* hint)
{
	if (P.accessLevel < 3) return E_FAILED;
	P.change();
	P.prop(which + "Password") = pw && *pw ? hash(pw) : "";
	P.prop(which + "Hint") = hint ? hint : "";
	return 0;
}

static int setHint(Ctx& c, const string& which, const char* hint)
{
	if (P.accessLevel < 3 || P.prop(which + "Password").empty()) return E_FAILED;
	P.change();
	P.prop(which + "Hint") = hint ? hint : "";
	return 0;
}

EXPORT uint64_t nvSetReadPassword_Async(void* pid, const char* password, const char* hint, CB) { RUN { return setPassword(c, "read", password, hint); }); }
EXPORT uint64_t nvSetWritePassword_Async(void* pid, const char* password, const char* hint, CB) { RUN { return setPassword(c, "write", password, hint); }); }
EXPORT uint64_t nvSetReadPasswordHint_Async(void* pid, const char* hint, CB) { RUN { return setHint(c, "read", hint); }); }
EXPORT uint64_t nvSetWritePasswordHint_Async(void* pid, const char* hint, CB) { RUN { return setHint(c, "write", hint); }); }
EXPORT uint64_t nvGetReadPasswordHint_Async(void* pid, CB) { RUN { c.w.s16(P.prop("readHint")); return 0; }); }
EXPORT uint64_t nvGetWritePasswordHint_Async(void* pid, CB) { RUN { c.w.s16(P.prop("writeHint")); return 0; }); }
EXPORT uint64_t nvMatchesReadPassword_Async(void* pid, const char* password, CB) { RUN { c.w.i32(matches(P, "readPassword", password)); return 0; }); }
EXPORT uint64_t nvMatchesWritePassword_Async(void* pid, const char* password, CB) { RUN { c.w.i32(matches(P, "writePassword", password)); return 0; }); }

#pragma endregion

#pragma region logging

EXPORT uint64_t nvEnableConsoleLogging_Async(void* pid, CB) { RUN { P.prop("logConsole") = "1"; return 0; }); }
EXPORT uint64_t nvDisableConsoleLogging_Async(void* pid, CB) { RUN { P.prop("logConsole") = "0"; return 0; }); }
EXPORT uint64_t nvSetLogLevel_Async(void* pid, int32_t logLevel, CB) { RUN { if (logLevel < 0 || logLevel > 4) return E_FAILED; P.prop("logLevel") = itos(logLevel); return 0; }); }

EXPORT uint64_t nvSetLogFile_Async(void* pid, const char* logFile, CB)
{
	RUN {
		string f = logFile ? logFile : "";
		if (!f.empty()) { FILE* h = fopen(f.c_str(), "a"); if (!h) return E_FAILED; fclose(h); }
		P.prop("logFile") = f;
		return 0;
	});
}

#pragma endregion

#pragma region undo, redo, save

// the objects that going from one store to the other creates, destroys or changes, for the subscribers
static void touchDiff(Project& p, const Store& from, const Store& to)
{
	for (auto& e : from.objs)
	{
		auto n = to.objs.find(e.first);
		const Obj& a = e.second;
		if (n == to.objs.end()) p.touched.push_back({a.id, a.type, F_DESTROY});
		else if (a.content != n->second.content) p.touched.push_back({a.id, a.type, F_CONTENT});
		else if (a.name != n->second.name || a.desc != n->second.desc || a.parent != n->second.parent || a.ext != n->second.ext) p.touched.push_back({a.id, a.type, F_PROPS});
	}
	for (auto& e : to.objs) if (!from.objs.count(e.first)) p.touched.push_back({e.first, e.second.type, F_CREATE});
}

static int undoTo(Ctx& c, uint64_t revision)
{
	if (P.accessLevel < 2) return E_FAILED;	// a reader changes nothing
	if (P.undo.empty() || P.undo.back().first != revision) return 2;	// UNDO_ERROR_REVISION_ID_INVALID
	P.redo.push_back({revision, P.s});
	touchDiff(P, P.s, P.undo.back().second);
	P.s = P.undo.back().second;
	P.undo.pop_back();
	P.rev++;
	P.dirty = true;
	return 0;
}

static int redoTo(Ctx& c, uint64_t revision)
{
	if (P.accessLevel < 2) return E_FAILED;
	if (P.redo.empty() || P.redo.back().first != revision) return 2;
	auto keep = P.redo;
	keep.pop_back();
	P.undo.push_back({revision, P.s});
	touchDiff(P, P.s, P.redo.back().second);
	P.s = P.redo.back().second;
	P.redo = keep;
	P.rev++;
	P.dirty = true;
	return 0;
}

static std::vector<uint64_t> revisions(const void* ids)
{
	std::vector<uint64_t> v;
	each(ids, [&](const void* e) { v.push_back(e ? *(const uint64_t*)e : 0); });
	return v;
}

static int save(Ctx& c) { return P.accessLevel < 2 || !P.save(P.path) ? E_FAILED : 0; }

EXPORT uint64_t nvSave_Async(void* pid, CB) { RUN { return save(c); }); }
EXPORT uint64_t nvSaveOld_Async(void* pid, CB) { RUN { c.w.i32(save(c) == 0); return 0; }); }
EXPORT uint64_t nvUndo_Async(void* pid, uint64_t revisionId, CB) { RUN { return undoTo(c, revisionId); }); }
// undoes the revisions named, newest first; all of them or, when one is not among the latest undoable, none (FAILED)
static int undoAll(Ctx& c, std::vector<uint64_t> ids)
{
	if (P.accessLevel < 2) return E_FAILED;
	std::sort(ids.rbegin(), ids.rend());
	for (size_t i = 0; i < ids.size(); i++) if (P.undo.size() <= i || P.undo[P.undo.size() - 1 - i].first != ids[i]) return E_FAILED;
	for (uint64_t id : ids) undoTo(c, id);
	return 0;
}

EXPORT uint64_t nvUndoOld_Async(void* pid, const char* transactionId, CB) { RUN { return undoAll(c, {(uint64_t)stoi64(transactionId ? transactionId : "")}); }); }
EXPORT uint64_t nvRedoOld_Async(void* pid, const char* transactionId, CB) { RUN { return redoTo(c, stoi64(transactionId ? transactionId : "")); }); }

EXPORT uint64_t nvUndoGroup_Async(void* pid, const void* revisionIds, CB)	// nvInt64Array, contiguous
{
	RUN {
		R r(revisionIds);
		auto ids = (const uint64_t*)r.ptr();
		int n = r.i32();
		return undoAll(c, ids ? std::vector<uint64_t>(ids, ids + n) : std::vector<uint64_t>());
	});
}

EXPORT uint64_t nvUndoGroupOld_Async(void* pid, const void* transactionIds, CB)
{
	RUN { std::vector<uint64_t> ids; for (auto& t : strs(transactionIds)) ids.push_back(stoi64(t)); return undoAll(c, ids); });
}

EXPORT uint64_t nvRedoGroupOld_Async(void* pid, const void* transactionIds, CB)
{
	RUN { for (auto& t : strs(transactionIds)) if (int e = redoTo(c, stoi64(t))) return e; return 0; });
}

EXPORT uint64_t nvRevertToLastSavePointOld_Async(void* pid, CB)
{
	RUN {
		int err = 0;
		Project fresh;
		bool ok = fresh.load(P.path, &err);
		if (ok) { P.s = fresh.s; P.undo.clear(); P.redo.clear(); P.rev++; P.dirty = false; }
		c.w.i32(ok);
		return 0;
	});
}

EXPORT uint64_t nvAreTransactionsPendingOld_Async(void* pid, CB) { RUN { c.w.i32(P.dirty); return 0; }); }

#pragma endregion

#pragma region subscriptions

static int subscribe(Ctx& c, Strs guids, std::vector<int> types, int flags, int eventType)
{
	for (auto& g : guids) if (!P.get(g)) return 1;
	if (flags <= 0 || flags & ~0x7F) return 2;	// SubscriptionFlags
	Sub s{++P.nextSub, newGuid(), guids, types, flags, eventType};
	P.subs.push_back(s);
	c.w.u64(s.id).s8(s.key);
	return 0;
}

EXPORT uint64_t nvSubscribeToObject_Async(void* pid, const char* objectGuid, int32_t flags, CB) { RUN { return subscribe(c, {objectGuid ? objectGuid : ""}, {}, flags, -1); }); }
EXPORT uint64_t nvSubscribeToObjects_Async(void* pid, const void* objectGuids, int32_t flags, CB) { RUN { return subscribe(c, strs(objectGuids), {}, flags, -1); }); }
EXPORT uint64_t nvSubscribeToObjectType_Async(void* pid, int32_t objectTypeID, int32_t flags, CB) { RUN { return subscribe(c, {}, {objectTypeID}, flags, -1); }); }
EXPORT uint64_t nvSubscribeToObjectTypes_Async(void* pid, const void* objectTypeIDs, int32_t flags, CB) { RUN { return subscribe(c, {}, ints(objectTypeIDs), flags, -1); }); }

EXPORT uint64_t nvSubscribeToEventType_Async(void* pid, int32_t eventType, CB)
{
	RUN { if (eventType < 0 || eventType > 1) return E_FAILED; return subscribe(c, {}, {}, 0x7F, eventType); });
}

static int unsubscribe(Ctx& c, uint64_t id)
{
	auto it = std::find_if(P.subs.begin(), P.subs.end(), [&](const Sub& s) { return s.id == id; });
	if (it == P.subs.end()) return 1;
	P.subs.erase(it);
	return 0;
}

EXPORT uint64_t nvUnsubscribe_Async(void* pid, uint64_t subscriptionID, CB) { RUN { return unsubscribe(c, subscriptionID); }); }

EXPORT uint64_t nvUnsubscribeFromSubscriptions_Async(void* pid, const void* subscriptionIds, CB)
{
	RUN {
		auto ids = revisions(subscriptionIds);
		for (uint64_t id : ids) if (std::none_of(P.subs.begin(), P.subs.end(), [&](const Sub& s) { return s.id == id; })) return 1;	// all or none
		for (uint64_t id : ids) unsubscribe(c, id);
		return 0;
	});
}

#pragma endregion

#pragma region test service

EXPORT uint64_t nvTestGeneric_Async(void* pid, const void* value, CB) { RUN { c.w.ptr(genCopy(P, value)); return 0; }); }
EXPORT uint64_t nvTestDictionary_Async(void* pid, const void* dictionary, CB) { RUN { c.w.ptr(dictCopy(P, dictionary)); return 0; }); }
EXPORT uint64_t nvUnimplementedCall_Async(void* pid, CB) { RUN { return E_FAILED; }); }	// always the unimplemented-service answer

// runs on its own thread: progress every tenth of the time, stops early when the request is cancelled
static uint64_t longCall(void* pid, int milliseconds, bool write, CB)
{
	Project* p = project(pid);
	if (!p || milliseconds < 0) return run(pid, CBA, [](Ctx&) { return E_FAILED; });
	uint64_t rid;
	{
		std::lock_guard<std::recursive_mutex> g(p->m);
		rid = ++p->nextReq;
		p->busy++;
	}
	if (st) st(ud, rid);
	std::thread([=]() {
		bool cancelled = false;
		for (int i = 1; i <= 10 && !cancelled; i++)
		{
			std::this_thread::sleep_for(std::chrono::milliseconds(milliseconds / 10));
			{ std::lock_guard<std::mutex> g(p->cm); cancelled = p->cancelled.count(rid) || p->closing; }
			if (!cancelled && up) up(ud, i * 10);
		}
		std::unique_lock<std::recursive_mutex> lk(p->m);
		uint64_t before = p->rev;
		p->curReq = rid;
		int err = write && !cancelled && p->accessLevel < 2 ? E_FAILED : 0;	// a reader changes nothing
		if (write && !cancelled && !err) { p->change(); p->prop("lastWrite") = itos(nowMs()); }
		W w(p);
		w.i32(err).i32(cancelled).u64(rid).u64(p->rev).i32(p->rev != before);
		void* result = w.done(64);
		lk.unlock();
		if (dn) dn(ud, result);
		p->busy--;
	}).detach();
	return rid;
}

EXPORT uint64_t nvLongRunningCall_Async(void* pid, CB) { return longCall(pid, 5000, false, CBA); }
EXPORT uint64_t nvLongRunningWriteCall_Async(void* pid, int32_t delaySeconds, CB) { return longCall(pid, delaySeconds * 1000, true, CBA); }

// the diagnostics' own rules: int 0..100, string1 1..50 chars without \/:*?"<>|, string2 up to 10, string3 up to 255,
// 1..10 array items, the two restricted values each one of 1, 2, 3
EXPORT uint64_t nvArgumentValidations_Async(void* pid, int32_t intValue1, const char* stringValue1, const char* stringValue2, const char* stringValue3,
	const void* stringArray, int32_t intrestarray, uint32_t uintrestarray, CB)
{
	RUN {
		string s1 = stringValue1 ? stringValue1 : "", s2 = stringValue2 ? stringValue2 : "", s3 = stringValue3 ? stringValue3 : "";
		size_t n = strs(stringArray).size();
		if (intValue1 < 0 || intValue1 > 100) return 100;
		if (s1.empty() || u8to16(s1).size() > 50) return 101;
		if (s1.find_first_of("\\/:*?\"<>|") != string::npos) return 102;
		if (u8to16(s2).size() > 10) return 103;
		if (u8to16(s3).size() > 255) return 104;
		if (n < 1 || n > 10) return 105;
		if (intrestarray < 1 || intrestarray > 3) return 106;
		if (uintrestarray < 1 || uintrestarray > 3) return 107;
		return 0;
	});
}

EXPORT uint64_t nvGetCurrentStructureAsDotFile_Async(void* pid, CB)
{
	RUN {
		string dot = "digraph project {\n";
		for (auto& e : P.s.objs)
		{
			string label;
			for (char ch : e.second.name) label += ch == '"' || ch == '\\' ? string("\\") + ch : string(1, ch);
			dot += "  \"" + e.first + "\" [label=\"" + label + "\"];\n";
			if (!e.second.parent.empty()) dot += "  \"" + e.second.parent + "\" -> \"" + e.first + "\";\n";
		}
		for (auto& r : P.s.refs) dot += "  \"" + r.node + "\" -> \"" + r.source + "\" [style=dashed];\n";
		c.w.s16(dot + "}\n");
		return 0;
	});
}

#pragma endregion
