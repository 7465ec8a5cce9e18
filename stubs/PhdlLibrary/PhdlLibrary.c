/*
 * Stand-in for the native usage-report library (PhdlLibrary.dll) that 064's PhdlClient.Phdl calls.
 * It keeps the options and the info fields it is given and, on Phdl_SDOTF, posts them as one JSON
 * report over plain HTTP to the first server url that takes it (the caller's SmartFlowUrl setting:
 * on this machine, loopback). Only the functions the program calls are here.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <netdb.h>
#include <sys/socket.h>

#define PHDL_ERR_NOT_INITIALIZED -1
#define PHDL_SUCCESS 0
#define PHDL_ERR_NULL_PARAMETER 2
#define PHDL_ERR_SEND_FAILED 4
#define PHDL_ERR_UNKNOWN_TYPE 7
#define PHDL_ERR_NULL_SERVER_URLS 100
#define PHDL_ERR_SERVER_URLS_CONTAINS_NULL 101

/* The options as PhdlClient.PhdlOptions lays them out (strings are UTF-16). */
typedef struct {
    uint16_t *ProductName;
    uint16_t *ProductVersion;
    intptr_t NumberOfServerUrls;
    uint16_t **ArrayOfServerUrls;
    uint16_t *Username;
    uint16_t *Password;
    void *EncryptionKey;
} PhdlOptions;

/* PhdlClient.EnumPhdlInfoField, in its order. */
static const char *FieldNames[] = {
    "LastAccessedFile", "Features", "Trigger", "ServiceRelease", "LicenseSerialNumber", "LicensedTo",
    "LicenseExpiryDate", "EventType", "Unsupported", "ValidLicenseInfo", "PiracyLicenseInfo", "PiracyAuthorID",
    "Custom1", "Custom2", "Custom3", "Custom4", "Custom5", "ApplicationInstallDate", "LicenseType",
    "CurrentConnectionSessions", "MaxCurrentConnectionSessions", "Heartbeat", "ServiceGUID"
};
#define FIELD_COUNT (int)(sizeof(FieldNames) / sizeof(FieldNames[0]))

static int s_Initialized;
static char *s_Product, *s_Version, *s_User, *s_Password;
static char **s_Urls;
static int s_UrlCount;
static char *s_Fields[FIELD_COUNT];

/* A UTF-16 string as UTF-8 (a copy the library owns), or NULL. */
static char *Utf8(const uint16_t *s)
{
    if (s == NULL)
        return NULL;
    size_t n = 0;
    while (s[n])
        n++;
    char *out = malloc(n * 3 + 1), *p = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xC0 | (c >> 6); *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | (c >> 18); *p++ = 0x80 | ((c >> 12) & 0x3F); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

static void Clear(void)
{
    free(s_Product); free(s_Version); free(s_User); free(s_Password);
    s_Product = s_Version = s_User = s_Password = NULL;
    for (int i = 0; i < s_UrlCount; i++)
        free(s_Urls[i]);
    free(s_Urls);
    s_Urls = NULL;
    s_UrlCount = 0;
    for (int i = 0; i < FIELD_COUNT; i++) {
        free(s_Fields[i]);
        s_Fields[i] = NULL;
    }
    s_Initialized = 0;
}

/* Sets the options' defaults: no product, no server, no credentials. */
int Phdl_IOW(PhdlOptions *options)
{
    if (options == NULL)
        return PHDL_ERR_NULL_PARAMETER;
    memset(options, 0, sizeof(*options));
    return PHDL_SUCCESS;
}

/* Starts the client with the options: what it will report with and where to. */
int Phdl_ICW(PhdlOptions *options)
{
    if (options == NULL)
        return PHDL_ERR_NULL_PARAMETER;
    if (options->NumberOfServerUrls > 0 && options->ArrayOfServerUrls == NULL)
        return PHDL_ERR_NULL_SERVER_URLS;
    for (intptr_t i = 0; i < options->NumberOfServerUrls; i++)
        if (options->ArrayOfServerUrls[i] == NULL)
            return PHDL_ERR_SERVER_URLS_CONTAINS_NULL;
    Clear();
    s_Product = Utf8(options->ProductName);
    s_Version = Utf8(options->ProductVersion);
    s_User = Utf8(options->Username);
    s_Password = Utf8(options->Password);
    s_UrlCount = (int)options->NumberOfServerUrls;
    s_Urls = calloc(s_UrlCount + 1, sizeof(char *));
    for (int i = 0; i < s_UrlCount; i++)
        s_Urls[i] = Utf8(options->ArrayOfServerUrls[i]);
    s_Initialized = 1;
    return PHDL_SUCCESS;
}

/* Sets an info field of the next report: an int for the event type and the session counts, else a string. */
int Phdl_SIFW(int field, void *value)
{
    if (!s_Initialized)
        return PHDL_ERR_NOT_INITIALIZED;
    if (field < 0 || field >= FIELD_COUNT)
        return PHDL_ERR_UNKNOWN_TYPE;
    if (value == NULL)
        return PHDL_ERR_NULL_PARAMETER;
    free(s_Fields[field]);
    if (field == 7 || field == 19 || field == 20) {
        s_Fields[field] = malloc(16);
        snprintf(s_Fields[field], 16, "%d", *(int *)value);
    } else {
        s_Fields[field] = Utf8(value);
    }
    return PHDL_SUCCESS;
}

/* Appends text to a growing buffer; quoted as a JSON string when json is set. */
static void Append(char **buf, size_t *len, const char *text, int json)
{
    size_t n = strlen(text);
    *buf = realloc(*buf, *len + n * 6 + 3);
    char *p = *buf + *len;
    if (json)
        *p++ = '"';
    for (const unsigned char *s = (const unsigned char *)text; *s; s++) {
        if (json && (*s == '"' || *s == '\\')) { *p++ = '\\'; *p++ = *s; }
        else if (json && *s < 0x20) p += sprintf(p, "\\u%04x", *s);
        else *p++ = *s;
    }
    if (json)
        *p++ = '"';
    *p = 0;
    *len = p - *buf;
}

static char *Base64(const char *text)
{
    static const char *abc = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
    size_t n = strlen(text);
    char *out = malloc(n / 3 * 4 + 5), *p = out;
    const unsigned char *s = (const unsigned char *)text;
    for (size_t i = 0; i < n; i += 3) {
        uint32_t v = s[i] << 16 | (i + 1 < n ? s[i + 1] << 8 : 0) | (i + 2 < n ? s[i + 2] : 0);
        *p++ = abc[v >> 18];
        *p++ = abc[(v >> 12) & 63];
        *p++ = i + 1 < n ? abc[(v >> 6) & 63] : '=';
        *p++ = i + 2 < n ? abc[v & 63] : '=';
    }
    *p = 0;
    return out;
}

/* Posts the report to one http:// url; 1 when the server answers 2xx. */
static int Post(const char *url, const char *body)
{
    char host[256], port[16] = "80";
    const char *path;
    if (strncmp(url, "http://", 7) != 0)
        return 0;
    const char *h = url + 7;
    path = strchr(h, '/');
    size_t hl = path ? (size_t)(path - h) : strlen(h);
    if (path == NULL)
        path = "/";
    if (hl >= sizeof(host))
        return 0;
    memcpy(host, h, hl);
    host[hl] = 0;
    char *colon = strchr(host, ':');
    if (colon) {
        snprintf(port, sizeof(port), "%s", colon + 1);
        *colon = 0;
    }

    struct addrinfo hints = { 0 }, *addrs;
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host, port, &hints, &addrs) != 0)
        return 0;
    int sock = -1;
    for (struct addrinfo *a = addrs; a && sock < 0; a = a->ai_next) {
        sock = socket(a->ai_family, a->ai_socktype, a->ai_protocol);
        if (sock >= 0 && connect(sock, a->ai_addr, a->ai_addrlen) != 0) {
            close(sock);
            sock = -1;
        }
    }
    freeaddrinfo(addrs);
    if (sock < 0)
        return 0;

    char *request = NULL;
    size_t len = 0;
    char line[512];
    snprintf(line, sizeof(line), "POST %s HTTP/1.1\r\nHost: %s:%s\r\nContent-Type: application/json\r\nContent-Length: %zu\r\nConnection: close\r\n",
             path, host, port, strlen(body));
    Append(&request, &len, line, 0);
    if (s_User) {
        char *credentials = malloc(strlen(s_User) + (s_Password ? strlen(s_Password) : 0) + 2);
        sprintf(credentials, "%s:%s", s_User, s_Password ? s_Password : "");
        char *encoded = Base64(credentials);
        Append(&request, &len, "Authorization: Basic ", 0);
        Append(&request, &len, encoded, 0);
        Append(&request, &len, "\r\n", 0);
        free(encoded);
        free(credentials);
    }
    Append(&request, &len, "\r\n", 0);
    Append(&request, &len, body, 0);

    int ok = 0;
    size_t sent = 0;
    while (sent < len) {
        ssize_t w = write(sock, request + sent, len - sent);
        if (w <= 0)
            break;
        sent += w;
    }
    char answer[64] = { 0 };
    if (sent == len && read(sock, answer, sizeof(answer) - 1) >= 12)
        ok = strncmp(answer, "HTTP/1.", 7) == 0 && answer[9] == '2';
    close(sock);
    free(request);
    return ok;
}

/* Sends the report now: the product and the info fields set, to the first server that takes it. */
int Phdl_SDOTF(void)
{
    if (!s_Initialized)
        return PHDL_ERR_NOT_INITIALIZED;
    char *body = NULL;
    size_t len = 0;
    Append(&body, &len, "{\"ProductName\":", 0);
    Append(&body, &len, s_Product ? s_Product : "", 1);
    Append(&body, &len, ",\"ProductVersion\":", 0);
    Append(&body, &len, s_Version ? s_Version : "", 1);
    Append(&body, &len, ",\"Fields\":{", 0);
    int first = 1;
    for (int i = 0; i < FIELD_COUNT; i++) {
        if (s_Fields[i] == NULL)
            continue;
        if (!first)
            Append(&body, &len, ",", 0);
        first = 0;
        Append(&body, &len, FieldNames[i], 1);
        Append(&body, &len, ":", 0);
        Append(&body, &len, s_Fields[i], 1);
    }
    Append(&body, &len, "}}", 0);
    int result = PHDL_ERR_SEND_FAILED;
    for (int i = 0; i < s_UrlCount && result != PHDL_SUCCESS; i++)
        if (s_Urls[i] && Post(s_Urls[i], body))
            result = PHDL_SUCCESS;
    free(body);
    return result;
}

/* Parses the local capture configuration: the stand-in keeps none, so there is nothing to read. */
int Phdl_PIC(void)
{
    return s_Initialized ? PHDL_SUCCESS : PHDL_ERR_NOT_INITIALIZED;
}
