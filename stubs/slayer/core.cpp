// Stands in for slayer.dll, the native NVivo engine (no real engine can be had here).
// Core: the stack and version entry points, create/open/close of a project file (plain text),
// the in-memory store, revisions, subscriptions, and the marshalling helpers.
#include "slayer.h"
#include <chrono>
#include <cstdlib>
#include <filesystem>
#include <fstream>
#include <random>
#include <sstream>
#include <unistd.h>

namespace fs = std::filesystem;

static std::mutex gLock;
static std::set<Project*> gProjects;
static Project gOrphan;	// answers calls made on an unknown project handle
static bool gStarted = false;
static const int kSchema = 1;

// the 22 system folders the library names (NVIVO_SYSTEM_*_FOLDER_ID), with their FolderContentsType
static const struct { const char* id; const char* name; int contents; } kSystemFolders[] = {
	{"89288984-4637-42a8-8999-fcb8334bda68", "Internals", 1}, {"ef0b2cde-0011-4402-b2da-a46835002ee8", "Externals", 2},
	{"873a1261-0a3e-4aad-ba0b-ed541eb4d56f", "Memos", 3}, {"f1450eed-d162-4cc9-b45d-6724156f7220", "Nodes", 4},
	{"22feff40-2a40-4cd2-8432-cd34d59596cd", "Node Matrices", 6}, {"22f3f7c5-795e-46da-81ef-c0e8ac5f4be8", "Relationships", 5},
	{"661815a8-37e9-4b73-b85c-bd8f8bd9d9b1", "Sets", 7}, {"825192be-7862-41d6-b370-d53ff21ab1fa", "Search Folders", 20},
	{"c305768f-b6e6-458e-a103-05e8f3b4f4ec", "Queries", 9}, {"1caff737-3567-4f9c-8cbf-af8d162daee2", "Results", 10},
	{"1c4980cf-a824-4f08-a227-5ba7d96fba02", "Models", 11}, {"d983839d-61d5-4d48-86fc-b7823e1ea892", "Memo Links", 12},
	{"14aab117-972a-4ec1-b7e3-5db21c4e071e", "See Also Links", 13}, {"bfd30254-74c5-46e6-9e1c-ca3918508c43", "Annotations", 14},
	{"72218145-56bb-4ffa-a6d5-348f5d4766f1", "Source Classifications", 15}, {"987effb2-cc02-469b-9bb3-e345bb8f8362", "Node Classifications", 16},
	{"287a0505-40ac-4c5d-aeaf-cad2c4907094", "Relationship Types", 17}, {"76ef5ea7-07cc-4c7f-97e2-d498285c1706", "Result Queries", 18},
	{"75dbb569-0a51-48f7-ae85-ad667ddbb8dd", "Reports", 21}, {"1c4bb340-80fc-4452-8ac0-99422f7b3be4", "Extracts", 22},
	{"243b1868-533c-47dc-b53d-aab01aa3dbcd", "Framework Matrices", 23}, {"b7f9eb44-fd6e-43cb-bd56-b3892dc150d7", "Summaries", 24},
};

#pragma region text and ids

string u16to8(const char16_t* s)
{
	string o;
	if (!s) return o;
	for (; *s; s++)
	{
		uint32_t c = *s;
		if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000) c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
		if (c < 0x80) o += (char)c;
		else if (c < 0x800) { o += (char)(0xC0 | c >> 6); o += (char)(0x80 | (c & 63)); }
		else if (c < 0x10000) { o += (char)(0xE0 | c >> 12); o += (char)(0x80 | (c >> 6 & 63)); o += (char)(0x80 | (c & 63)); }
		else { o += (char)(0xF0 | c >> 18); o += (char)(0x80 | (c >> 12 & 63)); o += (char)(0x80 | (c >> 6 & 63)); o += (char)(0x80 | (c & 63)); }
	}
	return o;
}

std::u16string u8to16(const string& s)
{
	std::u16string o;
	for (size_t i = 0; i < s.size();)
	{
		uint32_t c = (uint8_t)s[i];
		int n = c < 0x80 ? 0 : c < 0xE0 ? 1 : c < 0xF0 ? 2 : 3;
		c = n == 0 ? c : n == 1 ? c & 31 : n == 2 ? c & 15 : c & 7;
		for (int k = 1; k <= n && i + k < s.size(); k++) c = c << 6 | ((uint8_t)s[i + k] & 63);
		i += n + 1;
		if (c >= 0x10000) { c -= 0x10000; o += (char16_t)(0xD800 + (c >> 10)); o += (char16_t)(0xDC00 + (c & 1023)); }
		else o += (char16_t)c;
	}
	return o;
}

string R::s16() { return u16to8((const char16_t*)ptr()); }

string newGuid()
{
	static std::mt19937_64 rng(std::random_device{}());
	static std::mutex m;
	std::lock_guard<std::mutex> g(m);
	uint64_t a = rng(), b = rng();
	a = (a & ~0xF000ULL) | 0x4000ULL;
	b = (b & 0x3FFFFFFFFFFFFFFFULL) | 0x8000000000000000ULL;
	char buf[40];
	snprintf(buf, sizeof buf, "%08x-%04x-%04x-%04x-%012llx", (unsigned)(a >> 32), (unsigned)(a >> 16 & 0xFFFF), (unsigned)(a & 0xFFFF),
		(unsigned)(b >> 48), (unsigned long long)(b & 0xFFFFFFFFFFFFULL));
	return buf;
}

int64_t nowMs() { return std::chrono::duration_cast<std::chrono::milliseconds>(std::chrono::system_clock::now().time_since_epoch()).count(); }
string itos(int64_t v) { return std::to_string(v); }
int64_t stoi64(const string& v) { return strtoll(v.c_str(), nullptr, 10); }

string pathOf(const string& url) { return url.rfind("file://", 0) == 0 ? url.substr(7) : url; }
string stem(const string& url) { return fs::path(pathOf(url)).stem().string(); }

string readFile(const string& path, bool* ok)
{
	std::ifstream f(pathOf(path), std::ios::binary);
	if (ok) *ok = (bool)f;
	std::stringstream ss;
	ss << f.rdbuf();
	return ss.str();
}

bool writeFile(const string& path, const string& data)
{
	std::ofstream f(pathOf(path), std::ios::binary | std::ios::trunc);
	f << data;
	return (bool)f;
}

string tempFile(Project& p, const string& ext)
{
	fs::path dir = fs::temp_directory_path() / ("slayer-" + itos(getpid()) + "-" + itos((int64_t)(intptr_t)&p));
	fs::create_directories(dir);
	static uint64_t n = 0;
	return (dir / (itos(++n) + ext)).string();
}

#pragma endregion

#pragma region marshalling

void* Project::alloc(size_t n)
{
	void* m = calloc(1, n ? n : 1);
	std::lock_guard<std::mutex> g(cm);
	arena.push_back(m);
	return m;
}

W& W::s16(const string& v)
{
	std::u16string u = u8to16(v);
	void* m = p->alloc((u.size() + 1) * 2);
	memcpy(m, u.data(), u.size() * 2);
	return ptr(m);
}

W& W::s8(const string& v)
{
	void* m = p->alloc(v.size() + 1);
	memcpy(m, v.data(), v.size());
	return ptr(m);
}

void* W::done(size_t minSize)
{
	while (b.size() % al) b.push_back(0);
	void* m = p->alloc(b.size() > minSize ? b.size() : minSize);
	memcpy(m, b.data(), b.size());
	return m;
}

void each(const void* a, const std::function<void(const void*)>& f)
{
	if (!a) return;
	R r(a);
	auto items = (const void* const*)r.ptr();
	int n = r.i32();
	for (int i = 0; i < n && items; i++) f(items[i]);
}

Strs strs(const void* a)
{
	Strs o;
	each(a, [&](const void* s) { o.push_back(s ? (const char*)s : ""); });
	return o;
}

Strs ids(const void* a)
{
	Strs o;
	each(a, [&](const void* id) { o.push_back(R(id).s16()); });
	return o;
}

std::vector<int32_t> ints(const void* a)
{
	std::vector<int32_t> o;
	if (!a) return o;
	R r(a);
	auto items = (const int32_t*)r.ptr();
	int n = r.i32();
	for (int i = 0; i < n && items; i++) o.push_back(items[i]);
	return o;
}

static string genText(const void* g)
{
	R r(g);
	int t = r.i32();
	R v((const uint8_t*)g + 8);
	switch (t)
	{
		case 1: return v.i32() ? "true" : "false";
		case 2: case 3: return itos(t == 2 ? (int8_t)v.u8() : v.u8());
		case 4: return itos(v.get<int16_t>());
		case 5: return itos(v.get<uint16_t>());
		case 6: return itos(v.i32());
		case 7: return itos(v.get<uint32_t>());
		case 8: case 9: case 14: return itos(v.i64());
		case 10: return std::to_string(v.get<float>());
		case 11: return std::to_string(v.f64());
		case 12: return v.s8();
		default: return "";
	}
}

std::map<string, string> dict(const void* d)
{
	std::map<string, string> o;
	each(d, [&](const void* kv) { R r(kv); string k = r.s8(); o[k] = genText(r.ptr()); });
	return o;
}

void* arr(Project& p, const std::vector<void*>& items)
{
	void** a = (void**)p.alloc(items.size() * sizeof(void*));
	for (size_t i = 0; i < items.size(); i++) a[i] = items[i];
	return W(&p).ptr(a).i32((int32_t)items.size()).done();
}

void* sarr(Project& p, const Strs& items)
{
	std::vector<void*> v;
	for (auto& s : items) { void* m = p.alloc(s.size() + 1); memcpy(m, s.data(), s.size()); v.push_back(m); }
	return arr(p, v);
}

void* gen(Project& p, int type, const std::function<void(W&)>& value)
{
	W w(&p);
	w.i32(type).i32(0);
	if (value) value(w);
	return w.done(16);
}

void* genStr(Project& p, const string& v) { return gen(p, 12, [&](W& w) { w.s8(v); }); }
void* genArr(Project& p, const std::vector<void*>& items) { void* a = arr(p, items); return gen(p, 15, [&](W& w) { w.ptr(a); }); }
void* genDict(Project& p, const std::vector<std::pair<string, void*>>& kv) { void* d = dictStruct(p, kv); return gen(p, 16, [&](W& w) { w.ptr(d); }); }

void* dictStruct(Project& p, const std::vector<std::pair<string, void*>>& kv)
{
	std::vector<void*> items;
	for (auto& e : kv) items.push_back(W(&p).s8(e.first).ptr(e.second).done());
	return arr(p, items);
}

void* genCopy(Project& p, const void* g)
{
	if (!g) return gen(p, 0, nullptr);
	R r(g);
	int t = r.i32();
	R v((const uint8_t*)g + 8);
	switch (t)
	{
		case 12: return genStr(p, v.s8());
		case 13:
		{
			R b(v.ptr());
			auto data = (const char*)b.ptr();
			int64_t n = b.i64();
			void* m = p.alloc(n);
			if (data) memcpy(m, data, n);
			void* buf = W(&p).ptr(m).i64(n).done();
			return gen(p, 13, [&](W& w) { w.ptr(buf); });
		}
		case 15: { std::vector<void*> items; each(v.ptr(), [&](const void* e) { items.push_back(genCopy(p, e)); }); return genArr(p, items); }
		case 16: { void* d = dictCopy(p, v.ptr()); return gen(p, 16, [&](W& w) { w.ptr(d); }); }
		default: { int64_t raw = v.i64(); return gen(p, t, [&](W& w) { w.i64(raw); }); }
	}
}

void* dictCopy(Project& p, const void* d)
{
	std::vector<std::pair<string, void*>> kv;
	each(d, [&](const void* e) { R r(e); string k = r.s8(); kv.push_back({k, genCopy(p, r.ptr())}); });
	return dictStruct(p, kv);
}

#pragma endregion

#pragma region project store and file

Obj* Project::get(const string& id, std::initializer_list<int> types)
{
	Obj* o = get(id);
	if (!o) return nullptr;
	for (int t : types) if (o->type == t) return o;
	return nullptr;
}

struct ReadOnly {};	// thrown by change() when the access level is below Contrib; the call fails

void Project::change()
{
	if (accessLevel < 2) throw ReadOnly();	// UserAccessLevel: a reader or the public changes nothing
	if (curReq && changedIn == curReq) return;	// one revision a call
	changedIn = curReq;
	undo.push_back({rev + 1, s});
	if (undo.size() > 200) undo.erase(undo.begin());
	redo.clear();
	rev++;
	dirty = true;
}

static string esc(const string& v)
{
	string o;
	for (char c : v)
		switch (c) { case '\\': o += "\\\\"; break; case '\t': o += "\\t"; break; case '\n': o += "\\n"; break; case '\r': o += "\\r"; break; default: o += c; }
	return o;
}

static Strs fields(const string& line)
{
	Strs o(1);
	for (size_t i = 0; i < line.size(); i++)
	{
		char c = line[i];
		if (c == '\t') o.emplace_back();
		else if (c == '\\' && i + 1 < line.size()) { char n = line[++i]; o.back() += n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n; }
		else o.back() += c;
	}
	return o;
}

// file format: a header line "NVPX <schema>", then one record a line, fields tab-separated and escaped:
// P key value | O id type name desc parent owner created modified createdBy modifiedBy content [key value]... | R id node source start length type created
bool Project::save(const string& file)
{
	std::ostringstream o;
	o << "NVPX " << kSchema << "\n";
	for (auto& e : s.props)
		if (e.first.rfind("log", 0) != 0)	// logging settings belong to the session
			o << "P\t" << esc(e.first) << "\t" << esc(e.second) << "\n";
	for (auto& e : s.objs)
	{
		const Obj& b = e.second;
		o << "O\t" << esc(b.id) << "\t" << b.type << "\t" << esc(b.name) << "\t" << esc(b.desc) << "\t" << esc(b.parent) << "\t" << esc(b.owner)
			<< "\t" << b.created << "\t" << b.modified << "\t" << esc(b.createdBy) << "\t" << esc(b.modifiedBy) << "\t" << esc(b.content);
		for (auto& x : b.ext) o << "\t" << esc(x.first) << "\t" << esc(x.second);
		o << "\n";
	}
	for (auto& r : s.refs)
		o << "R\t" << esc(r.id) << "\t" << esc(r.node) << "\t" << esc(r.source) << "\t" << r.start << "\t" << r.length << "\t" << r.type << "\t" << r.created << "\n";
	if (!writeFile(file, o.str())) return false;
	dirty = false;
	return true;
}

bool Project::load(const string& file, int* error)
{
	bool ok;
	string text = readFile(file, &ok);
	if (!ok) { *error = E_NOSUCH; return false; }
	std::istringstream in(text);
	string line;
	if (!std::getline(in, line) || line.rfind("NVPX ", 0) != 0) { *error = E_FAILED; return false; }
	Store st;
	while (std::getline(in, line))
	{
		Strs f = fields(line);
		if (f[0] == "P" && f.size() >= 3) st.props[f[1]] = f[2];
		else if (f[0] == "O" && f.size() >= 12)
		{
			Obj b;
			b.id = f[1]; b.type = (int)stoi64(f[2]); b.name = f[3]; b.desc = f[4]; b.parent = f[5]; b.owner = f[6];
			b.created = stoi64(f[7]); b.modified = stoi64(f[8]); b.createdBy = f[9]; b.modifiedBy = f[10]; b.content = f[11];
			for (size_t i = 12; i + 1 < f.size(); i += 2) b.ext[f[i]] = f[i + 1];
			st.objs[b.id] = b;
		}
		else if (f[0] == "R" && f.size() >= 8)
			st.refs.push_back({f[1], f[2], f[3], (int)stoi64(f[4]), (int)stoi64(f[5]), (int)stoi64(f[6]), stoi64(f[7])});
	}
	s = st;
	path = file;
	return true;
}

Project* project(void* pid)
{
	std::lock_guard<std::mutex> g(gLock);
	return gProjects.count((Project*)pid) ? (Project*)pid : nullptr;
}

static void notify(Project* p, const std::vector<Project::Touch>& touched, uint64_t rid)
{
	if (!p->subCb) return;
	std::vector<std::pair<Sub, Project::Touch>> hits;
	{
		std::lock_guard<std::recursive_mutex> g(p->m);
		for (auto& t : touched)
			for (auto& s : p->subs)
			{
				bool match = s.eventType >= 0;
				for (auto& g2 : s.guids) match |= g2 == t.id;
				for (int ty : s.types) match |= ty == t.type;
				if (match && (s.flags & t.flags)) hits.push_back({s, t});
			}
	}
	for (auto& h : hits) p->subCb(h.first.key.c_str(), h.second.id.c_str(), h.second.type, h.second.flags & h.first.flags, (int64_t)rid, p->stack);
}

static void logCall(Project& p, uint64_t rid, int err)
{
	string file = p.prop("logFile");
	int level = p.prop("logLevel").empty() ? 1 : (int)stoi64(p.prop("logLevel"));
	string line = "request " + itos(rid) + " error " + itos(err) + " revision " + itos(p.rev) + "\n";
	if ((err ? 3 : 1) < level) return;	// LogLevel: Debug 0, Info 1, Warning 2, Error 3, Fatal 4
	if (p.prop("logConsole") == "1") fputs(line.c_str(), stderr);
	if (!file.empty()) { FILE* f = fopen(file.c_str(), "a"); if (f) { fputs(line.c_str(), f); fclose(f); } }
}

uint64_t run(void* pid, CB, const std::function<int(Ctx&)>& body)
{
	Project* p = project(pid);
	bool known = p != nullptr;
	if (!p) p = &gOrphan;
	std::unique_lock<std::recursive_mutex> lk(p->m);
	uint64_t rid = ++p->nextReq;
	p->curReq = rid;
	if (st) st(ud, rid);
	W w(p);
	w.i32(0).i32(0).u64(rid).u64(0).i32(0);
	size_t header = w.b.size();
	uint64_t before = p->rev;
	p->touched.clear();
	Ctx c{*p, w, rid};
	auto cancelled = [&]() { std::lock_guard<std::mutex> g(p->cm); return p->cancelled.erase(rid) > 0; };
	bool stop = cancelled();	// cancelled from inside the start callback: the work is not done
	int err = stop ? 0 : E_FAILED;
	if (!stop && known) try { err = body(c); } catch (const ReadOnly&) { err = E_FAILED; }
	if (!stop && up) up(ud, 100);
	stop = stop || cancelled();	// cancelled while reporting progress: the work is undone
	if (err || stop)
	{
		w.b.resize(header);	// the payload stays empty
		if (p->rev != before && !p->undo.empty() && p->undo.back().first == p->rev) { p->s = p->undo.back().second; p->undo.pop_back(); p->rev = before; }
		p->touched.clear();
	}
	memcpy(&w.b[0], &err, 4);
	int32_t cancelledFlag = stop;
	memcpy(&w.b[4], &cancelledFlag, 4);
	memcpy(&w.b[16], &p->rev, 8);
	int32_t undoable = p->rev != before && !p->undo.empty() && p->undo.back().first == p->rev;
	memcpy(&w.b[24], &undoable, 4);
	logCall(*p, rid, err);
	void* result = w.done(256);
	auto touched = p->touched;
	p->touched.clear();
	lk.unlock();
	if (dn) dn(ud, result);
	if (known) notify(p, touched, rid);
	return rid;
}

static Obj seedObj(const string& id, int type, const string& name, const string& parent, const string& user)
{
	Obj o;
	o.id = id; o.type = type; o.name = name; o.parent = o.owner = parent;
	o.created = o.modified = nowMs();
	o.createdBy = o.modifiedBy = user;
	return o;
}

#pragma endregion

#pragma region stack and project entry points

EXPORT int32_t StackCommands_StartStack() { gStarted = true; return 0; }
EXPORT void StackCommands_StopStack() { gStarted = false; }
EXPORT int32_t StackCommands_MajorVersion() { return 0; }
EXPORT int32_t StackCommands_MinorVersion() { return 1; }
// strings are returned in malloc'd memory, which the caller's marshaller frees
EXPORT char* StackCommands_VersionString() { return strdup((itos(StackCommands_MajorVersion()) + "." + itos(StackCommands_MinorVersion()) + " (slayer stand-in)").c_str()); }
EXPORT char* StackCommands_BuildIdentifier() { return strdup(__DATE__ " " __TIME__); }
EXPORT char* StackCommands_ProjectSchemaVersion() { return strdup(itos(kSchema).c_str()); }

EXPORT int32_t ProjectCommands_CreateProject(const char* filePath, const char* title, const char* description, const char* userName, const char* userInitials,
	BOOL32 embedSources, int32_t embeddedFileSizeLimitBytes, const void* optionalArguments)
{
	if (!filePath || !*filePath || !title || !*title) return E_FAILED;
	if (fs::exists(filePath)) return E_NOTUNIQUE;
	Project p;
	string user = newGuid();
	p.s.props = {{"id", newGuid()}, {"title", title}, {"description", description ? description : ""}, {"user", user},
		{"embedSources", embedSources ? "1" : "0"}, {"embeddedFileSizeLimitBytes", itos(embeddedFileSizeLimitBytes)},
		{"indexLanguage", "2"}, {"unassignedLabel", "Unassigned"}, {"notApplicableLabel", "Not Applicable"}};
	for (auto& e : dict(optionalArguments)) p.s.props["option." + e.first] = e.second;
	string initials = userInitials ? userInitials : "";
	Obj u = seedObj(user, 8, userName ? userName : "", "", initials);
	u.ext["initials"] = initials;
	p.s.objs[user] = u;
	for (auto& f : kSystemFolders)
	{
		Obj o = seedObj(f.id, f.contents == 20 ? T_SEARCHFOLDER : T_FOLDER, f.name, "", initials);
		o.ext["contents"] = itos(f.contents);
		o.ext["system"] = "1";
		p.s.objs[o.id] = o;
	}
	return p.save(filePath) ? E_OK : E_FAILED;
}

EXPORT void* ProjectCommands_OpenProject(const char* fileName, BOOL32 convertSchema, int32_t logLevel, SubscriptionCb subscriptionCallback,
	Guid16 stackIdentifier, int32_t* errorCode)
{
	int err = E_OK;
	Project* p = new Project();
	if (!fileName || !p->load(fileName, &err)) { delete p; if (errorCode) *errorCode = err ? err : E_FAILED; return nullptr; }
	p->subCb = subscriptionCallback;
	p->stack = stackIdentifier;
	p->prop("logLevel") = itos(logLevel);
	p->accessLevel = p->prop("writePassword").empty() ? 3 : 1;
	if (errorCode) *errorCode = E_OK;
	std::lock_guard<std::mutex> g(gLock);
	gProjects.insert(p);
	return p;
}

EXPORT int32_t ProjectCommands_CloseProject(void* pid)
{
	Project* p = project(pid);
	if (!p) return E_FAILED;
	{
		std::lock_guard<std::mutex> g(gLock);
		gProjects.erase(p);
	}
	p->closing = true;
	while (p->busy > 0) usleep(10000);	// long-running calls see the flag and finish
	p->m.lock();	// waits for a call still running on this project
	bool saved = !p->dirty || p->accessLevel < 2 || p->save(p->path);
	for (void* m : p->arena) free(m);
	std::error_code ec;
	fs::remove_all(fs::temp_directory_path() / ("slayer-" + itos(getpid()) + "-" + itos((int64_t)(intptr_t)p)), ec);
	p->m.unlock();
	delete p;
	return saved ? E_OK : E_FAILED;
}

EXPORT void ProjectCommands_Flush(void* pid)
{
	Project* p = project(pid);
	if (!p) return;
	std::lock_guard<std::recursive_mutex> g(p->m);
	if (p->accessLevel >= 2) p->save(p->path);
}

EXPORT char ProjectCommands_ProjectIsReadOnly(void* pid)
{
	Project* p = project(pid);
	return p ? p->accessLevel < 2 : 1;
}

EXPORT void nvCancelRequest(void* pid, uint64_t rid)
{
	Project* p = project(pid);
	if (!p) return;
	std::lock_guard<std::mutex> g(p->cm);
	p->cancelled.insert(rid);
}

#pragma endregion
