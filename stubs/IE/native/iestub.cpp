// Stands in for the Windows libraries the NCapture IE add-on calls through P/Invoke, which don't exist here:
//  - urlmon:  URLDownloadToFile (an HTTP/1.0 GET into the file, reporting to the caller's IBindStatusCallback
//             as urlmon does: OnStartBinding, OnProgress, OnStopBinding) and UrlMkGetSessionOption (the user agent);
//  - wininet: the URL cache look-up (this stand-in keeps no cache, so it always finds nothing);
//  - shell32: SHGetKnownFolderPath for the LocalLow folder (a folder under $HOME).
// Mono maps the DLL names to this library through the add-on's .dll.config (see iestub.targets).
#include <cerrno>
#include <cstdint>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <string>
#include <netdb.h>
#include <strings.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <unistd.h>

typedef int32_t HRESULT;
typedef uint32_t DWORD;
typedef int32_t BOOL;
typedef char16_t WCHAR;

struct GUID
{
	uint32_t Data1;
	uint16_t Data2;
	uint16_t Data3;
	uint8_t Data4[8];
};

static const HRESULT S_OK = 0;
static const HRESULT E_NOTIMPL = (HRESULT)0x80004001;
static const HRESULT E_NOINTERFACE = (HRESULT)0x80004002;
static const HRESULT E_POINTER = (HRESULT)0x80004003;
static const HRESULT E_ABORT = (HRESULT)0x80004004;
static const HRESULT E_FAIL = (HRESULT)0x80004005;
static const HRESULT E_OUTOFMEMORY = (HRESULT)0x8007000E;
static const HRESULT E_INVALIDARG = (HRESULT)0x80070057;
static const HRESULT INET_E_INVALID_URL = (HRESULT)0x800C0002;
static const HRESULT INET_E_CANNOT_CONNECT = (HRESULT)0x800C0004;
static const HRESULT INET_E_RESOURCE_NOT_FOUND = (HRESULT)0x800C0005;
static const HRESULT INET_E_DOWNLOAD_FAILURE = (HRESULT)0x800C0008;
static const HRESULT INET_E_UNKNOWN_PROTOCOL = (HRESULT)0x800C000D;
static const HRESULT INET_E_REDIRECT_FAILED = (HRESULT)0x800C0014;

static const DWORD URLMON_OPTION_USERAGENT = 0x10000001;
static const int ERROR_FILE_NOT_FOUND = 2;
static const int MAX_REDIRECTS = 5;

// The user agent Internet Explorer 11 reports, which the add-on sends to its own service.
static const char USER_AGENT[] = "Mozilla/5.0 (Windows NT 10.0; WOW64; Trident/7.0; rv:11.0) like Gecko";

static const GUID IID_IUNKNOWN = { 0x00000000, 0x0000, 0x0000, { 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46 } };
static const GUID IID_IBINDING = { 0x79EAC9C0, 0xBAF9, 0x11CE, { 0x8C, 0x82, 0x00, 0xAA, 0x00, 0x4B, 0xA9, 0x0B } };
static const GUID FOLDERID_LOCALAPPDATALOW = { 0xA520A1A4, 0x1780, 0x4FF6, { 0xBD, 0x18, 0x16, 0x73, 0x43, 0xC5, 0xAF, 0x16 } };

enum BindStatus
{
	BINDSTATUS_FINDINGRESOURCE = 1,
	BINDSTATUS_CONNECTING = 2,
	BINDSTATUS_REDIRECTING = 3,
	BINDSTATUS_BEGINDOWNLOADDATA = 4,
	BINDSTATUS_DOWNLOADINGDATA = 5,
	BINDSTATUS_ENDDOWNLOADDATA = 6,
	BINDSTATUS_SENDINGREQUEST = 11,
	BINDSTATUS_MIMETYPEAVAILABLE = 13
};

// IBindStatusCallback as the caller hands it in: a pointer to its vtable, in the interface's order.
struct IBindStatusCallback;
struct IBindStatusCallbackVtbl
{
	HRESULT (*QueryInterface)(IBindStatusCallback *aThis, const GUID *anIid, void **anObject);
	uint32_t (*AddRef)(IBindStatusCallback *aThis);
	uint32_t (*Release)(IBindStatusCallback *aThis);
	HRESULT (*OnStartBinding)(IBindStatusCallback *aThis, DWORD aReserved, void *aBinding);
	HRESULT (*GetPriority)(IBindStatusCallback *aThis, int32_t *aPriority);
	HRESULT (*OnLowResource)(IBindStatusCallback *aThis, DWORD aReserved);
	HRESULT (*OnProgress)(IBindStatusCallback *aThis, DWORD aProgress, DWORD aProgressMax, DWORD aStatusCode, const WCHAR *aStatusText);
	HRESULT (*OnStopBinding)(IBindStatusCallback *aThis, HRESULT aResult, const WCHAR *anError);
};
struct IBindStatusCallback
{
	const IBindStatusCallbackVtbl *lpVtbl;
};

// The IBinding handed to OnStartBinding, through which the caller may abort the download.
struct Binding;
struct BindingVtbl
{
	HRESULT (*QueryInterface)(Binding *aThis, const GUID *anIid, void **anObject);
	uint32_t (*AddRef)(Binding *aThis);
	uint32_t (*Release)(Binding *aThis);
	HRESULT (*Abort)(Binding *aThis);
	HRESULT (*Suspend)(Binding *aThis);
	HRESULT (*Resume)(Binding *aThis);
	HRESULT (*SetPriority)(Binding *aThis, int32_t aPriority);
	HRESULT (*GetPriority)(Binding *aThis, int32_t *aPriority);
	HRESULT (*GetBindResult)(Binding *aThis, GUID *aProtocol, DWORD *aResult, WCHAR **aResultText, DWORD *aReserved);
};
struct Binding
{
	const BindingVtbl *lpVtbl;
	volatile uint32_t myReferences;
	volatile bool myAborted;
	int32_t myPriority;
	HRESULT myResult;
};

static bool SameGuid(const GUID *aFirst, const GUID *aSecond)
{
	return memcmp(aFirst, aSecond, sizeof(GUID)) == 0;
}

static uint32_t BindingAddRef(Binding *aThis)
{
	return __atomic_add_fetch(&aThis->myReferences, 1, __ATOMIC_SEQ_CST);
}

static uint32_t BindingRelease(Binding *aThis)
{
	uint32_t references = __atomic_sub_fetch(&aThis->myReferences, 1, __ATOMIC_SEQ_CST);
	if (references == 0)
	{
		free(aThis);
	}
	return references;
}

static HRESULT BindingQueryInterface(Binding *aThis, const GUID *anIid, void **anObject)
{
	if (anObject == nullptr)
	{
		return E_POINTER;
	}
	if (SameGuid(anIid, &IID_IUNKNOWN) || SameGuid(anIid, &IID_IBINDING))
	{
		BindingAddRef(aThis);
		*anObject = aThis;
		return S_OK;
	}
	*anObject = nullptr;
	return E_NOINTERFACE;
}

static HRESULT BindingAbort(Binding *aThis)
{
	aThis->myAborted = true;
	return S_OK;
}

static HRESULT BindingNotImplemented(Binding *)
{
	return E_NOTIMPL;
}

static HRESULT BindingSetPriority(Binding *aThis, int32_t aPriority)
{
	aThis->myPriority = aPriority;
	return S_OK;
}

static HRESULT BindingGetPriority(Binding *aThis, int32_t *aPriority)
{
	if (aPriority == nullptr)
	{
		return E_POINTER;
	}
	*aPriority = aThis->myPriority;
	return S_OK;
}

static HRESULT BindingGetBindResult(Binding *aThis, GUID *aProtocol, DWORD *aResult, WCHAR **aResultText, DWORD *)
{
	if (aProtocol != nullptr)
	{
		memset(aProtocol, 0, sizeof(GUID));
	}
	if (aResult != nullptr)
	{
		*aResult = (DWORD)aThis->myResult;
	}
	if (aResultText != nullptr)
	{
		*aResultText = nullptr;
	}
	return S_OK;
}

static const BindingVtbl BINDING_VTBL =
{
	BindingQueryInterface, BindingAddRef, BindingRelease, BindingAbort, BindingNotImplemented, BindingNotImplemented,
	BindingSetPriority, BindingGetPriority, BindingGetBindResult
};

static std::string ToUtf8(const WCHAR *aText)
{
	std::string result;
	for (; aText != nullptr && *aText != 0; aText++)
	{
		uint32_t code = *aText;
		if (code >= 0xD800 && code <= 0xDBFF && aText[1] >= 0xDC00 && aText[1] <= 0xDFFF)
		{
			code = 0x10000 + ((code - 0xD800) << 10) + (aText[1] - 0xDC00);
			aText++;
		}
		if (code < 0x80)
		{
			result += (char)code;
		}
		else if (code < 0x800)
		{
			result += (char)(0xC0 | (code >> 6));
			result += (char)(0x80 | (code & 0x3F));
		}
		else if (code < 0x10000)
		{
			result += (char)(0xE0 | (code >> 12));
			result += (char)(0x80 | ((code >> 6) & 0x3F));
			result += (char)(0x80 | (code & 0x3F));
		}
		else
		{
			result += (char)(0xF0 | (code >> 18));
			result += (char)(0x80 | ((code >> 12) & 0x3F));
			result += (char)(0x80 | ((code >> 6) & 0x3F));
			result += (char)(0x80 | (code & 0x3F));
		}
	}
	return result;
}

static std::u16string ToUtf16(const std::string &aText)
{
	std::u16string result;
	for (size_t i = 0; i < aText.size();)
	{
		unsigned char lead = (unsigned char)aText[i];
		int length = lead < 0x80 ? 1 : lead < 0xE0 ? 2 : lead < 0xF0 ? 3 : 4;
		uint32_t code = length == 1 ? lead : length == 2 ? (lead & 0x1F) : length == 3 ? (lead & 0x0F) : (lead & 0x07);
		for (int k = 1; k < length && i + k < aText.size(); k++)
		{
			code = (code << 6) | ((unsigned char)aText[i + k] & 0x3F);
		}
		i += length;
		if (code >= 0x10000)
		{
			code -= 0x10000;
			result += (WCHAR)(0xD800 + (code >> 10));
			result += (WCHAR)(0xDC00 + (code & 0x3FF));
		}
		else
		{
			result += (WCHAR)code;
		}
	}
	return result;
}

// One download in progress: the URL being fetched, the caller's callback and the binding it may abort through.
struct Download
{
	IBindStatusCallback *myCallback;
	Binding *myBinding;

	// Reports progress; false when the caller asked to stop (a failed callback or an abort through the binding).
	bool Progress(DWORD aProgress, DWORD aProgressMax, DWORD aStatus, const std::string &aText)
	{
		if (myCallback != nullptr)
		{
			std::u16string text = ToUtf16(aText);
			if (myCallback->lpVtbl->OnProgress(myCallback, aProgress, aProgressMax, aStatus, text.c_str()) < 0)
			{
				myBinding->myAborted = true;
			}
		}
		return !myBinding->myAborted;
	}
};

static bool SendAll(int aSocket, const std::string &aData)
{
	size_t sent = 0;
	while (sent < aData.size())
	{
		ssize_t count = send(aSocket, aData.data() + sent, aData.size() - sent, MSG_NOSIGNAL);
		if (count <= 0)
		{
			return false;
		}
		sent += (size_t)count;
	}
	return true;
}

static std::string HeaderValue(const std::string &aHeaders, const char *aName)
{
	size_t nameLength = strlen(aName);
	size_t lineStart = aHeaders.find("\r\n");
	while (lineStart != std::string::npos && lineStart + 2 < aHeaders.size())
	{
		lineStart += 2;
		size_t lineEnd = aHeaders.find("\r\n", lineStart);
		std::string line = aHeaders.substr(lineStart, lineEnd == std::string::npos ? std::string::npos : lineEnd - lineStart);
		if (line.size() > nameLength && strncasecmp(line.c_str(), aName, nameLength) == 0 && line[nameLength] == ':')
		{
			size_t valueStart = line.find_first_not_of(" \t", nameLength + 1);
			return valueStart == std::string::npos ? std::string() : line.substr(valueStart);
		}
		lineStart = lineEnd;
	}
	return std::string();
}

// Fetches aUrl (http only) into aFile; on a redirect sets aRedirect and returns S_OK without writing.
static HRESULT Fetch(Download &aDownload, const std::string &aUrl, FILE *aFile, std::string &aRedirect)
{
	if (aUrl.compare(0, 7, "http://") != 0)
	{
		return aUrl.find("://") == std::string::npos ? INET_E_INVALID_URL : INET_E_UNKNOWN_PROTOCOL;
	}
	size_t pathStart = aUrl.find_first_of("/?#", 7);
	std::string authority = aUrl.substr(7, pathStart == std::string::npos ? std::string::npos : pathStart - 7);
	std::string path = pathStart == std::string::npos ? "/" : aUrl.substr(pathStart);
	path = path.substr(0, path.find('#'));
	if (path.empty() || path[0] != '/')
	{
		path = "/" + path;
	}
	size_t at = authority.rfind('@');
	std::string hostPort = at == std::string::npos ? authority : authority.substr(at + 1);
	std::string host = hostPort;
	std::string port = "80";
	size_t colon = hostPort.rfind(':');
	if (colon != std::string::npos && hostPort.find(']', colon) == std::string::npos)
	{
		host = hostPort.substr(0, colon);
		port = hostPort.substr(colon + 1);
	}
	if (host.size() > 1 && host[0] == '[')
	{
		host = host.substr(1, host.size() - 2);
	}
	if (host.empty())
	{
		return INET_E_INVALID_URL;
	}

	if (!aDownload.Progress(0, 0, BINDSTATUS_FINDINGRESOURCE, host))
	{
		return E_ABORT;
	}
	addrinfo hints = {};
	hints.ai_family = AF_UNSPEC;
	hints.ai_socktype = SOCK_STREAM;
	addrinfo *addresses = nullptr;
	if (getaddrinfo(host.c_str(), port.c_str(), &hints, &addresses) != 0)
	{
		return INET_E_RESOURCE_NOT_FOUND;
	}
	if (!aDownload.Progress(0, 0, BINDSTATUS_CONNECTING, host))
	{
		freeaddrinfo(addresses);
		return E_ABORT;
	}
	int connection = -1;
	for (addrinfo *address = addresses; address != nullptr && connection < 0; address = address->ai_next)
	{
		connection = socket(address->ai_family, address->ai_socktype, address->ai_protocol);
		if (connection >= 0 && connect(connection, address->ai_addr, address->ai_addrlen) != 0)
		{
			close(connection);
			connection = -1;
		}
	}
	freeaddrinfo(addresses);
	if (connection < 0)
	{
		return INET_E_CANNOT_CONNECT;
	}

	HRESULT result = S_OK;
	std::string response;
	std::string headers;
	DWORD received = 0;
	DWORD expected = 0;
	char buffer[16384];
	bool body = false;
	if (!aDownload.Progress(0, 0, BINDSTATUS_SENDINGREQUEST, std::string()))
	{
		result = E_ABORT;
	}
	else if (!SendAll(connection, "GET " + path + " HTTP/1.0\r\nHost: " + hostPort + "\r\nUser-Agent: " + USER_AGENT + "\r\nAccept: */*\r\nConnection: close\r\n\r\n"))
	{
		result = INET_E_DOWNLOAD_FAILURE;
	}
	while (result == S_OK)
	{
		ssize_t count = recv(connection, buffer, sizeof(buffer), 0);
		if (count < 0 && errno == EINTR)
		{
			continue;
		}
		if (count < 0)
		{
			result = INET_E_DOWNLOAD_FAILURE;
			break;
		}
		if (!body)
		{
			response.append(buffer, (size_t)count);
			size_t headerEnd = response.find("\r\n\r\n");
			if (headerEnd == std::string::npos)
			{
				if (count == 0)
				{
					result = INET_E_DOWNLOAD_FAILURE;
				}
				continue;
			}
			headers = response.substr(0, headerEnd + 2);
			int status = 0;
			if (sscanf(headers.c_str(), "HTTP/%*d.%*d %d", &status) != 1)
			{
				result = INET_E_DOWNLOAD_FAILURE;
				break;
			}
			if (status >= 300 && status < 400 && status != 304)
			{
				aRedirect = HeaderValue(headers, "Location");
				result = aRedirect.empty() ? INET_E_REDIRECT_FAILED : S_OK;
				break;
			}
			if (status < 200 || status >= 300)
			{
				result = status == 404 || status == 410 ? INET_E_RESOURCE_NOT_FOUND : INET_E_DOWNLOAD_FAILURE;
				break;
			}
			std::string contentType = HeaderValue(headers, "Content-Type");
			expected = (DWORD)strtoul(HeaderValue(headers, "Content-Length").c_str(), nullptr, 10);
			if ((!contentType.empty() && !aDownload.Progress(0, expected, BINDSTATUS_MIMETYPEAVAILABLE, contentType.substr(0, contentType.find(';'))))
				|| !aDownload.Progress(0, expected, BINDSTATUS_BEGINDOWNLOADDATA, aUrl))
			{
				result = E_ABORT;
				break;
			}
			body = true;
			std::string first = response.substr(headerEnd + 4);
			response.clear();
			if (!first.empty() && fwrite(first.data(), 1, first.size(), aFile) != first.size())
			{
				result = E_FAIL;
				break;
			}
			received += (DWORD)first.size();
		}
		else if (count > 0)
		{
			if (fwrite(buffer, 1, (size_t)count, aFile) != (size_t)count)
			{
				result = E_FAIL;
				break;
			}
			received += (DWORD)count;
		}
		if (count == 0)
		{
			if (expected != 0 && received < expected)
			{
				result = INET_E_DOWNLOAD_FAILURE;
			}
			else if (!aDownload.Progress(received, received, BINDSTATUS_ENDDOWNLOADDATA, aUrl))
			{
				result = E_ABORT;
			}
			break;
		}
		if (body && received > 0 && !aDownload.Progress(received, expected, BINDSTATUS_DOWNLOADINGDATA, aUrl))
		{
			result = E_ABORT;
		}
	}
	close(connection);
	return result;
}

// Resolves a Location header against the URL it came from.
static std::string ResolveRedirect(const std::string &aBase, const std::string &aLocation)
{
	if (aLocation.find("://") != std::string::npos)
	{
		return aLocation;
	}
	size_t authorityEnd = aBase.find_first_of("/?#", 7);
	std::string root = aBase.substr(0, authorityEnd);
	if (!aLocation.empty() && aLocation[0] == '/')
	{
		return root + aLocation;
	}
	std::string path = authorityEnd == std::string::npos ? "/" : aBase.substr(authorityEnd);
	path = path.substr(0, path.find_first_of("?#"));
	return root + path.substr(0, path.rfind('/') + 1) + aLocation;
}

extern "C" HRESULT URLDownloadToFileW(void *, const WCHAR *aUrl, const WCHAR *aFileName, DWORD, IBindStatusCallback *aCallback)
{
	if (aUrl == nullptr || aFileName == nullptr)
	{
		return E_INVALIDARG;
	}
	Binding *binding = (Binding *)calloc(1, sizeof(Binding));
	if (binding == nullptr)
	{
		return E_OUTOFMEMORY;
	}
	binding->lpVtbl = &BINDING_VTBL;
	binding->myReferences = 1;
	Download download = { aCallback, binding };

	HRESULT result = S_OK;
	if (aCallback != nullptr && aCallback->lpVtbl->OnStartBinding(aCallback, 0, binding) < 0)
	{
		result = E_ABORT;
	}
	std::string url = ToUtf8(aUrl);
	std::string fileName = ToUtf8(aFileName);
	FILE *file = nullptr;
	if (result == S_OK && binding->myAborted)
	{
		result = E_ABORT;
	}
	if (result == S_OK && (file = fopen(fileName.c_str(), "wb")) == nullptr)
	{
		result = E_FAIL;
	}
	for (int redirects = 0; result == S_OK; redirects++)
	{
		std::string redirect;
		result = Fetch(download, url, file, redirect);
		if (result != S_OK || redirect.empty())
		{
			break;
		}
		url = ResolveRedirect(url, redirect);
		if (redirects == MAX_REDIRECTS)
		{
			result = INET_E_REDIRECT_FAILED;
		}
		else if (!download.Progress(0, 0, BINDSTATUS_REDIRECTING, url))
		{
			result = E_ABORT;
		}
	}
	if (file != nullptr && fclose(file) != 0 && result == S_OK)
	{
		result = E_FAIL;
	}
	if (result != S_OK && file != nullptr)
	{
		remove(fileName.c_str());
	}
	binding->myResult = result;
	if (aCallback != nullptr)
	{
		aCallback->lpVtbl->OnStopBinding(aCallback, result, nullptr);
	}
	BindingRelease(binding);
	return result;
}

extern "C" HRESULT URLDownloadToFile(void *aCaller, const WCHAR *aUrl, const WCHAR *aFileName, DWORD aReserved, IBindStatusCallback *aCallback)
{
	return URLDownloadToFileW(aCaller, aUrl, aFileName, aReserved, aCallback);
}

extern "C" HRESULT UrlMkGetSessionOption(DWORD anOption, void *aBuffer, DWORD aBufferLength, DWORD *aBufferLengthOut, DWORD)
{
	if (anOption != URLMON_OPTION_USERAGENT)
	{
		return E_INVALIDARG;
	}
	DWORD needed = (DWORD)sizeof(USER_AGENT);
	if (aBufferLengthOut != nullptr)
	{
		*aBufferLengthOut = needed;
	}
	if (aBuffer == nullptr || aBufferLength < needed)
	{
		return E_OUTOFMEMORY;
	}
	memcpy(aBuffer, USER_AGENT, needed);
	return S_OK;
}

// The URL cache look-up: nothing is ever cached here, so every URL is reported as not found.
extern "C" BOOL GetUrlCacheEntryInfoW(const WCHAR *, void *, DWORD *)
{
	errno = ERROR_FILE_NOT_FOUND;
	return 0;
}

// The LocalLow known folder: $HOME/.local/share/LocalLow (beside the folder Mono gives for LocalApplicationData),
// created when missing. The path is allocated with malloc, which Mono's Marshal.FreeCoTaskMem releases.
extern "C" HRESULT SHGetKnownFolderPath(const GUID *aFolderId, DWORD, void *, WCHAR **aPath)
{
	if (aPath == nullptr)
	{
		return E_INVALIDARG;
	}
	*aPath = nullptr;
	if (aFolderId == nullptr || !SameGuid(aFolderId, &FOLDERID_LOCALAPPDATALOW))
	{
		return E_INVALIDARG;
	}
	const char *home = getenv("HOME");
	if (home == nullptr || *home == 0)
	{
		return E_FAIL;
	}
	std::string path = home;
	for (const char *part : { "/.local", "/share", "/LocalLow" })
	{
		path += part;
		if (mkdir(path.c_str(), 0700) != 0 && errno != EEXIST)
		{
			return E_FAIL;
		}
	}
	std::u16string widePath = ToUtf16(path);
	WCHAR *result = (WCHAR *)malloc((widePath.size() + 1) * sizeof(WCHAR));
	if (result == nullptr)
	{
		return E_OUTOFMEMORY;
	}
	memcpy(result, widePath.c_str(), (widePath.size() + 1) * sizeof(WCHAR));
	*aPath = result;
	return S_OK;
}
