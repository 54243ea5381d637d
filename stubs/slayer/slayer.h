// Stands in for slayer.dll, the native NVivo engine (no real engine can be had here).
// Shared declarations: the project held in memory, the helpers that read argument structs
// and lay out result structs as the C# [StructLayout] structs of ZENMEREX.NVivo.Services say.
#pragma once
#include <atomic>
#include <cstdint>
#include <cstring>
#include <functional>
#include <map>
#include <mutex>
#include <set>
#include <string>
#include <vector>

#define EXPORT extern "C" __attribute__((visibility("default")))

typedef int32_t BOOL32;
typedef void (*StartCb)(void* userData, uint64_t requestId);
typedef void (*UpdateCb)(void* userData, int32_t percent);
typedef void (*DoneCb)(void* userData, const void* resultStruct);
struct Guid16 { uint32_t a; uint16_t b, c; uint8_t d[8]; };
typedef void (*SubscriptionCb)(const char* key, const char* objectGuid, int32_t objectTypeId, int32_t flags, int64_t requestIdentifier, Guid16 stackIdentifier);

#define CB StartCb st, UpdateCb up, DoneCb dn, void* ud
#define CBA st, up, dn, ud

using std::string;
typedef std::vector<string> Strs;

// BusinessObjectType values (NVivo.Services.api-types.cs)
enum { T_FOLDER = 0, T_SET = 1, T_DOCUMENT = 2, T_MEMO = 3, T_EXTERNAL = 4, T_SHORTCUT = 5, T_NODEREF = 13, T_NODE = 16,
	T_ATTRIBUTE = 20, T_ATTRVALUE = 21, T_TEXTQUERY = 22, T_CODINGQUERY = 23, T_WORDFREQQUERY = 29, T_AUDIO = 31, T_VIDEO = 32,
	T_PDF = 34, T_DATASET = 48, T_SEARCHFOLDER = 50, T_SRCCLASS = 51, T_NODECLASS = 52, T_FRAMEWORK = 57, T_RESULTNODE = 60 };
// SubscriptionFlags
enum { F_CREATE = 1, F_CONTENT = 2, F_PROPS = 4, F_DESTROY = 8 };
// error codes shared by the *ErrorCodes enums: 1 failed, 2 no such id, 3 name not unique, 6 name empty
enum { E_OK = 0, E_FAILED = 1, E_NOSUCH = 2, E_NOTUNIQUE = 3, E_EMPTY = 6 };

struct Obj
{
	string id, name, desc, parent, owner, content, createdBy, modifiedBy;
	int type = 0;
	int64_t created = 0, modified = 0;
	std::map<string, string> ext;	// type-specific properties (mime type, file path, checksum, ...)
	string x(const string& k) const { auto i = ext.find(k); return i == ext.end() ? "" : i->second; }
};
struct Ref { string id, node, source; int start = 0, length = 0, type = 0; int64_t created = 0; };
struct Store
{
	std::map<string, Obj> objs;
	std::vector<Ref> refs;
	std::map<string, string> props;	// project-level settings
};
struct Sub { uint64_t id; string key; Strs guids; std::vector<int> types; int flags; int eventType; };

struct Project
{
	string path;
	Store s;
	uint64_t rev = 0, nextReq = 0, nextSub = 0;
	std::vector<std::pair<uint64_t, Store>> undo;	// store before each revision
	std::vector<std::pair<uint64_t, Store>> redo;
	SubscriptionCb subCb = nullptr;
	Guid16 stack{};
	std::vector<Sub> subs;
	std::set<uint64_t> cancelled;
	std::set<string> editing;	// sources in edit mode (this session)
	std::recursive_mutex m;
	std::mutex cm;
	std::vector<void*> arena;	// result memory, freed when the project closes
	struct Touch { string id; int type, flags; };
	std::vector<Touch> touched;	// objects changed by the current call
	uint64_t curReq = 0, changedIn = 0;
	int accessLevel = 3;
	bool dirty = false;
	std::atomic<int> busy{0};	// long-running calls still on their threads
	std::atomic<bool> closing{false};

	void* alloc(size_t n);
	Obj* get(const string& id) { auto i = s.objs.find(id); return i == s.objs.end() ? nullptr : &i->second; }
	Obj* get(const string& id, std::initializer_list<int> types);
	void change();	// starts a new undoable revision
	void touch(const string& id, int flags) { Obj* o = get(id); touched.push_back({id, o ? o->type : -1, flags}); }
	string& prop(const string& k) { return s.props[k]; }
	bool save(const string& file);
	bool load(const string& file, int* error);
};

// reads an argument struct field by field with natural alignment (C# Sequential layout)
struct R
{
	const uint8_t* p; size_t o = 0;
	explicit R(const void* q) : p((const uint8_t*)q) {}
	template <class T> T get() { T v{}; o = (o + alignof(T) - 1) / alignof(T) * alignof(T); if (p) memcpy(&v, p + o, sizeof(T)); o += sizeof(T); return v; }
	int32_t i32() { return get<int32_t>(); }
	uint8_t u8() { return get<uint8_t>(); }
	int64_t i64() { return get<int64_t>(); }
	double f64() { return get<double>(); }
	const void* ptr() { return get<const void*>(); }
	string s16();
	string s8() { auto c = (const char*)ptr(); return c ? c : ""; }
	string id() { return R(ptr()).s16(); }	// nvBusinessObjectId* -> guid
};

// lays out a result struct field by field with natural alignment
struct W
{
	Project* p; std::vector<uint8_t> b; size_t al = 1;
	explicit W(Project* pr) : p(pr) {}
	template <class T> W& put(T v) { while (b.size() % alignof(T)) b.push_back(0); if (alignof(T) > al) al = alignof(T); size_t o = b.size(); b.resize(o + sizeof(T)); memcpy(&b[o], &v, sizeof(T)); return *this; }
	W& i32(int32_t v) { return put(v); }
	W& u8(uint8_t v) { return put(v); }
	W& i64(int64_t v) { return put(v); }
	W& u64(uint64_t v) { return put(v); }
	W& f64(double v) { return put(v); }
	W& ptr(const void* v) { return put(v); }
	W& s16(const string& v);
	W& s8(const string& v);
	void* done(size_t minSize = 0);
};

string u16to8(const char16_t* s);
std::u16string u8to16(const string& s);
string newGuid();
int64_t nowMs();
string itos(int64_t v);
int64_t stoi64(const string& v);
string readFile(const string& path, bool* ok = nullptr);
bool writeFile(const string& path, const string& data);
string tempFile(Project& p, const string& ext);
string pathOf(const string& url);	// accepts a path or a file:// url
string stem(const string& url);	// the file name without its folder and extension

// argument arrays: {T** array; int32 count}
void each(const void* arr, const std::function<void(const void*)>& f);
Strs strs(const void* arr);	// nvStringArray of UTF-8
Strs ids(const void* arr);	// nvBusinessObjectIdArray
std::vector<int32_t> ints(const void* arr);	// nvInt32Array
std::map<string, string> dict(const void* d);	// NvDictionaryStruct, values as text

// result helpers
void* arr(Project& p, const std::vector<void*>& items);
void* sarr(Project& p, const Strs& items);
void* gen(Project& p, int type, const std::function<void(W&)>& value);	// NvGenericStruct
void* genStr(Project& p, const string& v);
void* genArr(Project& p, const std::vector<void*>& items);
void* genDict(Project& p, const std::vector<std::pair<string, void*>>& kv);
void* dictStruct(Project& p, const std::vector<std::pair<string, void*>>& kv);
void* genCopy(Project& p, const void* g);
void* dictCopy(Project& p, const void* d);

// one call: start, body (fills the payload or returns an error code), update, completion
struct Ctx { Project& p; W& w; uint64_t rid; };
uint64_t run(void* pid, CB, const std::function<int(Ctx&)>& body);
Project* project(void* pid);

// model helpers (model.cpp): object kinds, creation with name rules, and the repeated result structs
#define RUN return run(pid, CBA, [&](Ctx& c) -> int
#define P c.p
bool isSource(int type);
bool isNode(int type);
bool isClassification(int type);
string user(Project& p);	// initials of the current user
Strs stopWords(Project& p, int language);	// the project's own list for the language, else its defaults
int create(Ctx& c, Obj& o, bool absoluteName);	// checks the name, places the object, new revision
int rename(Ctx& c, Obj& o, const string& name, const string& desc, bool setDesc);
void removeObj(Project& p, const string& id);	// with its children, references and links
std::vector<Obj*> children(Project& p, const string& parent, const std::function<bool(const Obj&)>& pred = nullptr);
string folderPath(Project& p, const string& id);
std::u16string text16(const Obj& o);
std::vector<Strs> delimited(const string& text, char sep, char quote);	// rows of fields; quote 0 for none
string slice(const Obj& o, int start, int length);
int refCount(Project& p, const string& nodeOrSource, bool node, std::set<string>* others = nullptr);
void* boid(Project& p, const string& id);
void* boStruct(Project& p, const Obj& o);
void* gpStruct(Project& p, const Obj& o);
void* itemGp(Project& p, const Obj& o);
void* nodeStruct(Project& p, const Obj& o);
void* assignedClass(Project& p, const Obj& o);
void* rangeStruct(Project& p, const Ref& r);
void* refRangeId(Project& p, const Ref& r);
// a struct kept as text: spec letters i int32, b U1 bool, q int64, u uint64, d double, w UTF-16 string, a UTF-8 string,
// S string array, I int32 array, [..] pointer to a struct, {..} array of struct pointers
string pack(const char* spec, const void* ptr);
void* unpack(Project& p, const char* spec, const string& packed);
Strs tokens(const string& packed);
