/*
 * Stand-in for the few Windows kernel32 functions the project declares with DllImport.
 * Not Windows: the profile (INI) functions read and write plain INI files, the performance
 * counter is the monotonic clock, and LoadLibrary/GetProcAddress/FreeLibrary are dlopen,
 * dlsym and dlclose. Built with gcc into libkernel32.so (see build.sh).
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>

/* One line of an INI file, kept as read. */
typedef struct { char *text; } line_t;
typedef struct { line_t *lines; int count; } ini_t;

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = 0;
    return s;
}

static void ini_read(const char *path, ini_t *ini)
{
    FILE *f = fopen(path, "r");
    char *buf = NULL;
    size_t cap = 0;
    ssize_t len;
    ini->lines = NULL;
    ini->count = 0;
    if (!f) return;
    while ((len = getline(&buf, &cap, f)) >= 0) {
        while (len > 0 && (buf[len - 1] == '\n' || buf[len - 1] == '\r')) buf[--len] = 0;
        ini->lines = realloc(ini->lines, sizeof(line_t) * (ini->count + 1));
        ini->lines[ini->count++].text = strdup(buf);
    }
    free(buf);
    fclose(f);
}

static void ini_free(ini_t *ini)
{
    for (int i = 0; i < ini->count; i++) free(ini->lines[i].text);
    free(ini->lines);
}

/* Section name of a "[name]" line into out, or 0 when the line is not a section header. */
static int section_of(const char *text, char *out, size_t size)
{
    char tmp[1024];
    char *s, *close;
    snprintf(tmp, sizeof tmp, "%s", text);
    s = trim(tmp);
    if (*s != '[' || !(close = strchr(s, ']'))) return 0;
    *close = 0;
    snprintf(out, size, "%s", trim(s + 1));
    return 1;
}

/* Key of a "key=value" line; value points into the line's text. */
static int key_of(const char *text, char *key, size_t size, const char **value)
{
    char tmp[1024];
    const char *eq = strchr(text, '=');
    if (!eq) return 0;
    snprintf(tmp, sizeof tmp, "%.*s", (int)(eq - text), text);
    snprintf(key, size, "%s", trim(tmp));
    if (key[0] == ';' || key[0] == 0) return 0;
    *value = eq + 1;
    return 1;
}

/* Index of the section header, or -1; *end gets the index after the section's last line. */
static int find_section(ini_t *ini, const char *app, int *end)
{
    char name[1024];
    int found = -1;
    for (int i = 0; i < ini->count; i++) {
        if (!section_of(ini->lines[i].text, name, sizeof name)) continue;
        if (found >= 0) { *end = i; return found; }
        if (strcasecmp(name, app) == 0) found = i;
    }
    *end = ini->count;
    return found;
}

static int find_key(ini_t *ini, int from, int to, const char *keyName, const char **value)
{
    char key[1024];
    for (int i = from; i < to; i++)
        if (key_of(ini->lines[i].text, key, sizeof key, value) && strcasecmp(key, keyName) == 0)
            return i;
    return -1;
}

static int copy_out(const char *src, char *dst, unsigned size)
{
    size_t n = strlen(src);
    if (size == 0) return 0;
    if (n > size - 1) n = size - 1;
    memcpy(dst, src, n);
    dst[n] = 0;
    return (int)n;
}

int GetPrivateProfileString(const char *app, const char *keyName, const char *def,
                            char *ret, unsigned size, const char *file)
{
    ini_t ini;
    int end, sec, result;
    const char *value = NULL;
    char tmp[4096];
    if (!def) def = "";
    ini_read(file, &ini);
    sec = app && keyName ? find_section(&ini, app, &end) : -1;
    if (sec >= 0 && find_key(&ini, sec + 1, end, keyName, &value) >= 0) {
        snprintf(tmp, sizeof tmp, "%s", value);
        char *v = trim(tmp);
        size_t n = strlen(v);
        /* Windows drops one pair of surrounding quotes. */
        if (n >= 2 && (v[0] == '"' || v[0] == '\'') && v[n - 1] == v[0]) { v[n - 1] = 0; v++; }
        result = copy_out(v, ret, size);
    } else {
        snprintf(tmp, sizeof tmp, "%s", def);
        result = copy_out(trim(tmp), ret, size);
    }
    ini_free(&ini);
    return result;
}

unsigned GetPrivateProfileInt(const char *app, const char *keyName, int def, const char *file)
{
    char buf[64];
    char *end;
    long v;
    if (GetPrivateProfileString(app, keyName, "", buf, sizeof buf, file) == 0) return (unsigned)def;
    v = strtol(buf, &end, 10);
    return end == buf ? 0 : (unsigned)v;
}

/* A null key removes the section, a null value removes the key; otherwise the key is set in
 * place, added at the end of its section, or added with a new section. */
int WritePrivateProfileString(const char *app, const char *keyName, const char *str, const char *file)
{
    ini_t ini;
    int end, sec, ins, at = -1;
    const char *value;
    FILE *f;
    if (!app || !file) return 0;
    ini_read(file, &ini);
    sec = find_section(&ini, app, &end);
    if (sec >= 0 && keyName) at = find_key(&ini, sec + 1, end, keyName, &value);
    /* a new key goes after the section's last non-blank line */
    for (ins = end; ins - 1 > sec && *trim(ini.lines[ins - 1].text) == 0; ins--) ;
    f = fopen(file, "w");
    if (!f) { ini_free(&ini); return 0; }
    for (int i = 0; i < ini.count; i++) {
        if (sec >= 0 && !keyName && i >= sec && i < end) continue;
        if (i == at) {
            if (str) fprintf(f, "%s=%s\n", keyName, str);
            continue;
        }
        if (sec >= 0 && keyName && str && at == -1 && i == ins) {
            fprintf(f, "%s=%s\n", keyName, str);
            at = -2;
        }
        fprintf(f, "%s\n", ini.lines[i].text);
    }
    if (keyName && str && at == -1) {
        if (sec < 0) fprintf(f, "[%s]\n", app);
        fprintf(f, "%s=%s\n", keyName, str);
    }
    fclose(f);
    ini_free(&ini);
    return 1;
}

int QueryPerformanceCounter(long long *count)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    *count = (long long)ts.tv_sec * 1000000000LL + ts.tv_nsec;
    return 1;
}

int QueryPerformanceFrequency(long long *frequency)
{
    *frequency = 1000000000LL;
    return 1;
}

void *LoadLibrary(const char *path)
{
    return dlopen(path, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *name)
{
    return module ? dlsym(module, name) : NULL;
}

int FreeLibrary(void *module)
{
    return module && dlclose(module) == 0;
}
