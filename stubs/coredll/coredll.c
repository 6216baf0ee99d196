/*
 * Stand-in for coredll.dll, the Windows CE system library: the registry calls and the three
 * window calls that the program imports, built into libcoredll.so next to the program.
 * The registry is kept in a folder tree: one folder per hive (HKCR, HKCU, HKLM, HKU), a folder
 * per key, a file per value (named "=" plus the value name) holding a 4-byte type and the data.
 * The tree's root comes from the environment variable SMARTREG_REGISTRY (default: "registry"
 * in the working directory). Names compare without case, enumeration is in sorted order and
 * the return codes are Win32's. Strings arrive as UTF-16.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <dirent.h>
#include <sys/stat.h>
#include <unistd.h>

#define OK 0
#define NOT_FOUND 2
#define MORE_DATA 234
#define NO_MORE_ITEMS 259
#define MAX_HANDLES 4096
#define PATH_LEN 4096

static char *handles[MAX_HANDLES];

static const char *root_dir(void)
{
	const char *dir = getenv("SMARTREG_REGISTRY");
	return dir && *dir ? dir : "registry";
}

static void make_dirs(const char *path)
{
	char tmp[PATH_LEN];
	snprintf(tmp, sizeof tmp, "%s", path);
	for (char *p = tmp + 1; *p; p++)
		if (*p == '/') { *p = 0; mkdir(tmp, 0755); *p = '/'; }
	mkdir(tmp, 0755);
}

/* The folder of an open key, or NULL for an unknown handle. */
static const char *key_path(uint32_t hKey, char *buf)
{
	static const char *hives[] = { "HKCR", "HKCU", "HKLM", "HKU" };
	if (hKey >= 0x80000000u && hKey <= 0x80000003u) {
		snprintf(buf, PATH_LEN, "%s/%s", root_dir(), hives[hKey - 0x80000000u]);
		make_dirs(buf);
		return buf;
	}
	if (hKey == 0 || hKey > MAX_HANDLES || !handles[hKey - 1]) return NULL;
	return handles[hKey - 1];
}

static void utf16_to_utf8(const uint16_t *s, char *out, size_t size)
{
	size_t n = 0;
	for (; s && *s && n + 4 < size; s++) {
		uint32_t c = *s;
		if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000) { c = 0x10000 + ((c - 0xD800) << 10) + (s[1] - 0xDC00); s++; }
		if (c < 0x80) out[n++] = (char)c;
		else if (c < 0x800) { out[n++] = 0xC0 | (c >> 6); out[n++] = 0x80 | (c & 0x3F); }
		else if (c < 0x10000) { out[n++] = 0xE0 | (c >> 12); out[n++] = 0x80 | ((c >> 6) & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
		else { out[n++] = 0xF0 | (c >> 18); out[n++] = 0x80 | ((c >> 12) & 0x3F); out[n++] = 0x80 | ((c >> 6) & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
	}
	out[n] = 0;
}

/* Returns the UTF-16 length written (without the terminator). */
static int utf8_to_utf16(const char *s, uint16_t *out, int size)
{
	int n = 0;
	const unsigned char *p = (const unsigned char *)s;
	while (*p && n < size) {
		uint32_t c = *p++;
		if (c >= 0xF0) { c = ((c & 7) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F); p += 3; }
		else if (c >= 0xE0) { c = ((c & 0xF) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F); p += 2; }
		else if (c >= 0xC0) { c = ((c & 0x1F) << 6) | (p[0] & 0x3F); p += 1; }
		if (c >= 0x10000) {
			if (out) { out[n] = 0xD800 + ((c - 0x10000) >> 10); if (n + 1 < size) out[n + 1] = 0xDC00 + ((c - 0x10000) & 0x3FF); }
			n += 2;
		} else { if (out) out[n] = (uint16_t)c; n++; }
	}
	return n;
}

/* File names: '%', '/' and a leading '.' or '=' are written as %XX. */
static void encode_name(const char *name, char *out, size_t size)
{
	size_t n = 0;
	for (const char *p = name; *p && n + 4 < size; p++) {
		if (*p == '%' || *p == '/' || (p == name && (*p == '.' || *p == '=')))
			n += snprintf(out + n, size - n, "%%%02X", (unsigned char)*p);
		else out[n++] = *p;
	}
	out[n] = 0;
}

static void decode_name(const char *name, char *out)
{
	while (*name) {
		if (*name == '%' && name[1] && name[2]) { char hex[3] = { name[1], name[2], 0 }; *out++ = (char)strtol(hex, NULL, 16); name += 3; }
		else *out++ = *name++;
	}
	*out = 0;
}

/* Finds the entry in dir whose decoded name equals name without case; isValue picks values
 * ("=" files) or subkeys (folders). Fills found with its full path. */
static int find_entry(const char *dir, const char *name, int isValue, char *found)
{
	DIR *d = opendir(dir);
	struct dirent *e;
	char decoded[PATH_LEN];
	int ok = 0;
	if (!d) return 0;
	while (!ok && (e = readdir(d))) {
		if (e->d_name[0] == '.') continue;
		if ((e->d_name[0] == '=') != (isValue != 0)) continue;
		decode_name(e->d_name + (isValue ? 1 : 0), decoded);
		if (strcasecmp(decoded, name) == 0) { snprintf(found, PATH_LEN, "%s/%s", dir, e->d_name); ok = 1; }
	}
	closedir(d);
	return ok;
}

/* Walks a relative path of backslash-separated names below dir; create makes missing keys. */
static int walk(const char *dir, const char *sub, int create, char *out)
{
	char part[PATH_LEN], enc[PATH_LEN], next[PATH_LEN];
	snprintf(out, PATH_LEN, "%s", dir);
	while (sub && *sub) {
		const char *sep = strchr(sub, '\\');
		size_t len = sep ? (size_t)(sep - sub) : strlen(sub);
		memcpy(part, sub, len); part[len] = 0;
		sub = sep ? sep + 1 : NULL;
		if (len == 0) continue;
		if (find_entry(out, part, 0, next)) { strcpy(out, next); continue; }
		if (!create) return 0;
		encode_name(part, enc, sizeof enc);
		snprintf(next, PATH_LEN, "%s/%s", out, enc);
		if (mkdir(next, 0755) != 0) return 0;
		strcpy(out, next);
	}
	return 1;
}

static uint32_t new_handle(const char *path)
{
	for (int i = 0; i < MAX_HANDLES; i++)
		if (!handles[i]) { handles[i] = strdup(path); return (uint32_t)i + 1; }
	return 0;
}

static int open_key(uint32_t hKey, const uint16_t *subKey, int create, uint32_t *result)
{
	char buf[PATH_LEN], sub[PATH_LEN], path[PATH_LEN];
	const char *dir = key_path(hKey, buf);
	if (!dir) return NOT_FOUND;
	utf16_to_utf8(subKey, sub, sizeof sub);
	if (!walk(dir, sub, create, path)) return NOT_FOUND;
	*result = new_handle(path);
	return *result ? OK : NOT_FOUND;
}

int RegOpenKeyEx(uint32_t hKey, const uint16_t *subKey, int options, int sam, uint32_t *result)
{
	return open_key(hKey, subKey, 0, result);
}

int RegCreateKeyEx(uint32_t hKey, const uint16_t *subKey, int reserved, const uint16_t *cls, int options,
	int sam, void *security, uint32_t *result, uint32_t *disposition)
{
	return open_key(hKey, subKey, 1, result);
}

int RegCloseKey(uint32_t hKey)
{
	if (hKey >= 1 && hKey <= MAX_HANDLES && handles[hKey - 1]) { free(handles[hKey - 1]); handles[hKey - 1] = NULL; }
	return OK;
}

int RegFlushKey(uint32_t hKey)
{
	return OK;
}

/* Sorted decoded names of the values or subkeys of dir. */
static int cmp_names(const void *a, const void *b)
{
	return strcasecmp(*(char *const *)a, *(char *const *)b);
}

static int list_entries(const char *dir, int isValue, char ***names)
{
	DIR *d = opendir(dir);
	struct dirent *e;
	int count = 0, cap = 16;
	char decoded[PATH_LEN];
	*names = malloc(cap * sizeof(char *));
	if (!d) return 0;
	while ((e = readdir(d))) {
		if (e->d_name[0] == '.') continue;
		if ((e->d_name[0] == '=') != (isValue != 0)) continue;
		decode_name(e->d_name + (isValue ? 1 : 0), decoded);
		if (count == cap) *names = realloc(*names, (cap *= 2) * sizeof(char *));
		(*names)[count++] = strdup(decoded);
	}
	closedir(d);
	qsort(*names, count, sizeof(char *), cmp_names);
	return count;
}

static void free_entries(char **names, int count)
{
	for (int i = 0; i < count; i++) free(names[i]);
	free(names);
}

static int read_value(const char *file, uint32_t *type, uint8_t **data, int *size)
{
	FILE *f = fopen(file, "rb");
	long len;
	if (!f) return NOT_FOUND;
	fseek(f, 0, SEEK_END);
	len = ftell(f);
	fseek(f, 0, SEEK_SET);
	*type = 0;
	if (fread(type, 4, 1, f) != 1) len = 4;
	*size = (int)(len - 4);
	*data = malloc(*size > 0 ? *size : 1);
	if (*size > 0 && fread(*data, 1, *size, f) != (size_t)*size) *size = 0;
	fclose(f);
	return OK;
}

/* Copies data into the caller's buffer, Win32 style: the size is always reported. */
static int give_data(const uint8_t *src, int size, uint8_t *dst, int *cbData)
{
	int room = cbData ? *cbData : 0;
	if (cbData) *cbData = size;
	if (!dst) return OK;
	if (room < size) return MORE_DATA;
	memcpy(dst, src, size);
	return OK;
}

int RegEnumKeyEx(uint32_t hKey, int index, uint16_t *name, int *nameLen, int reserved, uint8_t *cls,
	int clsLen, int filetime)
{
	char buf[PATH_LEN], **names;
	const char *dir = key_path(hKey, buf);
	int count, rc = OK, len;
	if (!dir) return NOT_FOUND;
	count = list_entries(dir, 0, &names);
	if (index < 0 || index >= count) rc = NO_MORE_ITEMS;
	else {
		len = utf8_to_utf16(names[index], NULL, PATH_LEN);
		if (len + 1 > *nameLen) rc = MORE_DATA;
		else { utf8_to_utf16(names[index], name, len); name[len] = 0; }
		*nameLen = len;
	}
	free_entries(names, count);
	return rc;
}

int RegEnumValue(uint32_t hKey, int index, uint16_t *name, int *nameLen, int reserved, int *type,
	uint8_t *data, int *cbData)
{
	char buf[PATH_LEN], enc[PATH_LEN], file[PATH_LEN], **names;
	const char *dir = key_path(hKey, buf);
	int count, rc = OK, len, size;
	uint32_t t;
	uint8_t *bytes;
	if (!dir) return NOT_FOUND;
	count = list_entries(dir, 1, &names);
	if (index < 0 || index >= count) rc = NO_MORE_ITEMS;
	else {
		len = utf8_to_utf16(names[index], NULL, PATH_LEN);
		if (len + 1 > *nameLen) rc = MORE_DATA;
		else { utf8_to_utf16(names[index], name, len); name[len] = 0; }
		*nameLen = len;
		encode_name(names[index], enc, sizeof enc);
		snprintf(file, sizeof file, "%s/=%s", dir, enc);
		if (read_value(file, &t, &bytes, &size) == OK) {
			if (type) *type = (int)t;
			int drc = give_data(bytes, size, data, cbData);
			if (rc == OK) rc = drc;
			free(bytes);
		}
	}
	free_entries(names, count);
	return rc;
}

int RegQueryInfoKey(uint32_t hKey, uint16_t *cls, int *clsLen, int reserved, int *subKeys, int *maxSubKeyLen,
	int *maxClassLen, int *values, int *maxValueNameLen, int *maxValueLen, int security, int lastWrite)
{
	char buf[PATH_LEN], enc[PATH_LEN], file[PATH_LEN], **names;
	const char *dir = key_path(hKey, buf);
	int count, maxName = 0, maxData = 0, len;
	struct stat st;
	if (!dir) return NOT_FOUND;
	count = list_entries(dir, 0, &names);
	for (int i = 0; i < count; i++) { len = utf8_to_utf16(names[i], NULL, PATH_LEN); if (len > maxName) maxName = len; }
	if (subKeys) *subKeys = count;
	if (maxSubKeyLen) *maxSubKeyLen = maxName;
	free_entries(names, count);
	maxName = 0;
	count = list_entries(dir, 1, &names);
	for (int i = 0; i < count; i++) {
		len = utf8_to_utf16(names[i], NULL, PATH_LEN);
		if (len > maxName) maxName = len;
		encode_name(names[i], enc, sizeof enc);
		snprintf(file, sizeof file, "%s/=%s", dir, enc);
		if (stat(file, &st) == 0 && st.st_size - 4 > maxData) maxData = (int)st.st_size - 4;
	}
	if (values) *values = count;
	if (maxValueNameLen) *maxValueNameLen = maxName;
	if (maxValueLen) *maxValueLen = maxData;
	if (maxClassLen) *maxClassLen = 0;
	if (clsLen) *clsLen = 0;
	free_entries(names, count);
	return OK;
}

int RegQueryValueEx(uint32_t hKey, const uint16_t *valueName, int reserved, uint32_t *type, uint8_t *data,
	int *cbData)
{
	char buf[PATH_LEN], name[PATH_LEN], file[PATH_LEN];
	const char *dir = key_path(hKey, buf);
	uint8_t *bytes;
	int size, rc;
	uint32_t t;
	if (!dir) return NOT_FOUND;
	utf16_to_utf8(valueName, name, sizeof name);
	if (!find_entry(dir, name, 1, file) || read_value(file, &t, &bytes, &size) != OK) return NOT_FOUND;
	if (type) *type = t;
	rc = give_data(bytes, size, data, cbData);
	free(bytes);
	return rc;
}

int RegSetValueExW(uint32_t hKey, const uint16_t *valueName, int reserved, uint32_t type, const uint8_t *data,
	int cbData)
{
	char buf[PATH_LEN], name[PATH_LEN], enc[PATH_LEN], file[PATH_LEN];
	const char *dir = key_path(hKey, buf);
	FILE *f;
	if (!dir) return NOT_FOUND;
	utf16_to_utf8(valueName, name, sizeof name);
	if (!find_entry(dir, name, 1, file)) {
		encode_name(name, enc, sizeof enc);
		snprintf(file, sizeof file, "%s/=%s", dir, enc);
	}
	f = fopen(file, "wb");
	if (!f) return NOT_FOUND;
	fwrite(&type, 4, 1, f);
	if (data && cbData > 0) fwrite(data, 1, cbData, f);
	fclose(f);
	return OK;
}

int RegSetValueEx(uint32_t hKey, const uint16_t *valueName, int reserved, uint32_t type, const uint8_t *data,
	int cbData)
{
	return RegSetValueExW(hKey, valueName, reserved, type, data, cbData);
}

int RegDeleteValue(uint32_t hKey, const uint16_t *valueName)
{
	char buf[PATH_LEN], name[PATH_LEN], file[PATH_LEN];
	const char *dir = key_path(hKey, buf);
	if (!dir) return NOT_FOUND;
	utf16_to_utf8(valueName, name, sizeof name);
	if (!find_entry(dir, name, 1, file)) return NOT_FOUND;
	return unlink(file) == 0 ? OK : NOT_FOUND;
}

static void remove_tree(const char *dir)
{
	DIR *d = opendir(dir);
	struct dirent *e;
	char path[PATH_LEN];
	struct stat st;
	if (!d) return;
	while ((e = readdir(d))) {
		if (!strcmp(e->d_name, ".") || !strcmp(e->d_name, "..")) continue;
		snprintf(path, sizeof path, "%s/%s", dir, e->d_name);
		if (stat(path, &st) == 0 && S_ISDIR(st.st_mode)) remove_tree(path);
		else unlink(path);
	}
	closedir(d);
	rmdir(dir);
}

/* As on Windows CE, deleting a key deletes its whole subtree. */
int RegDeleteKey(uint32_t hKey, const uint16_t *subKey)
{
	char buf[PATH_LEN], sub[PATH_LEN], path[PATH_LEN];
	const char *dir = key_path(hKey, buf);
	if (!dir) return NOT_FOUND;
	utf16_to_utf8(subKey, sub, sizeof sub);
	if (!*sub || !walk(dir, sub, 0, path)) return NOT_FOUND;
	remove_tree(path);
	return OK;
}

/* No input panel window exists on this host. */
void *GetCapture(void) { return 0; }
void *GetWindow(void *hWnd, int cmd) { return 0; }
uint32_t SendMessage(void *hWnd, uint32_t msg, uint32_t wParam, uint32_t lParam) { return 0; }
