// Stands in for slayer.dll, the native NVivo engine (no real engine can be had here).
// Exports for nodes and coding (references are ranges of a source's text), auto coding of datasets,
// classifications and attributes, queries over the stored text, predicate queries and framework matrices.
#include "slayer.h"
#include <algorithm>

static const char* kNodes = "f1450eed-d162-4cc9-b45d-6724156f7220";
static const char* kResults = "1caff737-3567-4f9c-8cbf-af8d162daee2";
static const char* kSourceClassifications = "72218145-56bb-4ffa-a6d5-348f5d4766f1";
static const char* kNodeClassifications = "987effb2-cc02-469b-9bb3-e345bb8f8362";
static const char* kFrameworks = "243b1868-533c-47dc-b53d-aab01aa3dbcd";
static const char* kQueries = "c305768f-b6e6-458e-a103-05e8f3b4f4ec";
static const char* kQuerySpec = "iS[i{iii}]Si[iia][{[i[i{iii}]bbbb]iib[iwwiwwwS]}][iiii]";	// nvQueryExtendedProperties
static const char* kSaveSpec = "i[iwwww][ww]";	// nvQuerySaveSettings
static const char* kFrameworkSpec = "{wii}{wii}iS[iiiiii]";	// nvFrameworkMatrixLayout
static const char* kLayoutSpec = "ibbbibbib{wibi}{wibi}";	// nvClassificationLayout
static const char* kAttributeSpec = "[www]iiw{wwwibbi}";	// nvAttribute
enum { REF_TEXT = 0, REF_ENTIRE = 3 };

#pragma region nodes


static Obj* node(Ctx& c, const string& id) { Obj* o = P.get(id); return o && isNode(o->type) ? o : nullptr; }
// the codes of create()/rename() as the call's own error enum numbers them
static int code(int e, int noSuch, int notUnique, int empty) { return e == E_NOSUCH ? noSuch : e == E_NOTUNIQUE ? notUnique : e == E_EMPTY ? empty : e; }

// nvNode {nvItemGeneralProperties* {name; description; ownerId}; parentId; BOOL isAggregate}
static int makeNode(Ctx& c, const void* nodeInfo, bool absoluteName, const string& guid, Obj& o)
{
	R r(nodeInfo);
	R gp(r.ptr());
	o.type = T_NODE;
	o.name = gp.s16(); o.desc = gp.s16(); o.owner = gp.s16();
	string parent = r.s16();
	o.ext["aggregate"] = r.i32() ? "1" : "0";
	if (o.owner.empty()) o.owner = kNodes;
	if (!parent.empty() && !node(c, parent)) return E_NOSUCH;
	o.parent = parent.empty() ? o.owner : parent;
	o.id = guid;
	return create(c, o, absoluteName);
}

static int assign(Ctx& c, const string& item, const string& cls, const Strs& values);

static void addRef(Project& p, const string& nodeId, const string& sourceId, int start, int length, int type)
{
	Obj* s = p.get(sourceId);
	int total = s ? (int)text16(*s).size() : 0;
	if (type == REF_ENTIRE) { start = 0; length = total; }
	start = std::min(std::max(start, 0), total);	// ranges end with the text
	length = std::min(std::max(length, 0), total - start);
	// joins with overlapping or touching ranges already coded at the node
	for (auto it = p.s.refs.begin(); it != p.s.refs.end();)
		if (it->node == nodeId && it->source == sourceId && it->start <= start + length && start <= it->start + it->length)
		{
			int end = std::max(start + length, it->start + it->length);
			start = std::min(start, it->start);
			length = end - start;
			type = std::max(type, it->type);
			it = p.s.refs.erase(it);
		}
		else ++it;
	if (start == 0 && length >= total && total > 0) type = REF_ENTIRE;
	p.s.refs.push_back({newGuid(), nodeId, sourceId, start, length, type, nowMs()});
	p.touch(nodeId, F_CONTENT);
	p.touch(sourceId, F_CONTENT);
}

static void cutRef(Project& p, const string& nodeId, const string& sourceId, int start, int length)
{
	std::vector<Ref> keep;
	for (auto& r : p.s.refs)
	{
		if ((!nodeId.empty() && r.node != nodeId) || r.source != sourceId || r.start >= start + length || start >= r.start + r.length) { keep.push_back(r); continue; }
		if (r.start < start) { Ref a = r; a.length = start - r.start; a.type = REF_TEXT; keep.push_back(a); }
		if (r.start + r.length > start + length) { Ref b = r; b.id = newGuid(); b.start = start + length; b.length = r.start + r.length - b.start; b.type = REF_TEXT; keep.push_back(b); }
		p.touch(r.node, F_CONTENT);
	}
	p.s.refs = keep;
}

EXPORT uint64_t nvCreateNode_Async(void* pid, const void* nodeInfo, BOOL32 absoluteName, const void* nodeClassification, const void* fromItemIds, const void* options, CB)
{
	RUN {
		Obj o;
		R cls(nodeClassification);
		string k = cls.id();
		Strs values = ids(cls.ptr()), from = ids(fromItemIds);
		for (auto& f : from) if (!P.get(f)) return E_NOSUCH;
		if (int e = makeNode(c, nodeInfo, absoluteName, dict(options)["guid"], o)) return e;
		if (int e = assign(c, o.id, k, values)) return e;
		for (auto& f : from) if (isSource(P.get(f)->type)) addRef(P, o.id, f, 0, 0, REF_ENTIRE);
		c.w.s16(o.id).s16(o.name);
		return 0;
	});
}

EXPORT uint64_t nvCreateNodesFromSources_Async(void* pid, const void* sourceIds, const char* classificationId, const char* locationId, CB)
{
	RUN {
		string where = locationId && *locationId ? locationId : kNodes;
		Obj* loc = P.get(where);
		if (!loc) return E_NOSUCH;
		Strs made;
		for (auto& s : strs(sourceIds))
		{
			Obj* src = P.get(s);
			if (!src || !isSource(src->type)) return E_NOSUCH;
			Obj o;
			o.type = T_NODE; o.name = src->name; o.parent = where; o.owner = isNode(loc->type) ? loc->owner : where;
			if (int e = create(c, o, false)) return e;
			if (int e = assign(c, o.id, classificationId ? classificationId : "", {})) return e;
			addRef(P, o.id, s, 0, 0, REF_ENTIRE);
			made.push_back(o.id);
		}
		c.w.ptr(sarr(P, made));
		return 0;
	});
}

EXPORT uint64_t nvGetNodeProperties_Async(void* pid, const char* nodeId, CB)
{
	RUN { Obj* o = node(c, nodeId ? nodeId : ""); if (!o) return E_NOSUCH; c.w.ptr(nodeStruct(P, *o)).ptr(assignedClass(P, *o)); return 0; });
}

EXPORT uint64_t nvGetMultipleNodeProperties_Async(void* pid, const void* nodeIds, CB)
{
	RUN {
		std::vector<void*> nodes, classes;
		for (auto& id : strs(nodeIds))
		{
			Obj* o = node(c, id);
			if (!o) return E_NOSUCH;
			nodes.push_back(nodeStruct(P, *o));
			classes.push_back(assignedClass(P, *o));
		}
		c.w.ptr(arr(P, nodes)).ptr(arr(P, classes));
		return 0;
	});
}

EXPORT uint64_t nvUpdateNodeProperties_Async(void* pid, const char* nodeId, const void* nodeProperties, CB)
{
	RUN {
		Obj* o = node(c, nodeId ? nodeId : "");
		if (!o) return E_NOSUCH;
		R r(nodeProperties);
		R gp(r.ptr());
		string name = gp.s16(), desc = gp.s16(), owner = gp.s16(), parent = r.s16();
		bool aggregate = r.i32();
		if (!parent.empty() && (!node(c, parent) || parent == o->id)) return E_NOSUCH;
		string id = o->id;
		if (int e = rename(c, *o, name, desc, true)) return e;
		Obj& n = P.s.objs[id];
		n.ext["aggregate"] = aggregate ? "1" : "0";
		if (!parent.empty()) n.parent = parent;
		return 0;
	});
}

EXPORT uint64_t nvFindNodeIdByName_Async(void* pid, const char* nodeName, const char* parentFolderId, CB)
{
	RUN {
		string where = parentFolderId && *parentFolderId ? parentFolderId : kNodes;
		if (!P.get(where)) return E_FAILED;
		string found;
		for (auto& e : P.s.objs)
			if (isNode(e.second.type) && e.second.name == (nodeName ? nodeName : "") && (e.second.parent == where || e.second.owner == where)) { found = e.first; break; }
		c.w.s16(found);
		return 0;
	});
}

EXPORT uint64_t nvGetNodeRelatedCounts_Async(void* pid, const char* nodeId, CB)
{
	RUN {
		Obj* o = node(c, nodeId ? nodeId : "");
		if (!o) return E_NOSUCH;
		std::set<string> sources;
		int refs = refCount(P, o->id, true, &sources);
		c.w.i32(refs).i32((int)sources.size());
		return 0;
	});
}

EXPORT uint64_t nvGetNodeSummaryItems_Async(void* pid, const char* nodeID, CB)
{
	RUN {
		Obj* o = node(c, nodeID ? nodeID : "");
		if (!o) return E_NOSUCH;
		std::map<string, std::pair<int, int>> per;	// source -> (references, coded length)
		for (auto& r : P.s.refs) if (r.node == o->id) { per[r.source].first++; per[r.source].second += r.length; }
		std::vector<void*> items;
		for (auto& e : per)
		{
			Obj* s = P.get(e.first);
			if (!s) continue;
			double total = (double)text16(*s).size();
			items.push_back(W(&P).s16(s->name).s16(s->id).i32(s->type).s16(folderPath(P, s->parent)).f64(total > 0 ? e.second.second / total : 0)
				.i32(e.second.first).i32(!s->x("memo").empty()).done());
		}
		c.w.ptr(arr(P, items));
		return 0;
	});
}

EXPORT uint64_t nvMergeNodes_Async(void* pid, const void* nodeIds, const char* destinationNodeId, int32_t flags, BOOL32 deleteMergedNodes, CB)
{
	RUN {
		Obj* dest = node(c, destinationNodeId ? destinationNodeId : "");
		if (!dest) return E_NOSUCH;
		string to = dest->id;
		Strs from = strs(nodeIds);
		for (auto& f : from) if (!node(c, f) || f == to) return E_NOSUCH;
		P.change();
		for (auto& f : from)
		{
			for (auto r : std::vector<Ref>(P.s.refs)) if (r.node == f) addRef(P, to, r.source, r.start, r.length, r.type);
			Obj* memo = P.get(P.get(f)->x("memo"));
			Obj* destMemo = P.get(P.s.objs[to].x("memo"));
			if ((flags & 1) && memo && destMemo) destMemo->content += "\n" + memo->content;	// AppendLinkedMemo
			if (flags & 2)	// MergeChildNodes
				for (Obj* ch : children(P, f, [](const Obj& o) { return isNode(o.type); })) ch->parent = to;
			if (deleteMergedNodes) removeObj(P, f);
		}
		P.touch(to, F_CONTENT);
		return 0;
	});
}

#pragma endregion

#pragma region coding

// nvSourceRangesArray items {nvBusinessObjectId* sourceId; nvRangeArray* ranges; int32 referenceTypeId}
// nvSourceRangesArrayDeprecated items {char* sourceId; nvRangeArray* ranges; int32 referenceTypeId}
struct Span { string source; int start, length, type; };

static std::vector<Span> spans(const void* ranges, bool deprecated)
{
	std::vector<Span> v;
	each(ranges, [&](const void* e) {
		R r(e);
		string s = deprecated ? r.s8() : r.id();
		const void* list = r.ptr();
		int type = r.i32();
		each(list, [&](const void* rg) { R x(rg); int start = x.i32(); v.push_back({s, start, x.i32(), type}); });
		if (!list || type == REF_ENTIRE) v.push_back({s, 0, 0, REF_ENTIRE});
	});
	return v;
}

static int codeSpans(Ctx& c, const Strs& nodes, const std::vector<Span>& list)
{
	for (auto& n : nodes) if (!node(c, n)) return E_NOSUCH;
	for (auto& s : list) { Obj* o = P.get(s.source); if (!o || !isSource(o->type)) return E_NOSUCH; if (s.start < 0 || s.length < 0) return E_FAILED; }
	P.change();
	for (auto& n : nodes) for (auto& s : list) addRef(P, n, s.source, s.start, s.length, s.type);
	return 0;
}

static int itemClassification(Ctx& c, const string& item, const void* cls)
{
	R r(cls);
	string k = r.s16();
	return assign(c, item, k, strs(r.ptr()));
}

EXPORT uint64_t nvCodeOnExistingNodes_Async(void* pid, const void* nodeIds, const void* sourceRanges, CB) { RUN { return codeSpans(c, ids(nodeIds), spans(sourceRanges, false)); }); }

EXPORT uint64_t nvCodeOnNewNode_Async(void* pid, const void* nodeInfo, const void* sourceRanges, BOOL32 absoluteName, const void* nodeClassification, CB)
{
	RUN {
		Obj o;
		if (int e = makeNode(c, nodeInfo, absoluteName, "", o)) return e;
		if (int e = itemClassification(c, o.id, nodeClassification)) return e;
		if (int e = codeSpans(c, {o.id}, spans(sourceRanges, true))) return e;
		c.w.s16(o.id);
		return 0;
	});
}

EXPORT uint64_t nvUncode_Async(void* pid, const void* nodeIds, const void* sourceRanges, CB)
{
	RUN {
		Strs nodes = strs(nodeIds);
		for (auto& n : nodes) if (!node(c, n)) return E_NOSUCH;
		auto list = spans(sourceRanges, true);
		for (auto& s : list) if (!P.get(s.source)) return E_NOSUCH;
		P.change();
		for (auto& n : nodes) for (auto& s : list) cutRef(P, n, s.source, s.start, s.type == REF_ENTIRE ? 1 << 30 : s.length);
		return 0;
	});
}

static std::vector<Span> entire(const Strs& sources) { std::vector<Span> v; for (auto& s : sources) v.push_back({s, 0, 0, REF_ENTIRE}); return v; }

EXPORT uint64_t nvCodeEntireOnExistingNodes_Async(void* pid, const void* nodeIds, const void* sourceIds, CB) { RUN { return codeSpans(c, ids(nodeIds), entire(ids(sourceIds))); }); }

EXPORT uint64_t nvCodeEntireOnNewNode_Async(void* pid, const void* nodeInfo, const void* sourceIds, const void* nodeClassification, BOOL32 absoluteName, CB)
{
	RUN {
		Obj o;
		if (int e = makeNode(c, nodeInfo, absoluteName, "", o)) return e;
		if (int e = itemClassification(c, o.id, nodeClassification)) return e;
		if (int e = codeSpans(c, {o.id}, entire(strs(sourceIds)))) return e;
		c.w.s16(o.id);
		return 0;
	});
}

EXPORT uint64_t nvUncodeEntire_Async(void* pid, const void* nodeIds, const void* sourceIds, CB)
{
	RUN {
		Strs nodes = strs(nodeIds), sources = strs(sourceIds);
		for (auto& n : nodes) if (!node(c, n)) return E_NOSUCH;
		for (auto& s : sources) if (!P.get(s)) return E_NOSUCH;
		P.change();
		for (auto& n : nodes) for (auto& s : sources) cutRef(P, n, s, 0, 1 << 30);
		return 0;
	});
}

// SpreadType: 1 All, 2 Words, 3 Paragraphs, 11 Characters
static bool spread(const Obj& s, Ref& r, int type, int count)
{
	std::u16string t = text16(s);
	int n = (int)t.size(), a = r.start, b = r.start + r.length;
	auto space = [&](int i) { return t[i] == u' ' || t[i] == u'\n' || t[i] == u'\t' || t[i] == u'\r'; };
	switch (type)
	{
		case 1: a = 0; b = n; break;
		case 11: a -= count; b += count; break;
		case 2:
			for (int k = 0; k < count; k++) { while (a > 0 && space(a - 1)) a--; while (a > 0 && !space(a - 1)) a--; }
			for (int k = 0; k < count; k++) { while (b < n && space(b)) b++; while (b < n && !space(b)) b++; }
			break;
		case 3: while (a > 0 && t[a - 1] != u'\n') a--; while (b < n && t[b] != u'\n') b++; break;
		default: return false;
	}
	r.start = std::max(0, a);
	r.length = std::min(n, b) - r.start;
	return true;
}

EXPORT uint64_t nvSpreadCoding_Async(void* pid, const char* nodeId, const void* nodeReferenceIds, int32_t contextType, int32_t spreadCount, CB)
{
	RUN {
		Obj* n = node(c, nodeId ? nodeId : "");
		if (!n) return E_NOSUCH;
		Strs refs = strs(nodeReferenceIds);
		std::vector<Ref> grown;
		for (auto& id : refs)
		{
			auto it = std::find_if(P.s.refs.begin(), P.s.refs.end(), [&](const Ref& r) { return r.id == id; });
			if (it == P.s.refs.end()) return E_NOSUCH;
			Ref r = *it;
			if (!spread(*P.get(r.source), r, contextType, spreadCount)) return E_FAILED;
			grown.push_back(r);
		}
		P.change();
		for (auto& r : grown) addRef(P, n->id, r.source, r.start, r.length, r.type);
		return 0;
	});
}

EXPORT uint64_t nvHasCodeEntire_Async(void* pid, const char* sourceId, const void* nodeIds, CB)
{
	RUN {
		Obj* s = P.get(sourceId ? sourceId : "");
		if (!s) return E_NOSUCH;
		Strs nodes = strs(nodeIds);
		bool has = false;
		for (auto& r : P.s.refs)
			if (r.source == s->id && r.type == REF_ENTIRE && (nodes.empty() || std::find(nodes.begin(), nodes.end(), r.node) != nodes.end())) has = true;
		c.w.i32(has);
		return 0;
	});
}

EXPORT uint64_t nvFindNodesCodingSource_Async(void* pid, const char* sourceId, const void* nodeIds, BOOL32 includeTempNodes, CB)
{
	RUN {
		Obj* s = P.get(sourceId ? sourceId : "");
		if (!s) return E_NOSUCH;
		Strs only = strs(nodeIds);
		std::map<string, std::vector<void*>> per;
		for (auto& r : P.s.refs)
		{
			Obj* n = P.get(r.node);
			if (r.source != s->id || !n || (!only.empty() && std::find(only.begin(), only.end(), r.node) == only.end())) continue;
			if (n->x("temporary") == "1" && !includeTempNodes) continue;
			per[r.node].push_back(refRangeId(P, r));
		}
		std::vector<void*> out;
		for (auto& e : per)
		{
			Obj* n = P.get(e.first);
			out.push_back(W(&P).ptr(boid(P, n->id)).s16(n->name).ptr(arr(P, e.second)).u8(n->x("temporary") == "1").done());
		}
		c.w.ptr(arr(P, out));
		return 0;
	});
}

EXPORT uint64_t nvFindNodesCodingSources_Async(void* pid, const void* sourceIds, CB)
{
	RUN {
		std::set<string> nodes;
		for (auto& s : strs(sourceIds)) { if (!P.get(s)) return E_NOSUCH; refCount(P, s, false, &nodes); }
		c.w.ptr(sarr(P, Strs(nodes.begin(), nodes.end())));
		return 0;
	});
}

EXPORT uint64_t nvFindNodesCodingSourceRanges_Async(void* pid, const void* sourceRanges, CB)
{
	RUN {
		std::set<string> nodes;
		for (auto& s : spans(sourceRanges, true))
		{
			if (!P.get(s.source)) return E_NOSUCH;
			for (auto& r : P.s.refs)
				if (r.source == s.source && (s.type == REF_ENTIRE || (r.start < s.start + s.length && s.start < r.start + r.length))) nodes.insert(r.node);
		}
		c.w.ptr(sarr(P, Strs(nodes.begin(), nodes.end())));
		return 0;
	});
}

// nvReferenceContext {referenceId; contextType; spreadCount}: the coded text, widened by the context asked for
static int referenceText(Ctx& c, const void* references, bool withSources)
{
	string out;
	bool bad = false;
	each(references, [&](const void* e) {
		R x(e);
		string id = x.s16();
		int type = x.i32(), count = x.i32();
		auto it = std::find_if(P.s.refs.begin(), P.s.refs.end(), [&](const Ref& r) { return r.id == id; });
		if (it == P.s.refs.end()) { bad = true; return; }
		Ref r = *it;
		Obj* s = P.get(r.source);
		if (type) spread(*s, r, type, count);
		if (withSources) out += "<" + folderPath(P, s->id) + ">\n";
		out += slice(*s, r.start, r.length) + "\n";
	});
	if (bad) return E_NOSUCH;
	string f = tempFile(P, ".txt");
	if (!writeFile(f, out)) return E_FAILED;
	c.w.s16(f);
	return 0;
}

EXPORT uint64_t nvFetchNodeReferencesContent_Async(void* pid, const void* references, CB) { RUN { return referenceText(c, references, true); }); }
EXPORT uint64_t nvFetchNodeReferencesPlainTextContent_Async(void* pid, const void* references, CB) { RUN { return referenceText(c, references, false); }); }

#pragma endregion

#pragma region auto coding of datasets

// dataset text positions: each cell's offset in the stored delimited text
struct Cell { string text; int start, length; };

static std::vector<std::vector<Cell>> cells(const Obj& d)
{
	std::u16string t = text16(d);
	char16_t sep = d.x("separator").empty() ? u',' : (char16_t)d.x("separator")[0];
	std::vector<std::vector<Cell>> out(1);
	int start = 0;
	for (int i = 0; i <= (int)t.size(); i++)
	{
		bool end = i == (int)t.size() || t[i] == u'\n';
		if (end || t[i] == sep)
		{
			int len = i - start;
			if (len > 0 && t[start + len - 1] == u'\r') len--;
			out.back().push_back({u16to8(t.substr(start, len).c_str()), start, len});
			start = i + 1;
			if (end && i < (int)t.size()) out.emplace_back();
		}
	}
	while (!out.empty() && (out.back().empty() || (out.back().size() == 1 && out.back()[0].text.empty()))) out.pop_back();
	return out;
}

static int column(const std::vector<Cell>& header, const string& name)
{
	for (size_t i = 0; i < header.size(); i++) if (header[i].text == name) return (int)i;
	return -1;
}

// nvAutoCodeLocationSetting {int32 locationType; existingRootLocationId; tobeCreatedRootLocationName}
static int rootNode(Ctx& c, const void* location, string& root)
{
	R r(location);
	r.i32();
	root = r.s16();
	string name = r.s16();
	if (!root.empty()) return P.get(root) ? 0 : E_NOSUCH;
	if (name.empty()) { root = kNodes; return 0; }
	Obj o;
	o.type = T_NODE; o.name = name; o.parent = o.owner = kNodes;
	if (int e = create(c, o, false)) return e;
	root = o.id;
	return 0;
}

static string childNode(Ctx& c, const string& root, const string& name)
{
	for (Obj* ch : children(P, root, [&](const Obj& o) { return isNode(o.type) && o.name == name; })) return ch->id;
	Obj* r = P.get(root);
	Obj o;
	o.type = T_NODE; o.name = name.empty() ? "(blank)" : name; o.parent = root; o.owner = isNode(r->type) ? r->owner : root;
	create(c, o, false);
	return o.id;
}

EXPORT uint64_t nvAutoCodeDatasetsByColumns_Async(void* pid, const void* datasetIds, const void* columnDisplayNames, const void* columnFilters, const void* location,
	BOOL32 isAggregateCoding, CB)
{
	RUN {
		Strs sets = strs(datasetIds), names = strs(columnDisplayNames), leaves;
		for (auto& d : sets) if (!P.get(d, {T_DATASET})) return E_NOSUCH;
		string root;
		if (int e = rootNode(c, location, root)) return e;
		P.change();
		for (auto& name : names)
		{
			string leaf = childNode(c, root, name);
			leaves.push_back(leaf);
			for (auto& d : sets)
			{
				auto grid = cells(*P.get(d));
				int col = grid.empty() ? -1 : column(grid[0], name);
				for (size_t row = 1; col >= 0 && row < grid.size(); row++)
					if (col < (int)grid[row].size()) addRef(P, leaf, d, grid[row][col].start, grid[row][col].length, REF_TEXT);
			}
		}
		c.w.s16(root).ptr(sarr(P, leaves));
		return 0;
	});
}

EXPORT uint64_t nvAutoCodeDatasetsByRow_Async(void* pid, const void* datasetIds, const void* codeableColumnDisplayNames, const void* classifyingColumnDisplayNames,
	const void* columnFilters, const void* classifyingColumnGroupOptions, const void* location, BOOL32 isAggregateCoding, CB)
{
	RUN {
		Strs sets = strs(datasetIds), codeable = strs(codeableColumnDisplayNames), naming = strs(classifyingColumnDisplayNames), leaves;
		for (auto& d : sets) if (!P.get(d, {T_DATASET})) return E_NOSUCH;
		if (naming.empty()) return E_FAILED;
		string root;
		if (int e = rootNode(c, location, root)) return e;
		P.change();
		for (auto& d : sets)
		{
			auto grid = cells(*P.get(d));
			if (grid.empty()) continue;
			int key = column(grid[0], naming[0]);
			if (key < 0) return E_FAILED;
			for (size_t row = 1; row < grid.size(); row++)
			{
				string leaf = childNode(c, root, key < (int)grid[row].size() ? grid[row][key].text : "");
				if (std::find(leaves.begin(), leaves.end(), leaf) == leaves.end()) leaves.push_back(leaf);
				for (auto& name : codeable)
				{
					int col = column(grid[0], name);
					if (col >= 0 && col < (int)grid[row].size()) addRef(P, leaf, d, grid[row][col].start, grid[row][col].length, REF_TEXT);
				}
			}
		}
		c.w.s16(root).ptr(sarr(P, leaves));
		return 0;
	});
}

#pragma endregion

#pragma region classifications and attributes

static Obj* classification(Ctx& c, const string& id) { Obj* o = P.get(id); return o && isClassification(o->type) ? o : nullptr; }
static std::vector<Obj*> attributes(Ctx& c, const string& cls) { auto v = children(P, cls, [](const Obj& o) { return o.type == T_ATTRIBUTE; });
	std::sort(v.begin(), v.end(), [](Obj* a, Obj* b) { return stoi64(a->x("order")) < stoi64(b->x("order")); }); return v; }
static std::vector<Obj*> values(Ctx& c, const string& attr) { auto v = children(P, attr, [](const Obj& o) { return o.type == T_ATTRVALUE; });
	std::sort(v.begin(), v.end(), [](Obj* a, Obj* b) { return stoi64(a->x("order")) < stoi64(b->x("order")); }); return v; }

static string defaultValue(Ctx& c, const string& attr) { for (Obj* v : values(c, attr)) if (v->x("default") == "1") return v->id; return ""; }

// gives the item the classification, each attribute its default value unless a value is named
static int assign(Ctx& c, const string& item, const string& cls, const Strs& vals)
{
	if (cls.empty()) return 0;
	if (!classification(c, cls) || !P.get(item)) return E_NOSUCH;
	P.change();
	Obj& o = P.s.objs[item];
	for (auto it = o.ext.begin(); it != o.ext.end();) it = it->first.rfind("av:", 0) == 0 ? o.ext.erase(it) : std::next(it);
	o.ext["classification"] = cls;
	for (Obj* a : attributes(c, cls)) o.ext["av:" + a->id] = defaultValue(c, a->id);
	for (auto& v : vals)
	{
		Obj* val = P.get(v, {T_ATTRVALUE});
		Obj* attr = val ? P.get(val->parent) : nullptr;
		if (!attr || attr->parent != cls) return E_NOSUCH;
		o.ext["av:" + attr->id] = v;
	}
	P.touch(item, F_PROPS | 64);
	return 0;
}

static int newValue(Ctx& c, const string& attr, const string& id, const string& value, const string& desc, bool system, bool isDefault)
{
	Obj v;
	v.type = T_ATTRVALUE; v.id = id; v.name = value; v.desc = desc; v.parent = v.owner = attr;
	v.ext["order"] = itos(values(c, attr).size());
	v.ext["system"] = system ? "1" : "0";
	v.ext["default"] = isDefault ? "1" : "0";
	return create(c, v, false) == 0 ? 0 : E_FAILED;
}

EXPORT uint64_t nvCreateClassification_Async(void* pid, const char* newClassificationId, const void* classificationInfo, BOOL32 absoluteName, CB)
{
	RUN {
		R r(classificationInfo);
		Obj o;
		o.id = newClassificationId ? newClassificationId : "";
		o.name = r.s16(); o.desc = r.s16(); o.parent = o.owner = r.s16();
		if (o.parent.empty()) o.parent = o.owner = kSourceClassifications;
		o.type = o.parent == kNodeClassifications ? T_NODECLASS : T_SRCCLASS;
		if (!o.id.empty() && P.get(o.id)) return 6;	// CREATECLASSIFICATION_ERROR_RESERVED_ID
		if (int e = create(c, o, absoluteName)) return code(e, 5, 2, E_FAILED);
		c.w.s16(o.id).s16(o.name);
		return 0;
	});
}

EXPORT uint64_t nvGetClassificationProperties_Async(void* pid, const char* classificationId, CB)
{
	RUN { Obj* k = classification(c, classificationId ? classificationId : ""); if (!k) return E_FAILED; c.w.ptr(W(&P).s16(k->name).s16(k->desc).s16(k->x("bibId")).done()); return 0; });
}

EXPORT uint64_t nvUpdateClassificationProperties_Async(void* pid, const char* classificationId, const void* properties, CB)
{
	RUN {
		Obj* k = classification(c, classificationId ? classificationId : "");
		if (!k) return 5;	// UPDATECLASSIFICATIONPROPERTIES_ERROR_INVALID_BUSINESSOBJECT
		R r(properties);
		string name = r.s16(), desc = r.s16(), bib = r.s16(), id = k->id;
		if (int e = rename(c, *k, name, desc, true)) return code(e, 5, 2, E_FAILED);
		P.s.objs[id].ext["bibId"] = bib;
		return 0;
	});
}

EXPORT uint64_t nvMergeClassifications_Async(void* pid, const void* sourceClassificationIds, const char* destinationClassificationId, BOOL32 appendAttributes,
	BOOL32 appendAttributeValues, BOOL32 reassignClassifications, BOOL32 deleteSourceClassifications, CB)
{
	RUN {
		Obj* dest = classification(c, destinationClassificationId ? destinationClassificationId : "");
		if (!dest) return E_NOSUCH;
		string to = dest->id;
		Strs from = strs(sourceClassificationIds);
		for (auto& f : from) if (!classification(c, f) || f == to) return E_NOSUCH;
		P.change();
		for (auto& f : from)
		{
			for (Obj* a : attributes(c, f))
			{
				Obj* same = nullptr;
				for (Obj* d : attributes(c, to)) if (d->name == a->name) same = d;
				if (!same && appendAttributes) { Obj copy = *a; copy.id = newGuid(); copy.parent = copy.owner = to; P.s.objs[copy.id] = copy; same = &P.s.objs[copy.id];
					for (Obj* v : values(c, a->id)) { Obj vc = *v; vc.id = newGuid(); vc.parent = vc.owner = same->id; P.s.objs[vc.id] = vc; } }
				else if (same && appendAttributeValues)
					for (Obj* v : values(c, a->id))
					{
						bool known = false;
						for (Obj* d : values(c, same->id)) known |= d->name == v->name;
						if (!known) { Obj vc = *v; vc.id = newGuid(); vc.parent = vc.owner = same->id; vc.ext["default"] = "0"; P.s.objs[vc.id] = vc; }
					}
			}
			if (reassignClassifications)
				for (auto& e : P.s.objs)
					if (e.second.x("classification") == f) assign(c, e.first, to, {});
			if (deleteSourceClassifications) removeObj(P, f);
		}
		return 0;
	});
}

static void* attributeStruct(Ctx& c, const Obj& a)
{
	string packed = "";
	for (auto& v : Strs{a.name, a.desc, a.owner, a.x("dataType"), a.x("decimals"), a.x("bibId")}) packed += v + '\x1f';
	auto vals = values(c, a.id);
	packed += itos(vals.size()) + '\x1f';
	for (Obj* v : vals)
		for (auto& f : Strs{v->id, v->name, v->desc, v->x("order"), v->x("system"), v->x("default"), "0"}) packed += f + '\x1f';
	return unpack(P, kAttributeSpec, packed);
}

// nvAttributeValue {id; value; description; orderId; U1 isSystemDefined; U1 isDefault; action}: action 2 deletes, others add or update
static int applyValues(Ctx& c, const string& attr, const Strs& t, size_t k, Strs* made)
{
	int n = (int)stoi64(t[k++]);
	for (int i = 0; i < n; i++, k += 7)
	{
		string id = t[k], value = t[k + 1], desc = t[k + 2];
		bool isDefault = t[k + 5] == "1";
		int action = (int)stoi64(t[k + 6]);
		Obj* v = P.get(id, {T_ATTRVALUE});
		if (v && action == 2) { removeObj(P, id); continue; }
		if (v) { v->name = value; v->desc = desc; }
		else { if (id.empty()) id = newGuid(); if (newValue(c, attr, id, value, desc, false, false)) return E_FAILED; }
		if (isDefault) for (Obj* o : values(c, attr)) o->ext["default"] = o->id == id ? "1" : "0";
		if (made) made->push_back(id);
	}
	return 0;
}

EXPORT uint64_t nvCreateAttribute_Async(void* pid, const char* newAttributeId, const void* attributeInfo, BOOL32 absoluteName, CB)
{
	RUN {
		Strs t = tokens(pack(kAttributeSpec, attributeInfo));
		Obj a;
		a.type = T_ATTRIBUTE; a.id = newAttributeId ? newAttributeId : "";
		a.name = t[0]; a.desc = t[1]; a.parent = a.owner = t[2];
		if (!classification(c, a.parent)) return 10;	// CREATEATTRIBUTE_ERROR_INVALID_CLASSIFICATION
		if (!a.id.empty() && P.get(a.id)) return 11;	// CREATEATTRIBUTE_ERROR_RESERVED_ID
		a.ext = {{"dataType", t[3]}, {"decimals", t[4]}, {"bibId", t[5]}, {"order", itos(attributes(c, a.parent).size())}};
		if (int e = create(c, a, absoluteName)) return code(e, 10, 2, E_FAILED);
		newValue(c, a.id, newGuid(), P.prop("unassignedLabel"), "", true, true);
		newValue(c, a.id, newGuid(), P.prop("notApplicableLabel"), "", true, false);
		if (int e = applyValues(c, a.id, t, 6, nullptr)) return e;
		for (auto& e : P.s.objs) if (e.second.x("classification") == a.parent) e.second.ext["av:" + a.id] = defaultValue(c, a.id);
		c.w.s16(a.id).s16(a.name);
		return 0;
	});
}

EXPORT uint64_t nvGetAttributeProperties_Async(void* pid, const char* attributeId, CB)
{
	RUN { Obj* a = P.get(attributeId ? attributeId : "", {T_ATTRIBUTE}); if (!a) return E_FAILED; c.w.ptr(attributeStruct(c, *a)); return 0; });
}

EXPORT uint64_t nvUpdateAttributeProperties_Async(void* pid, const char* attributeId, const void* attributeProperties, const char* replacementAttributeValue,
	BOOL32 updateAssignedDefaultValue, CB)
{
	RUN {
		Obj* a = P.get(attributeId ? attributeId : "", {T_ATTRIBUTE});
		if (!a) return 12;	// UPDATEATTRIBUTEPROPERTIES_ERROR_INVALID_BUSINESSOBJECT
		string id = a->id;
		Strs t = tokens(pack(kAttributeSpec, attributeProperties));
		string oldDefault = defaultValue(c, id);
		if (int e = rename(c, *a, t[0], t[1], true)) return code(e, 12, 2, E_FAILED);
		P.s.objs[id].ext["dataType"] = t[3];
		P.s.objs[id].ext["decimals"] = t[4];
		if (int e = applyValues(c, id, t, 6, nullptr)) return e;
		string repl = replacementAttributeValue ? replacementAttributeValue : "", def = defaultValue(c, id);
		for (auto& e : P.s.objs)
		{
			string& v = e.second.ext["av:" + id];
			if (e.second.x("classification").empty()) { e.second.ext.erase("av:" + id); continue; }
			if (!P.get(v)) v = P.get(repl) ? repl : def;	// values deleted above
			else if (updateAssignedDefaultValue && v == oldDefault) v = def;
		}
		return 0;
	});
}

EXPORT uint64_t nvCreateAttributeValues_Async(void* pid, const char* attributeId, const void* attributeValues, CB)
{
	RUN {
		Obj* a = P.get(attributeId ? attributeId : "", {T_ATTRIBUTE});
		if (!a) return E_NOSUCH;
		Strs t = tokens(pack("{wwwibbi}", &attributeValues)), made;
		P.change();
		if (int e = applyValues(c, a->id, t, 0, &made)) return e;
		c.w.ptr(sarr(P, made));
		return 0;
	});
}

EXPORT uint64_t nvIsAttributeValueInUse_Async(void* pid, const char* attributeValueId, CB)
{
	RUN {
		Obj* v = P.get(attributeValueId ? attributeValueId : "", {T_ATTRVALUE});
		if (!v) return E_NOSUCH;
		bool used = false;
		for (auto& e : P.s.objs) used |= e.second.x("av:" + v->parent) == v->id;
		c.w.i32(used);
		return 0;
	});
}

EXPORT uint64_t nvReorderAttributesForClassification_Async(void* pid, const char* classificationId, const void* attributeIds, CB)
{
	RUN {
		Obj* k = classification(c, classificationId ? classificationId : "");
		if (!k) return E_NOSUCH;
		Strs order = strs(attributeIds);
		for (auto& a : order) { Obj* o = P.get(a, {T_ATTRIBUTE}); if (!o || o->parent != k->id) return E_NOSUCH; }
		P.change();
		for (size_t i = 0; i < order.size(); i++) P.s.objs[order[i]].ext["order"] = itos(i);
		return 0;
	});
}

EXPORT uint64_t nvAssignClassification_Async(void* pid, const char* classificationId, const void* itemIds, CB)
{
	RUN {
		string k = classificationId ? classificationId : "";
		if (!classification(c, k)) return 2;	// ASSIGNCLASSIFICATION_ERROR_INVALID_CLASSIFICATION
		Strs items = strs(itemIds);
		for (auto& i : items) if (!P.get(i)) return 3;	// ASSIGNCLASSIFICATION_ERROR_INVALID_BUSINESSOBJECT
		for (auto& i : items) if (int e = assign(c, i, k, {})) return e;
		return 0;
	});
}

EXPORT uint64_t nvUnassignClassification_Async(void* pid, const void* itemIds, CB)
{
	RUN {
		Strs items = strs(itemIds);
		for (auto& i : items) if (!P.get(i)) return E_NOSUCH;
		P.change();
		for (auto& i : items)
		{
			Obj& o = P.s.objs[i];
			for (auto it = o.ext.begin(); it != o.ext.end();) it = it->first.rfind("av:", 0) == 0 || it->first == "classification" ? o.ext.erase(it) : std::next(it);
			P.touch(i, F_PROPS | 64);
		}
		return 0;
	});
}

EXPORT uint64_t nvSetAssignedAttributeValues_Async(void* pid, const char* itemId, const void* attributeValueIds, BOOL32 resetUnspecified, CB)
{
	RUN {
		Obj* o = P.get(itemId ? itemId : "");
		if (!o) return E_NOSUCH;
		string k = o->x("classification");
		if (k.empty()) return E_FAILED;
		string id = o->id;
		std::map<string, string> keep;
		if (!resetUnspecified) for (auto& e : o->ext) if (e.first.rfind("av:", 0) == 0) keep[e.first] = e.second;
		Strs vals = strs(attributeValueIds);
		if (int e = assign(c, id, k, vals)) return e;
		Obj& n = P.s.objs[id];
		for (auto& e : keep)
		{
			bool named = false;
			for (auto& v : vals) named |= P.get(v) && "av:" + P.get(v)->parent == e.first;
			if (!named) n.ext[e.first] = e.second;
		}
		return 0;
	});
}

EXPORT uint64_t nvGetClassificationLayout_Async(void* pid, const char* classificationId, CB)
{
	RUN {
		Obj* k = classification(c, classificationId ? classificationId : "");
		if (!k) return E_NOSUCH;
		string packed = k->x("layout");
		if (packed.empty())	// the items that have the classification as rows, its attributes as columns
		{
			Strs rowIds, colIds;
			for (auto& e : P.s.objs) if (e.second.x("classification") == k->id) rowIds.push_back(e.first);
			for (Obj* a : attributes(c, k->id)) colIds.push_back(a->id);
			packed = "100\x1f" "0\x1f" "0\x1f" "0\x1f" "0\x1f" "0\x1f" "0\x1f" "-1\x1f" "1\x1f";
			for (Strs* list : {&rowIds, &colIds})
			{
				packed += itos(list->size()) + '\x1f';
				for (size_t i = 0; i < list->size(); i++) packed += (*list)[i] + '\x1f' + itos(i) + "\x1f" "0\x1f" "100\x1f";
			}
		}
		c.w.ptr(unpack(P, kLayoutSpec, packed));
		return 0;
	});
}

EXPORT uint64_t nvUpdateClassificationLayout_Async(void* pid, const char* classificationId, const void* layout, CB)
{
	RUN {
		Obj* k = classification(c, classificationId ? classificationId : "");
		if (!k) return E_NOSUCH;
		string id = k->id;
		P.change();
		P.s.objs[id].ext["layout"] = pack(kLayoutSpec, layout);
		P.touch(id, F_PROPS);
		return 0;
	});
}

// a cell in the text qualifier asked for (ExportMatrixTextQualifier: None 0, SingleQuote 1, DoubleQuote 2) when it holds a separator, qualifier or line break
static string csvCell(const string& v, const string& sep, char q)
{
	if (!q || v.find_first_of(sep + q + "\n") == string::npos) return v;
	string o(1, q);
	for (char ch : v) { if (ch == q) o += q; o += ch; }
	return o + q;
}

// nvExportClassificationMatrixOptions {fileFormat; textEncoding; decimalSymbol; textQualifier; notApplicable; notAssigned; dateFormat; separator}
EXPORT uint64_t nvExportClassificationMatrix_Async(void* pid, const void* classificationIds, const void* options, CB)
{
	RUN {
		Strs t = tokens(pack("iwiiwwww", options));
		if (t[0] != "1") return 2;	// EXPORTCLASSIFICATIONMATRIX_ERROR_UNSUPPORTED_EXPORT_TYPE: ExportMatrixFileFormat.Text (1) only
		string sep = t[7].empty() ? "," : t[7], out;
		char q = t[3] == "1" ? '\'' : t[3] == "2" ? '"' : 0;
		auto cell = [&](const string& v) { return csvCell(v, sep, q); };
		auto shown = [&](Obj* v) {	// the system values as the texts given for not applicable and unassigned
			string text = !v ? t[5] : v->x("system") != "1" ? "" : v->name == P.prop("unassignedLabel") ? t[5] : t[4];
			return text.empty() && v ? v->name : text;
		};
		for (auto& id : strs(classificationIds))
		{
			Obj* k = classification(c, id);
			if (!k) return E_FAILED;
			auto attrs = attributes(c, k->id);
			out += cell(k->name);
			for (Obj* a : attrs) out += sep + cell(a->name);
			out += "\n";
			for (auto& e : P.s.objs)
			{
				if (e.second.x("classification") != k->id) continue;
				out += cell(e.second.name);
				for (Obj* a : attrs) out += sep + cell(shown(P.get(e.second.x("av:" + a->id))));
				out += "\n";
			}
		}
		string f = tempFile(P, ".csv");
		if (!writeFile(f, out)) return E_FAILED;
		c.w.s16(f);
		return 0;
	});
}

// a delimited text file: a header of the item column then attribute names, a row per item (named as in the project)
EXPORT uint64_t nvImportClassificationMatrix_Async(void* pid, const char* url, int32_t importFileType, const void* importOptions, CB)
{
	RUN {
		if (importFileType != 0) return E_FAILED;	// ImportClassificationFileType.Text
		bool ok;
		string text = readFile(url ? url : "", &ok);
		if (!ok) return E_FAILED;
		Strs o = tokens(pack("wwwiiwwiiiiwiwwww", importOptions));
		auto grid = delimited(text, o[2].empty() ? ',' : o[2][0], o[1].empty() ? 0 : o[1][0]);
		if (grid.empty()) return E_FAILED;
		bool nodes = o[3] == "0", newAttributes = o[7] == "1";
		string k = o[6];
		if (k.empty() || !classification(c, k))
		{
			Obj cls;
			cls.type = nodes ? T_NODECLASS : T_SRCCLASS;
			cls.name = o[5].empty() ? stem(url) : o[5];
			cls.parent = cls.owner = nodes ? kNodeClassifications : kSourceClassifications;
			if (int e = create(c, cls, false)) return e;
			k = cls.id;
			newAttributes = true;
		}
		else P.change();
		std::vector<string> attrIds;
		for (size_t col = 1; col < grid[0].size(); col++)
		{
			string name = grid[0][col], id;
			for (Obj* a : attributes(c, k)) if (a->name == name) id = a->id;
			if (id.empty() && newAttributes)	// createNewAttributesIfRequired; else the column is left out
			{
				Obj a;
				a.type = T_ATTRIBUTE; a.name = name; a.parent = a.owner = k;
				a.ext = {{"dataType", "0"}, {"decimals", "0"}, {"order", itos(attributes(c, k).size())}};
				if (create(c, a, false)) return E_FAILED;
				newValue(c, a.id, newGuid(), P.prop("unassignedLabel"), "", true, true);
				newValue(c, a.id, newGuid(), P.prop("notApplicableLabel"), "", true, false);
				id = a.id;
			}
			attrIds.push_back(id);
		}
		for (size_t row = 1; row < grid.size(); row++)
		{
			string item, name = grid[row][0];
			for (auto& e : P.s.objs) if (e.second.name == name && (nodes ? isNode(e.second.type) : isSource(e.second.type))) item = e.first;
			if (item.empty() && o[12] == "1")	// createNewSourceOrNodeIfNotExist: in the location named, else the nodes or internals folder
			{
				Obj n;
				n.type = nodes ? T_NODE : T_DOCUMENT; n.name = name;
				n.parent = n.owner = !o[11].empty() ? o[11] : nodes ? kNodes : "89288984-4637-42a8-8999-fcb8334bda68";
				if (int e = create(c, n, false)) return e;
				item = n.id;
			}
			if (item.empty()) continue;
			Strs vals;
			for (size_t col = 1; col < grid[row].size() && col - 1 < attrIds.size(); col++)
			{
				string value = grid[row][col], vid;
				if (attrIds[col - 1].empty()) continue;
				for (Obj* v : values(c, attrIds[col - 1]))	// the file's texts for unassigned and not applicable, when given, name the system values
				{
					string format = v->x("system") != "1" ? "" : v->name == P.prop("unassignedLabel") ? o[13] : o[14];
					if (value == (format.empty() ? v->name : format)) vid = v->id;
				}
				if (vid.empty()) { vid = newGuid(); newValue(c, attrIds[col - 1], vid, value, "", false, false); }
				vals.push_back(vid);
			}
			if (int e = assign(c, item, k, vals)) return e;
		}
		c.w.s16(k);
		return 0;
	});
}

#pragma endregion

#pragma region queries

static Strs words(const string& text)
{
	Strs v;
	string w;
	for (char ch : text + " ")
		if (isalnum((unsigned char)ch) || (unsigned char)ch >= 0x80 || ch == '\'') w += (char)tolower((unsigned char)ch);
		else if (!w.empty()) { v.push_back(w); w.clear(); }
	return v;
}

static Strs scope(Ctx& c, const Strs& items)
{
	Strs v;
	for (auto& e : P.s.objs)
	{
		if (!isSource(e.second.type) || e.second.type == T_AUDIO || e.second.type == T_VIDEO) continue;
		bool in = items.empty();
		for (auto& i : items) in |= i == e.first || i == e.second.parent;
		if (in) v.push_back(e.first);
	}
	return v;
}

// runs a query (its packed nvQueryExtendedProperties): text search codes the matches at a temporary result node,
// word frequency counts the words of the scope, coding query combines the references of the nodes named
static int runQuery(Ctx& c, const string& packed)
{
	Strs t = tokens(packed);
	size_t k = 0;
	auto next = [&]() { return k < t.size() ? t[k++] : string(); };
	int type = (int)stoi64(next());
	Strs items((size_t)stoi64(next()));
	for (auto& i : items) i = next();
	next();
	for (int n = (int)stoi64(next()); n > 0; n--) { next(); next(); next(); }
	for (int n = (int)stoi64(next()); n > 0; n--) next();
	next();
	next(); next();
	string criteria = next();
	std::vector<std::pair<int, string>> coding;	// operator, node
	for (int n = (int)stoi64(next()); n > 0; n--)
	{
		int op = (int)stoi64(next());
		next(); for (int m = (int)stoi64(next()); m > 0; m--) { next(); next(); next(); }
		next(); next(); next(); next(); next(); next(); next();
		next(); string nodeId = next(); next(); next(); next(); next(); next();
		for (int m = (int)stoi64(next()); m > 0; m--) next();
		coding.push_back({op, nodeId});
	}
	next(); next();
	int top = (int)stoi64(next()), minLen = (int)stoi64(next());
	Strs sources = scope(c, items);
	std::vector<void*> scanned, counts;
	for (auto& s : sources) scanned.push_back(W(&P).s16(s).i32(P.get(s)->type).done());
	string result;
	if (type == T_TEXTQUERY || type == T_CODINGQUERY)
	{
		Obj r;
		r.type = T_RESULTNODE; r.name = "Results " + itos(P.rev + 1); r.parent = r.owner = kResults;
		r.ext["temporary"] = "1";
		if (int e = create(c, r, false)) return e;
		result = r.id;
		if (type == T_TEXTQUERY)
		{
			Strs needles = words(criteria);
			for (auto& s : sources)
			{
				std::u16string text = text16(*P.get(s)), low;
				for (char16_t ch : text) low += ch < 128 ? (char16_t)tolower(ch) : ch;
				for (auto& w : needles)
				{
					std::u16string n = u8to16(w);
					for (size_t at = low.find(n); at != std::u16string::npos; at = low.find(n, at + 1)) addRef(P, result, s, (int)at, (int)n.size(), REF_TEXT);
				}
			}
		}
		else
			for (auto& crit : coding)	// And 0, Or 1, Not 2 over the references of each node in turn
			{
				std::vector<Ref> current, theirs;
				for (auto& x : P.s.refs) { if (x.node == result) current.push_back(x); if (x.node == crit.second) theirs.push_back(x); }
				if (&crit == &coding[0] || crit.first == 1) for (auto& x : theirs) addRef(P, result, x.source, x.start, x.length, REF_TEXT);
				else if (crit.first == 2) for (auto& x : theirs) cutRef(P, result, x.source, x.start, x.length);
				else
				{
					for (auto& x : current) cutRef(P, result, x.source, x.start, x.length);
					for (auto& a : current)
						for (auto& b : theirs)
							if (a.source == b.source && a.start < b.start + b.length && b.start < a.start + a.length)
							{
								int s0 = std::max(a.start, b.start);
								addRef(P, result, a.source, s0, std::min(a.start + a.length, b.start + b.length) - s0, REF_TEXT);
							}
				}
			}
	}
	else if (type == T_WORDFREQQUERY)
	{
		Strs stop = stopWords(P, (int)stoi64(P.prop("indexLanguage")));
		std::map<string, int> n;
		int total = 0;
		for (auto& s : sources)
			for (auto& w : words(P.get(s)->content))
				if ((int)u8to16(w).size() >= minLen && std::find(stop.begin(), stop.end(), w) == stop.end()) { n[w]++; total++; }
		std::vector<std::pair<string, int>> sorted(n.begin(), n.end());
		std::stable_sort(sorted.begin(), sorted.end(), [](auto& a, auto& b) { return a.second > b.second; });
		for (int i = 0; i < (int)sorted.size() && (top <= 0 || i < top); i++)
			counts.push_back(W(&P).s8(sorted[i].first).i32((int)u8to16(sorted[i].first).size()).i32(sorted[i].second)
				.f64(total ? 100.0 * sorted[i].second / total : 0).ptr(sarr(P, {})).done());
	}
	else return 7;	// CREATEQUERY_ERROR_QUERY_TYPE_INVALID
	c.w.s16(result).ptr(arr(P, counts)).ptr(arr(P, scanned));
	return 0;
}

EXPORT uint64_t nvCreateQuery_Async(void* pid, const char* newQueryId, const void* queryInfo, BOOL32 absoluteName, CB)
{
	RUN {
		R r(queryInfo);
		R gp(r.ptr());
		Obj q;
		q.id = newQueryId ? newQueryId : "";
		q.name = gp.s16(); q.desc = gp.s16(); q.parent = q.owner = gp.s16();
		if (q.parent.empty()) q.parent = q.owner = kQueries;
		q.ext["query"] = pack(kQuerySpec, r.ptr());
		q.type = (int)stoi64(tokens(q.ext["query"])[0]);
		if (q.type != T_TEXTQUERY && q.type != T_CODINGQUERY && q.type != T_WORDFREQQUERY) return 7;
		if (int e = create(c, q, absoluteName)) return code(e, 6, 3, 2);
		c.w.s16(q.id).s16(q.name);
		return 0;
	});
}

static Obj* query(Ctx& c, const char* id) { Obj* q = P.get(id ? id : ""); return q && !q->x("query").empty() ? q : nullptr; }

EXPORT uint64_t nvGetQueryExtendedProperties_Async(void* pid, const char* queryId, CB)
{
	RUN { Obj* q = query(c, queryId); if (!q) return E_NOSUCH; c.w.ptr(unpack(P, kQuerySpec, q->x("query"))); return 0; });
}

EXPORT uint64_t nvUpdateQueryExtendedProperties_Async(void* pid, const char* queryId, const void* properties, CB)
{
	RUN {
		Obj* q = query(c, queryId);
		if (!q) return 7;	// UPDATEQUERYEXTENDEDPROPERTIES_ERROR_INVALID_BUSINESSOBJECT
		string packed = pack(kQuerySpec, properties), id = q->id;
		if (stoi64(tokens(packed)[0]) != q->type) return E_FAILED;
		P.change();
		P.s.objs[id].ext["query"] = packed;
		P.touch(id, F_PROPS);
		return 0;
	});
}

EXPORT uint64_t nvGetQuerySaveSettings_Async(void* pid, const char* queryId, CB)
{
	RUN { Obj* q = query(c, queryId); if (!q) return E_NOSUCH; c.w.ptr(unpack(P, kSaveSpec, q->x("save"))); return 0; });
}

EXPORT uint64_t nvRunQuery_Async(void* pid, const char* queryId, CB) { RUN { Obj* q = query(c, queryId); if (!q) return E_NOSUCH; return runQuery(c, q->x("query")); }); }
EXPORT uint64_t nvRunAdHocQuery_Async(void* pid, const void* adhocQuery, CB) { RUN { return runQuery(c, pack(kQuerySpec, adhocQuery)); }); }

// SaveOption: 1 new item (named node in a folder or below a node), 2 existing node; the result's references are copied.
// err: the call's codes for an invalid result node, save option, new node folder, new node parent, existing node, empty name
static int storeResult(Ctx& c, const char* resultNodeId, const void* saveSettings, const string& queryId, const int (&err)[6])
{
	Obj* res = node(c, resultNodeId ? resultNodeId : "");
	if (!res) return err[0];
	Strs t = tokens(pack(kSaveSpec, saveSettings));
	string target;
	if (t[0] == "1")
	{
		Obj n;
		n.type = T_NODE; n.name = t[4]; n.desc = t[5];
		n.owner = t[2].empty() ? kNodes : t[2];
		n.parent = t[3].empty() ? n.owner : t[3];
		if (int e = create(c, n, false)) return code(e, t[3].empty() ? err[2] : err[3], E_FAILED, err[5]);
		target = n.id;
	}
	else if (t[0] == "2") { if (!node(c, t[7])) return err[4]; P.change(); target = t[7]; }
	else return err[1];
	for (auto r : std::vector<Ref>(P.s.refs)) if (r.node == res->id) addRef(P, target, r.source, r.start, r.length, r.type);
	if (!queryId.empty()) P.s.objs[queryId].ext["save"] = pack(kSaveSpec, saveSettings);
	c.w.s8(target).s8(P.get(target)->name);
	return 0;
}

EXPORT uint64_t nvStoreExistingQueryResult_Async(void* pid, const char* queryId, const char* resultNodeId, const void* saveSettings, CB)
{
	RUN { Obj* q = query(c, queryId); if (!q) return 2; return storeResult(c, resultNodeId, saveSettings, q->id, {3, 4, 6, 7, 9, 10}); });
}

EXPORT uint64_t nvStoreAdHocQueryResult_Async(void* pid, const void* adhocQuery, const char* resultNodeId, const void* saveSettings, CB)
{
	RUN { return storeResult(c, resultNodeId, saveSettings, "", {2, 6, 8, 9, 11, 12}); });
}

#pragma endregion

#pragma region predicate queries

// PretzelEntityType -> the object types it covers
static bool entity(int e, int type)
{
	switch (e)
	{
		case 0: case 1: return true;
		case 2: return type == T_DOCUMENT;
		case 3: return type == T_MEMO;
		case 4: return type == T_FOLDER || type == T_SEARCHFOLDER;
		case 5: return isNode(type);
		case 6: return type == 8;
		case 7: return type == T_AUDIO || type == T_VIDEO;
		case 8: return type == T_PDF;
		case 9: return type == T_SHORTCUT;
		case 12: return isClassification(type);
		case 13: return type == T_ATTRIBUTE;
		case 14: return type == T_ATTRVALUE;
		case 16: return type == T_DATASET;
		case 17: return isSource(type);
		case 18: return type == T_TEXTQUERY || type == T_CODINGQUERY || type == T_WORDFREQQUERY;
		case 19: return type == T_FRAMEWORK;
		default: return false;
	}
}

static bool field(const Obj& o, string key, string& out)
{
	for (auto& ch : key) ch = (char)tolower((unsigned char)ch);
	if (key == "id" || key == "identifier" || key == "guid") out = o.id;
	else if (key == "name") out = o.name;
	else if (key == "description") out = o.desc;
	else if (key == "parent" || key == "parentid") out = o.parent;
	else if (key == "owner" || key == "ownerid") out = o.owner;
	else if (key == "type" || key == "typeid") out = itos(o.type);
	else if (key == "created" || key == "createddate") out = itos(o.created);
	else if (key == "modified" || key == "modifieddate") out = itos(o.modified);
	else if (key == "createdby") out = o.createdBy;
	else if (key == "modifiedby") out = o.modifiedBy;
	else return false;
	return true;
}

// predicate: empty, or "key = 'value'" / "key != 'value'" terms joined by "and"; anything else cannot be evaluated
static bool parse(const string& predicate, std::vector<std::tuple<string, bool, string>>& terms)
{
	string rest = predicate;
	while (!rest.empty())
	{
		size_t op = rest.find('=');
		if (op == string::npos) return false;
		bool neg = op > 0 && rest[op - 1] == '!';
		string key = rest.substr(0, neg ? op - 1 : op);
		size_t q1 = rest.find('\'', op), q2 = q1 == string::npos ? q1 : rest.find('\'', q1 + 1);
		if (q2 == string::npos) return false;
		key.erase(0, key.find_first_not_of(' '));
		key.erase(key.find_last_not_of(' ') + 1);
		terms.push_back({key, neg, rest.substr(q1 + 1, q2 - q1 - 1)});
		rest = rest.substr(q2 + 1);
		rest.erase(0, rest.find_first_not_of(' '));
		if (rest.empty()) break;
		if (rest.size() < 4 || (rest.compare(0, 4, "and ") != 0 && rest.compare(0, 4, "AND ") != 0)) return false;
		rest = rest.substr(4);
	}
	return true;
}

static int predicate(Ctx& c, int type, const Strs& keys, const char* pred, int start, int count, const void* sortBy, std::vector<void*>& rows)
{
	std::vector<std::tuple<string, bool, string>> terms;
	if (type < 0 || type > 19 || type == 10 || type == 11 || type == 15) return E_FAILED;	// references, memo links, transactions, statistics: not listed here
	if (!parse(pred ? pred : "", terms)) return E_FAILED;
	string tmp;
	for (auto& k : keys) if (!field(Obj(), k, tmp)) return E_FAILED;
	for (auto& t : terms) if (!field(Obj(), std::get<0>(t), tmp)) return E_FAILED;
	std::vector<Obj*> hits;
	for (auto& e : P.s.objs)
	{
		if (!entity(type, e.second.type)) continue;
		bool ok = true;
		for (auto& t : terms) { field(e.second, std::get<0>(t), tmp); ok &= (tmp == std::get<2>(t)) != std::get<1>(t); }
		if (ok) hits.push_back(&e.second);
	}
	std::vector<std::pair<string, bool>> order;
	each(sortBy, [&](const void* o) { R r(o); string k = r.s16(); order.push_back({k, r.i32() != 0}); });
	for (auto& o : order) if (!field(Obj(), o.first, tmp)) return E_FAILED;
	std::stable_sort(hits.begin(), hits.end(), [&](Obj* a, Obj* b) {
		for (auto& o : order)
		{
			string x, y;
			field(*a, o.first, x);
			field(*b, o.first, y);
			if (x != y) return o.second ? x < y : x > y;
		}
		return false;
	});
	for (int i = std::max(0, start); i < (int)hits.size() && (count < 0 || i < start + count); i++)
	{
		std::vector<std::pair<string, void*>> kv;
		for (auto& k : keys) { field(*hits[i], k, tmp); kv.push_back({k, genStr(P, tmp)}); }
		rows.push_back(genDict(P, kv));
	}
	return 0;
}

static uint64_t predicateCall(void* pid, int32_t type, const void* keys, const char* pred, int32_t start, int32_t count, const void* sortBy, bool solo, CB)
{
	RUN {
		std::vector<void*> rows;
		if (int e = predicate(c, type, strs(keys), pred, start, count, sortBy, rows)) return e;
		if (!solo) { c.w.ptr(genArr(P, rows)); return 0; }
		if (rows.size() != 1) return E_FAILED;	// solo: exactly one match
		c.w.ptr(R((const uint8_t*)rows[0] + 8).ptr());
		return 0;
	});
}

EXPORT uint64_t nvPredicateQuery_Async(void* pid, int32_t type, const void* keys, const char* pred, CB) { return predicateCall(pid, type, keys, pred, 0, -1, nullptr, false, CBA); }
EXPORT uint64_t nvPredicateQuerySolo_Async(void* pid, int32_t type, const void* keys, const char* pred, CB) { return predicateCall(pid, type, keys, pred, 0, -1, nullptr, true, CBA); }
EXPORT uint64_t nvPredicateQueryRange_Async(void* pid, int32_t type, const void* keys, const char* pred, int32_t start, int32_t count, CB)
{
	return predicateCall(pid, type, keys, pred, start, count, nullptr, false, CBA);
}
EXPORT uint64_t nvPredicateQuerySorted_Async(void* pid, int32_t type, const void* keys, const char* pred, const void* sortBy, CB)
{
	return predicateCall(pid, type, keys, pred, 0, -1, sortBy, false, CBA);
}
EXPORT uint64_t nvPredicateQueryRangeSorted_Async(void* pid, int32_t type, const void* keys, const char* pred, int32_t start, int32_t count, const void* sortBy, CB)
{
	return predicateCall(pid, type, keys, pred, start, count, sortBy, false, CBA);
}

#pragma endregion

#pragma region framework matrices

EXPORT uint64_t nvCreateFrameworkMatrix_Async(void* pid, const void* generalProperties, const void* layout, BOOL32 absoluteName, CB)
{
	RUN {
		R r(generalProperties);
		Obj m;
		m.type = T_FRAMEWORK;
		m.name = r.s16(); m.desc = r.s16(); m.parent = m.owner = r.s16();
		if (m.parent.empty()) m.parent = m.owner = kFrameworks;
		m.ext["layout"] = pack(kFrameworkSpec, layout);
		if (int e = create(c, m, absoluteName)) return code(e, 7, 5, 2);
		c.w.s16(m.id).s16(m.name);
		return 0;
	});
}

EXPORT uint64_t nvGetFrameworkMatrixLayout_Async(void* pid, const char* frameworkMatrixId, CB)
{
	RUN { Obj* m = P.get(frameworkMatrixId ? frameworkMatrixId : "", {T_FRAMEWORK}); if (!m) return E_NOSUCH; c.w.ptr(unpack(P, kFrameworkSpec, m->x("layout"))); return 0; });
}

EXPORT uint64_t nvUpdateFrameworkMatrixLayout_Async(void* pid, const char* frameworkMatrixId, const void* layout, CB)
{
	RUN {
		Obj* m = P.get(frameworkMatrixId ? frameworkMatrixId : "", {T_FRAMEWORK});
		if (!m) return E_NOSUCH;
		string id = m->id;
		P.change();
		P.s.objs[id].ext["layout"] = pack(kFrameworkSpec, layout);
		P.touch(id, F_PROPS);
		return 0;
	});
}

#pragma endregion
