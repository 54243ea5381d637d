// Stands in for slayer.dll, the native NVivo engine (no real engine can be had here).
// Exports for sources: create and import (documents, PDFs, audio, video, externals, datasets, streams),
// read and edit, fetch data, memos and memo links, export, and document conversion.
// Source content is kept as text; files handed back are written to a temporary folder of the project.
#include "slayer.h"
#include <algorithm>
#include <filesystem>
#include <sstream>

static const char* kInternals = "89288984-4637-42a8-8999-fcb8334bda68";
static const char* kExternals = "ef0b2cde-0011-4402-b2da-a46835002ee8";
static const char* kMemos = "873a1261-0a3e-4aad-ba0b-ed541eb4d56f";
static const char* kExternalSpec = "[ww[wu]]iwwwwiiw";	// nvExternalProperties
static const char* kExternalKeys[] = {"externalType", "contentType", "unitType", "file", "location", "start", "end", "mime"};	// its fields after the general properties
static const char* kColumnSpec = "iiwiiii";	// nvDatasetColumn
static const char* kSettingSpec = "{iiwiiii}{ib}{iibwibwb}";	// nvDatasetColumnSetting

#pragma region create and import

// nvClassificationAttributeValues {nvBusinessObjectId* classificationId; nvBusinessObjectIdArray* attributeValueIds}
static int classify(Project& p, Obj& o, const string& cls, const Strs& values)
{
	if (cls.empty()) return 0;
	Obj* k = p.get(cls);
	if (!k || !isClassification(k->type)) return 8;	// *_ERROR_INVALID_CLASSIFICATION
	o.ext["classification"] = cls;
	for (auto& v : values)
	{
		Obj* val = p.get(v, {T_ATTRVALUE});
		Obj* attr = val ? p.get(val->parent) : nullptr;
		if (!attr || attr->parent != cls) return 9;	// *_ERROR_INVALID_ATTRIBUTE_VALUES
		o.ext["av:" + attr->id] = v;
	}
	return 0;
}

static int classifyArg(Project& p, Obj& o, const void* classification)
{
	R r(classification);
	string cls = r.id();
	return classify(p, o, cls, ids(r.ptr()));
}

// nvDataSource {int32 type; Buffer* buffer; char16 plainText}
static void setData(Obj& o, const void* data)
{
	R r(data);
	o.ext["dataType"] = itos(r.i32());
	R buf(r.ptr());
	auto bytes = (const char*)buf.ptr();
	int64_t n = buf.i64();
	string text = r.s16();
	o.content = !text.empty() || !bytes ? text : string(bytes, n);
}

static uint64_t createSource(void* pid, int type, const char* folder, const void* gp, const void* data, bool absoluteName, const void* classification,
	const void* options, const string& external, CB)
{
	RUN {
		Obj o;
		o.type = type;
		if (!external.empty())
		{
			Strs t = tokens(external);
			o.name = t[0]; o.desc = t[1]; o.parent = t[2];
			for (int i = 0; i < 8; i++) o.ext[kExternalKeys[i]] = t[4 + i];
		}
		else { R r(gp); o.name = r.s16(); o.desc = r.s16(); o.parent = r.id(); }
		if (o.parent.empty()) o.parent = folder;
		o.owner = o.parent;
		setData(o, data);
		auto args = dict(options);
		o.id = args["guid"];
		if (args.count("mimeType")) o.ext["mime"] = args["mimeType"];
		if (int e = classifyArg(P, o, classification)) return e;
		if (int e = create(c, o, absoluteName)) return e;
		c.w.s16(o.id);
		return 0;
	});
}

EXPORT uint64_t nvCreateDocument_Async(void* pid, const void* gp, const void* data, BOOL32 absoluteName, const void* classification, const void* options, CB)
{
	return createSource(pid, T_DOCUMENT, kInternals, gp, data, absoluteName, classification, options, "", CBA);
}
EXPORT uint64_t nvCreateMemo_Async(void* pid, const void* gp, const void* data, BOOL32 absoluteName, const void* classification, const void* options, CB)
{
	return createSource(pid, T_MEMO, kMemos, gp, data, absoluteName, classification, options, "", CBA);
}
EXPORT uint64_t nvCreateVideo_Async(void* pid, const void* gp, const void* data, BOOL32 absoluteName, const void* classification, CB)
{
	return createSource(pid, T_VIDEO, kInternals, gp, data, absoluteName, classification, nullptr, "", CBA);
}
EXPORT uint64_t nvCreateAudio_Async(void* pid, const void* gp, const void* data, BOOL32 absoluteName, const void* classification, CB)
{
	return createSource(pid, T_AUDIO, kInternals, gp, data, absoluteName, classification, nullptr, "", CBA);
}
EXPORT uint64_t nvCreateExternal_Async(void* pid, const void* externalProperties, const void* data, BOOL32 absoluteName, const void* classification, const void* options, CB)
{
	return createSource(pid, T_EXTERNAL, kExternals, nullptr, data, absoluteName, classification, options, pack(kExternalSpec, externalProperties), CBA);
}

EXPORT uint64_t nvImportFileRequest_Async(void* pid, CB)
{
	RUN { string f = tempFile(P, ".import"); if (!writeFile(f, "")) return E_FAILED; c.w.s16(f); return 0; });
}

// reads the file at url into a new source below owner (default folder when none); name defaults to the file name
static int importFile(Ctx& c, Obj& o, const char* url, const char* name, const void* owner, const char* folder, bool embed)
{
	bool ok;
	string data = readFile(url ? url : "", &ok);
	if (!ok) return E_FAILED;
	o.name = name && *name ? name : stem(url);
	o.parent = o.owner = R(owner).s16();
	if (o.parent.empty()) o.parent = o.owner = folder;
	if (embed) o.content = data;
	o.ext["size"] = itos(data.size());
	if (int e = create(c, o, false)) return e;
	c.w.s16(o.id).s16(o.name);
	return 0;
}

EXPORT uint64_t nvImportDocument_Async(void* pid, const char* url, const char* name, const void* owner, const void* properties, const void* options, CB)
{
	RUN {
		Obj o;
		o.type = T_DOCUMENT;
		o.ext["mime"] = R(properties).s16();
		o.id = dict(options)["guid"];
		return importFile(c, o, url, name, owner, kInternals, true);
	});
}

EXPORT uint64_t nvImportPDF_Async(void* pid, const char* url, const char* name, const void* owner, int64_t checksum, const char* password, CB)
{
	RUN {
		Obj o;
		o.type = T_PDF;
		o.ext["checksum"] = itos(checksum);
		o.ext["password"] = password ? password : "";
		o.ext["mime"] = "application/pdf";
		return importFile(c, o, url, name, owner, kInternals, true);
	});
}

static uint64_t importStream(void* pid, bool embed, const char* url, const char* name, const void* owner, int32_t type, int32_t duration, uint64_t size,
	int64_t checksum, int32_t currentTime, const char* compoundRegion, const char* hiddenTranscriptProperties, const char* waveformUrl, CB)
{
	RUN {
		if (type != T_AUDIO && type != T_VIDEO) return E_FAILED;
		Obj o;
		o.type = type;
		o.ext = {{"duration", itos(duration)}, {"checksum", itos(checksum)}, {"currentTime", itos(currentTime)},
			{"compoundRegion", compoundRegion ? compoundRegion : ""}, {"hiddenTranscript", hiddenTranscriptProperties ? hiddenTranscriptProperties : ""},
			{"waveform", waveformUrl ? waveformUrl : ""}, {"embedded", embed ? "1" : "0"}, {"file", embed ? "" : pathOf(url ? url : "")}};
		if (int e = importFile(c, o, url, name, owner, kInternals, embed)) return e;
		if (size) P.s.objs[o.id].ext["size"] = itos(size);
		return 0;
	});
}

EXPORT uint64_t nvImportStream_Async(void* pid, const char* url, const char* name, const void* owner, int32_t type, int32_t duration, uint64_t size, int64_t checksum,
	int32_t currentTime, const char* compoundRegion, const char* hiddenTranscriptProperties, const char* waveformUrl, CB)
{
	return importStream(pid, true, url, name, owner, type, duration, size, checksum, currentTime, compoundRegion, hiddenTranscriptProperties, waveformUrl, CBA);
}

EXPORT uint64_t nvImportStreamAsExternalLink_Async(void* pid, const char* sourcePath, const char* name, const void* owner, int32_t type, int32_t duration, uint64_t size,
	int64_t checksum, int32_t currentTime, const char* compoundRegion, const char* hiddenTranscriptProperties, const char* waveformUrl, CB)
{
	return importStream(pid, false, sourcePath, name, owner, type, duration, size, checksum, currentTime, compoundRegion, hiddenTranscriptProperties, waveformUrl, CBA);
}

// datasets: the content is the delimited text (first line the header); columns as packed nvDatasetColumn lines
static std::vector<Strs> rows(const Obj& o) { return delimited(o.content, o.x("separator").empty() ? ',' : o.x("separator")[0], '"'); }

EXPORT uint64_t nvImportDataset_Async(void* pid, const char* url, const char* name, const void* owner, int32_t dataSourceType, const void* columnList, const void* options, CB)
{
	RUN {
		if (dataSourceType != 0) return E_FAILED;	// ImportDatasetSourceType.Text: the one this stand-in reads
		Obj o;
		o.type = T_DATASET;
		auto args = dict(options);
		string f = pathOf(url ? url : "");
		o.ext["separator"] = args.count("separator") ? args["separator"] : f.size() > 4 && f.substr(f.size() - 4) == ".txt" ? "\t" : ",";
		string cols;
		each(columnList, [&](const void* col) { cols += pack(kColumnSpec, R(col).ptr()) + "\n"; });
		if (int e = importFile(c, o, url, name, owner, kInternals, true)) return e;
		Obj& d = P.s.objs[o.id];
		if (cols.empty())
		{
			auto all = rows(d);
			int i = 0;
			for (auto& h : all.empty() ? Strs() : all[0]) { cols += itos(0) + '\x1f' + "0\x1f" + h + '\x1f' + itos(i) + '\x1f' + itos(i) + "\x1f" "1\x1f" "100\x1f\n"; i++; }
		}
		d.ext["columns"] = cols;
		return 0;
	});
}

EXPORT uint64_t nvUpdateDocument_Async(void* pid, const char* url, const void* id, const void* properties, const void* referencesUpdated, const void* referencesInserted,
	const void* referencesDeleted, const void* options, CB)
{
	RUN {
		Obj* o = P.get(R(id).s16(), {T_DOCUMENT, T_MEMO});
		if (!o) return E_NOSUCH;
		string oid = o->id, text = o->content;
		if (url && *url) { bool ok; text = readFile(url, &ok); if (!ok) return E_FAILED; }
		string mime = R(properties).s16();
		P.change();
		Obj& d = P.s.objs[oid];
		d.content = text;
		if (!mime.empty()) d.ext["mime"] = mime;
		d.modified = nowMs();
		d.modifiedBy = user(P);
		each(referencesUpdated, [&](const void* e) {
			R r(e);
			string rid = r.id(); r.i32(); r.ptr(); r.ptr();
			R range(r.ptr());
			for (auto& ref : P.s.refs) if (ref.id == rid) { ref.start = range.i32(); ref.length = range.i32(); }
		});
		each(referencesInserted, [&](const void* e) {
			R r(e);
			Ref ref;
			ref.id = r.s16(); ref.type = r.i32(); ref.source = r.s16(); ref.node = r.s16();
			R range(r.ptr());
			ref.start = range.i32(); ref.length = range.i32(); ref.created = r.i64();
			if (ref.id.empty()) ref.id = newGuid();
			if (ref.source.empty()) ref.source = oid;
			if (P.get(ref.node)) P.s.refs.push_back(ref);
		});
		Strs gone = strs(referencesDeleted);
		P.s.refs.erase(std::remove_if(P.s.refs.begin(), P.s.refs.end(), [&](const Ref& r) { return std::find(gone.begin(), gone.end(), r.id) != gone.end(); }), P.s.refs.end());
		P.touch(oid, F_CONTENT);
		return 0;
	});
}

#pragma endregion

#pragma region read and edit

static Obj* source(Ctx& c, const char* id) { Obj* o = P.get(id ? id : ""); return o && isSource(o->type) ? o : nullptr; }

EXPORT uint64_t nvGetSource_Async(void* pid, const char* guid, CB)
{
	RUN {
		Obj* o = source(c, guid);
		if (!o) return E_NOSUCH;
		std::set<string> nodes;
		int refs = refCount(P, o->id, false, &nodes);
		c.w.ptr(W(&P).ptr(boStruct(P, *o)).i32((int)nodes.size()).i32(refs).i32(!o->x("memo").empty()).done());
		return 0;
	});
}

static void* sourceProps(Project& p, const Obj& o) { return W(&p).s8(o.name).s8(o.desc).done(); }

EXPORT uint64_t nvGetSourceProperties_Async(void* pid, const char* documentId, CB)
{
	RUN { Obj* o = source(c, documentId); if (!o) return E_NOSUCH; c.w.ptr(sourceProps(P, *o)).ptr(assignedClass(P, *o)); return 0; });
}

EXPORT uint64_t nvGetMultipleSourceProperties_Async(void* pid, const void* documentIds, CB)
{
	RUN {
		std::vector<void*> props, classes;
		for (auto& id : strs(documentIds))
		{
			Obj* o = source(c, id.c_str());
			if (!o) return E_NOSUCH;
			props.push_back(sourceProps(P, *o));
			classes.push_back(assignedClass(P, *o));
		}
		c.w.ptr(arr(P, props)).ptr(arr(P, classes));
		return 0;
	});
}

EXPORT uint64_t nvGetPDFExtendedProperties_Async(void* pid, const char* id, CB)
{
	RUN { Obj* o = P.get(id ? id : "", {T_PDF}); if (!o) return E_NOSUCH; c.w.i64(stoi64(o->x("checksum"))).s16(o->x("password")); return 0; });
}

EXPORT uint64_t nvGetDocumentExtendedProperties_Async(void* pid, const char* id, CB)
{
	RUN { Obj* o = P.get(id ? id : "", {T_DOCUMENT, T_MEMO}); if (!o) return E_NOSUCH; c.w.ptr(W(&P).s16(o->x("mime")).done()); return 0; });
}

EXPORT uint64_t nvGetStreamExtendedProperties_Async(void* pid, const char* id, CB)
{
	RUN {
		Obj* o = P.get(id ? id : "", {T_AUDIO, T_VIDEO});
		if (!o) return E_NOSUCH;
		c.w.s16(o->x("file")).u64(stoi64(o->x("size"))).i64(stoi64(o->x("checksum"))).i32((int)stoi64(o->x("currentTime")))
			.s16(o->x("compoundRegion")).s16(o->x("hiddenTranscript"));
		return 0;
	});
}

static std::vector<Strs> columns(const Obj& o)
{
	std::vector<Strs> v;
	std::istringstream in(o.x("columns"));
	string line;
	while (std::getline(in, line)) if (!line.empty()) v.push_back(tokens(line));
	return v;
}

EXPORT uint64_t nvGetDatasetExtendedProperties_Async(void* pid, const char* id, CB)
{
	RUN {
		Obj* o = P.get(id ? id : "", {T_DATASET});
		if (!o) return E_NOSUCH;
		std::vector<void*> cols;
		for (auto& l : columns(*o)) { string s; for (auto& t : l) s += t + '\x1f'; cols.push_back(unpack(P, kColumnSpec, s)); }
		void* st = unpack(P, kSettingSpec, o->x("settings"));
		R r(st);
		r.ptr();
		const void* sorts = r.ptr();
		const void* filters = r.ptr();
		int n = (int)rows(*o).size();
		c.w.u64(o->content.size()).i32(n > 0 ? n - 1 : 0).ptr(arr(P, cols)).ptr(sorts).ptr(filters);
		return 0;
	});
}

// ColumnFilterOperator: 1 Equals, 2 NotEqual, 3 Contains, 4 NotContains, 5 IsBlank, 6 IsNotBlank, 7 <, 8 >, 9 <=, 10 >=
static bool passes(const string& v, int op, const string& x)
{
	double a = strtod(v.c_str(), nullptr), b = strtod(x.c_str(), nullptr);
	switch (op)
	{
		case 1: return v == x;
		case 2: return v != x;
		case 3: return v.find(x) != string::npos;
		case 4: return v.find(x) == string::npos;
		case 5: return v.empty();
		case 6: return !v.empty();
		case 7: return a < b;
		case 8: return a > b;
		case 9: return a <= b;
		case 10: return a >= b;
		default: return true;
	}
}

// page numbers start at 0; the page is an array of rows, each an array of the visible cells (all when none named)
EXPORT uint64_t nvGetDatasetPage_Async(void* pid, const char* id, int32_t rowsPerPage, int32_t pageNumber, const void* visibleColumnIndexes, const void* columnSorts,
	const void* columnFilters, CB)
{
	RUN {
		Obj* o = P.get(id ? id : "", {T_DATASET});
		if (!o || rowsPerPage <= 0 || pageNumber < 0) return o ? E_FAILED : E_NOSUCH;
		auto all = rows(*o);
		if (!all.empty()) all.erase(all.begin());
		std::vector<Strs> kept;
		for (auto& row : all)
		{
			bool ok = true;
			each(columnFilters, [&](const void* f) {
				R r(f);
				int col = r.i32(), op1 = r.i32(); r.u8();
				string v1 = r.s16();
				int op2 = r.i32(); r.u8();
				string v2 = r.s16();
				string cell = col >= 0 && col < (int)row.size() ? row[col] : "";
				ok = ok && passes(cell, op1, v1) && (op2 == 0 || passes(cell, op2, v2));
			});
			if (ok) kept.push_back(row);
		}
		std::vector<std::pair<int, bool>> sorts;
		each(columnSorts, [&](const void* s) { R r(s); int col = r.i32(); sorts.push_back({col, r.u8() != 0}); });
		std::stable_sort(kept.begin(), kept.end(), [&](const Strs& a, const Strs& b) {
			for (auto& s : sorts)
			{
				string x = s.first < (int)a.size() ? a[s.first] : "", y = s.first < (int)b.size() ? b[s.first] : "";
				if (x != y) return s.second ? x < y : x > y;
			}
			return false;
		});
		auto visible = ints(visibleColumnIndexes);
		std::vector<void*> page;
		for (int i = pageNumber * rowsPerPage; i < (int)kept.size() && i < (pageNumber + 1) * rowsPerPage; i++)
		{
			std::vector<void*> cells;
			if (visible.empty()) for (auto& cell : kept[i]) cells.push_back(genStr(P, cell));
			for (int v : visible) cells.push_back(genStr(P, v >= 0 && v < (int)kept[i].size() ? kept[i][v] : ""));
			page.push_back(genArr(P, cells));
		}
		c.w.ptr(genArr(P, page));
		return 0;
	});
}

EXPORT uint64_t nvUpdateDatasetColumnSettings_Async(void* pid, const char* id, const void* datasetColumnSetting, const void* options, CB)
{
	RUN {
		Obj* o = P.get(id ? id : "", {T_DATASET});
		if (!o) return E_NOSUCH;
		string oid = o->id;
		auto args = dict(options);
		Strs t = tokens(pack(kSettingSpec, datasetColumnSetting));
		P.change();
		Obj& d = P.s.objs[oid];
		size_t k = 0;
		int ncols = (int)stoi64(t[k++]);
		if (ncols > 0)
		{
			string cols;
			for (int i = 0; i < ncols; i++) { for (int f = 0; f < 7; f++) cols += t[k++] + '\x1f'; cols += "\n"; }
			d.ext["columns"] = cols;
		}
		// sorts and filters: an empty list keeps the stored one unless the clear option says otherwise
		auto part = [&](size_t width) { size_t n = (size_t)stoi64(t[k++]); Strs v(t.begin() + k, t.begin() + k + n * width); k += n * width; return v; };
		Strs sorts = part(2), filters = part(8);
		Strs old = tokens(d.x("settings"));
		size_t j = old.empty() ? 0 : 1;
		auto oldPart = [&](size_t width) { if (j >= old.size()) return Strs(); size_t n = (size_t)stoi64(old[j++]); Strs v(old.begin() + j, old.begin() + j + n * width); j += n * width; return v; };
		Strs oldSorts = oldPart(2), oldFilters = oldPart(8);
		if (sorts.empty() && args["clearAllColumnSorts"] != "true") sorts = oldSorts;
		if (filters.empty() && args["clearAllColumnFilters"] != "true") filters = oldFilters;
		string packed = "0\x1f" + itos(sorts.size() / 2) + '\x1f';
		for (auto& v : sorts) packed += v + '\x1f';
		packed += itos(filters.size() / 8) + '\x1f';
		for (auto& v : filters) packed += v + '\x1f';
		d.ext["settings"] = packed;
		P.touch(oid, F_PROPS);
		return 0;
	});
}

EXPORT uint64_t nvEnterEditMode_Async(void* pid, const char* id, const void* options, CB)
{
	RUN {
		Obj* o = source(c, id);
		if (!o) return E_NOSUCH;
		if (!P.editing.insert(o->id).second) return 2;	// ENTEREDITMODE_ERROR_ALREADY_EXCLUSIVELY_LOCKED
		c.w.i32(0);
		return 0;
	});
}

EXPORT uint64_t nvLeaveEditMode_Async(void* pid, const char* id, CB)
{
	RUN { Obj* o = source(c, id); if (!o) return E_NOSUCH; c.w.i32(P.editing.erase(o->id) ? 0 : 1); return 0; });
}

EXPORT uint64_t nvUpdateStreamSourceProperties_Async(void* pid, const void* id, const void* options, CB)
{
	RUN {
		Obj* o = P.get(R(id).s16(), {T_AUDIO, T_VIDEO});
		if (!o) return E_NOSUCH;
		string oid = o->id;
		auto args = dict(options);
		P.change();
		Obj& s = P.s.objs[oid];
		if (args.count("fileSize")) s.ext["size"] = args["fileSize"];
		if (args.count("checksum")) s.ext["checksum"] = args["checksum"];
		if (args.count("waveformUrl")) s.ext["waveform"] = args["waveformUrl"];
		P.touch(oid, F_PROPS);
		return 0;
	});
}

EXPORT uint64_t nvLinkOrEmbedStreamSource_Async(void* pid, const void* id, BOOL32 embedded, const char* filePath, const void* options, CB)
{
	RUN {
		Obj* o = P.get(R(id).s16(), {T_AUDIO, T_VIDEO});
		if (!o) return E_NOSUCH;
		string oid = o->id, path = pathOf(filePath ? filePath : o->x("file")), data;
		if (embedded) { bool ok; data = readFile(path, &ok); if (!ok) return E_FAILED; }
		P.change();
		Obj& s = P.s.objs[oid];
		s.ext["embedded"] = embedded ? "1" : "0";
		s.ext["file"] = embedded ? "" : path;
		s.content = embedded ? data : "";
		P.touch(oid, F_CONTENT);
		return 0;
	});
}

EXPORT uint64_t nvGetExternalProperties_Async(void* pid, const char* id, CB)
{
	RUN {
		Obj* o = P.get(id ? id : "", {T_EXTERNAL});
		if (!o) return E_NOSUCH;
		string packed = o->name + '\x1f' + o->desc + '\x1f' + o->owner + "\x1f" "0\x1f";
		for (const char* k : kExternalKeys) packed += o->x(k) + '\x1f';
		c.w.ptr(unpack(P, kExternalSpec, packed)).ptr(assignedClass(P, *o));
		return 0;
	});
}

EXPORT uint64_t nvUpdateExternalProperties_Async(void* pid, const void* id, const void* externalProperties, CB)
{
	RUN {
		Obj* o = P.get(R(id).s16(), {T_EXTERNAL});
		if (!o) return E_NOSUCH;
		Strs t = tokens(pack(kExternalSpec, externalProperties));
		if (int e = rename(c, *o, t[0], t[1], true)) return e;
		for (int i = 0; i < 8; i++) P.s.objs[o->id].ext[kExternalKeys[i]] = t[4 + i];
		return 0;
	});
}

static string plain(const string& text, bool strip)
{
	if (!strip) return text;
	string o;
	for (char ch : text)
		if (isspace((unsigned char)ch)) { if (!o.empty() && o.back() != ' ') o += ' '; }
		else o += ch;
	while (!o.empty() && o.back() == ' ') o.pop_back();
	return o;
}

EXPORT uint64_t nvGetPlainText_Async(void* pid, const char* id, BOOL32 stripWhitespace, CB)
{
	RUN {
		Obj* o = source(c, id);
		if (!o) return E_NOSUCH;
		string f = tempFile(P, ".txt");
		if (!writeFile(f, plain(o->content, stripWhitespace))) return E_FAILED;
		c.w.s16(f);
		return 0;
	});
}

#pragma endregion

#pragma region fetch data

EXPORT uint64_t nvFetchData_Async(void* pid, const char* id, CB)
{
	RUN {
		Obj* o = source(c, id);
		if (!o) return E_NOSUCH;
		if (!o->x("file").empty() && o->x("embedded") != "1") { c.w.s16(o->x("file")).i32(0); return 0; }
		string f = tempFile(P, o->type == T_PDF ? ".pdf" : ".dat");
		if (!writeFile(f, o->content)) return E_FAILED;
		c.w.s16(f).i32(1);
		return 0;
	});
}

EXPORT uint64_t nvFetchWaveformData_Async(void* pid, const char* id, CB)
{
	RUN { Obj* o = P.get(id ? id : "", {T_AUDIO, T_VIDEO}); if (!o) return E_NOSUCH; if (o->x("waveform").empty()) return E_FAILED; c.w.s16(o->x("waveform")); return 0; });
}

EXPORT uint64_t nvFinishedFetchingData_Async(void* pid, const char* url, CB)
{
	RUN {
		std::filesystem::path f(pathOf(url ? url : ""));
		if (f.parent_path() != std::filesystem::path(tempFile(P, "")).parent_path()) return E_FAILED;	// only files this project handed out
		std::error_code ec;
		return std::filesystem::remove(f, ec) ? 0 : E_FAILED;
	});
}

#pragma endregion

#pragma region memos and links

EXPORT uint64_t nvLinkMemo_Async(void* pid, const void* businessObjectId, const void* memoId, CB)
{
	RUN {
		Obj* o = P.get(R(businessObjectId).s16());
		Obj* m = P.get(R(memoId).s16(), {T_MEMO});
		if (!o || !m) return E_NOSUCH;
		for (auto& e : P.s.objs) if (e.second.x("memo") == m->id) return E_FAILED;	// a memo links one item
		if (!o->x("memo").empty()) return E_FAILED;
		string oid = o->id, mid = m->id;
		P.change();
		P.s.objs[oid].ext["memo"] = mid;
		P.touch(oid, F_PROPS);
		return 0;
	});
}

EXPORT uint64_t nvUnlinkMemo_Async(void* pid, const void* businessObjectId, CB)
{
	RUN {
		Obj* o = P.get(R(businessObjectId).s16());
		if (!o) return 3;	// UNLINKMEMO_ERROR_INVALID_BUSINESSOBJECT
		if (o->x("memo").empty()) return 2;	// UNLINKMEMO_ERROR_NO_LINKED_MEMO
		string oid = o->id;
		P.change();
		P.s.objs[oid].ext.erase("memo");
		P.touch(oid, F_PROPS);
		return 0;
	});
}

EXPORT uint64_t nvFindLinkedMemo_Async(void* pid, const char* businessObjectId, CB)
{
	RUN { Obj* o = P.get(businessObjectId ? businessObjectId : ""); if (!o) return E_FAILED; c.w.s16(o->x("memo")); return 0; });
}

EXPORT uint64_t nvFindLinkedBusinessObject_Async(void* pid, const char* memoId, CB)
{
	RUN {
		Obj* m = P.get(memoId ? memoId : "", {T_MEMO});
		if (!m) return E_FAILED;
		string found;
		for (auto& e : P.s.objs) if (e.second.x("memo") == m->id) found = e.first;
		c.w.s16(found);
		return 0;
	});
}

#pragma endregion

#pragma region export and conversion

static Strs formats(const Obj& o)
{
	if (o.type == T_DATASET) return {"text/csv", "text/plain"};
	if (o.type == T_AUDIO || o.type == T_VIDEO || o.type == T_PDF) return {"application/octet-stream", "text/plain"};
	return {"text/plain", "text/html"};
}

static string html(const string& text)
{
	string o = "<html><body><p>";
	for (char ch : text)
		o += ch == '<' ? "&lt;" : ch == '>' ? "&gt;" : ch == '&' ? "&amp;" : ch == '\n' ? "</p>\n<p>" : string(1, ch);
	return o + "</p></body></html>\n";
}

EXPORT uint64_t nvGetSupportedExportFormatsForSource_Async(void* pid, const char* id, CB)
{
	RUN { Obj* o = P.get(id ? id : ""); if (!o) return E_NOSUCH; if (!isSource(o->type)) return 3; c.w.ptr(sarr(P, formats(*o))); return 0; });	// 3: NOT_A_SOURCE
}

EXPORT uint64_t nvExport_Async(void* pid, const char* id, const char* mimeType, const void* options, CB)
{
	RUN {
		Obj* item = P.get(id ? id : "");
		if (!item) return E_NOSUCH;
		if (!isSource(item->type)) return 6;	// EXPORT_ERROR_INVALID_ENTITY_TYPE
		string mime = mimeType ? mimeType : "";
		Strs ok = formats(*item);
		if (std::find(ok.begin(), ok.end(), mime) == ok.end()) return 5;	// EXPORT_ERROR_UNSUPPORTED_CONVERSION
		string f = tempFile(P, mime == "text/html" ? ".html" : mime == "text/csv" ? ".csv" : ".txt");
		if (!writeFile(f, mime == "text/html" ? html(item->content) : item->content)) return E_FAILED;
		c.w.s16(f);
		return 0;
	});
}

EXPORT uint64_t nvStartDocumentConversion_Async(void* pid, CB)
{
	RUN { string f = tempFile(P, ".source"); if (!writeFile(f, "")) return E_FAILED; c.w.s8(f); return 0; });
}

static string stripTags(const string& h)
{
	string o;
	bool tag = false;
	for (size_t i = 0; i < h.size(); i++)
	{
		if (h[i] == '<') { tag = true; if (h.compare(i, 3, "</p") == 0 || h.compare(i, 3, "<br") == 0) o += '\n'; }
		else if (h[i] == '>') tag = false;
		else if (!tag) o += h[i];
	}
	return o;
}

// converts text, HTML and plain-text-like files; a type with no text the stand-in can read gives an error
EXPORT uint64_t nvPerformDocumentConversion_Async(void* pid, const char* sourceURL, const char* mimeType, const void* options, CB)
{
	RUN {
		bool ok;
		string data = readFile(sourceURL ? sourceURL : "", &ok), mime = mimeType ? mimeType : "";
		if (!ok) return E_FAILED;
		if (mime.rfind("text/", 0) != 0) return E_FAILED;
		string text = mime == "text/html" ? stripTags(data) : data;
		string doc = tempFile(P, ".html"), txt = tempFile(P, ".txt");
		if (!writeFile(doc, html(text)) || !writeFile(txt, text)) return E_FAILED;
		c.w.s16(doc).s16(txt);
		return 0;
	});
}

EXPORT uint64_t nvEndDocumentConversion_Async(void* pid, const char* source_url, const char* document_url, const char* plaintext_url, CB)
{
	RUN {
		std::error_code ec;
		for (const char* u : {source_url, document_url, plaintext_url}) if (u && *u) std::filesystem::remove(pathOf(u), ec);
		return 0;
	});
}

#pragma endregion
