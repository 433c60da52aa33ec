/*
 * Stand-in for kernel32's GetPrivateProfileString and WritePrivateProfileString on Linux, built
 * as libkernel32.so so that Mono finds it for [DllImport("kernel32")] (CINIManager). Reads and
 * writes real INI files: "[Section]" headers and "Key=Value" lines, names matched without
 * regard to case, values trimmed and stripped of one pair of quotes. Strings are the UTF-8
 * char* Mono passes for the default (Ansi) CharSet. Backslashes in the file path are taken as
 * '/', as MONO_IOMAP does for managed code.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { char **items; int count; } lines_t;

static char *map_path(const char *path)
{
    char *p = strdup(path), *c;
    for (c = p; *c; c++)
        if (*c == '\\') *c = '/';
    return p;
}

/* Reads the file into lines without their line ends; a missing file gives no lines. */
static int read_lines(const char *path, lines_t *l)
{
    FILE *f = fopen(path, "rb");
    char buf[4096];
    l->items = NULL; l->count = 0;
    if (!f) return 0;
    while (fgets(buf, sizeof buf, f)) {
        size_t n = strlen(buf);
        while (n > 0 && (buf[n - 1] == '\n' || buf[n - 1] == '\r')) buf[--n] = 0;
        l->items = realloc(l->items, sizeof(char *) * (l->count + 1));
        l->items[l->count++] = strdup(buf);
    }
    fclose(f);
    return 1;
}

static void free_lines(lines_t *l)
{
    int i;
    for (i = 0; i < l->count; i++) free(l->items[i]);
    free(l->items);
}

/* Copies s into out with surrounding white space removed. */
static void trim_copy(const char *s, size_t n, char *out)
{
    while (n > 0 && isspace((unsigned char)*s)) { s++; n--; }
    while (n > 0 && isspace((unsigned char)s[n - 1])) n--;
    memcpy(out, s, n);
    out[n] = 0;
}

/* Section name of a "[name]" line into out, or 0 when the line is not a header. */
static int section_of(const char *line, char *out)
{
    const char *s = line, *e;
    while (isspace((unsigned char)*s)) s++;
    if (*s != '[') return 0;
    e = strchr(s, ']');
    if (!e) return 0;
    trim_copy(s + 1, (size_t)(e - s - 1), out);
    return 1;
}

/* Key and value of a "key=value" line, or 0 when the line has none. */
static int key_of(const char *line, char *key, char *value)
{
    const char *eq = strchr(line, '=');
    size_t n;
    if (!eq || line[strspn(line, " \t")] == ';') return 0;
    trim_copy(line, (size_t)(eq - line), key);
    if (value) {
        trim_copy(eq + 1, strlen(eq + 1), value);
        n = strlen(value);
        if (n >= 2 && (value[0] == '"' || value[0] == '\'') && value[n - 1] == value[0]) {
            memmove(value, value + 1, n - 2);
            value[n - 2] = 0;
        }
    }
    return 1;
}

/* Index of the section header, or -1. */
static int find_section(lines_t *l, const char *section)
{
    int i;
    char *name = malloc(4096);
    for (i = 0; i < l->count; i++)
        if (section_of(l->items[i], name) && strcasecmp(name, section) == 0) break;
    free(name);
    return i < l->count ? i : -1;
}

/* Index just past the last line of the section that starts at header index h. */
static int section_end(lines_t *l, int h)
{
    int i;
    char *name = malloc(4096);
    for (i = h + 1; i < l->count; i++)
        if (section_of(l->items[i], name)) break;
    free(name);
    return i;
}

/* Index of key inside the section at header h, or -1. */
static int find_key(lines_t *l, int h, const char *key)
{
    int i, end = section_end(l, h);
    char *k = malloc(4096);
    for (i = h + 1; i < end; i++)
        if (key_of(l->items[i], k, NULL) && strcasecmp(k, key) == 0) break;
    free(k);
    return i < end ? i : -1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *retval, int size, const char *file)
{
    lines_t l;
    char *path, *k, *v;
    const char *result = def ? def : "";
    int h, i, n;
    if (!retval || size <= 0) return 0;
    k = malloc(4096); v = malloc(4096);
    path = map_path(file ? file : "win.ini");
    read_lines(path, &l);
    if (section && key && (h = find_section(&l, section)) >= 0 && (i = find_key(&l, h, key)) >= 0) {
        key_of(l.items[i], k, v);
        result = v;
    }
    n = (int)strlen(result);
    if (n > size - 1) n = size - 1;
    memcpy(retval, result, (size_t)n);
    retval[n] = 0;
    free_lines(&l); free(path); free(k); free(v);
    return n;
}

/* A NULL key removes the whole section, a NULL value removes the key. Nonzero on success. */
long WritePrivateProfileString(const char *section, const char *key, const char *value,
                               const char *file)
{
    lines_t l;
    char *path, *line;
    FILE *f;
    int h, i, end, at;
    if (!section || !file) return 0;
    path = map_path(file);
    read_lines(path, &l);
    h = find_section(&l, section);
    if (!key) {
        if (h >= 0) {
            end = section_end(&l, h);
            for (i = h; i < end; i++) free(l.items[i]);
            memmove(l.items + h, l.items + end, sizeof(char *) * (size_t)(l.count - end));
            l.count -= end - h;
        }
    } else {
        if (h < 0 && value) {
            l.items = realloc(l.items, sizeof(char *) * (l.count + 1));
            line = malloc(strlen(section) + 3);
            sprintf(line, "[%s]", section);
            l.items[l.count++] = line;
            h = l.count - 1;
        }
        i = h >= 0 ? find_key(&l, h, key) : -1;
        if (i >= 0) {
            free(l.items[i]);
            if (value) {
                line = malloc(strlen(key) + strlen(value) + 2);
                sprintf(line, "%s=%s", key, value);
                l.items[i] = line;
            } else {
                memmove(l.items + i, l.items + i + 1, sizeof(char *) * (size_t)(l.count - i - 1));
                l.count--;
            }
        } else if (value) {
            /* New keys go after the section's last non-blank line. */
            at = section_end(&l, h);
            while (at > h + 1 && l.items[at - 1][strspn(l.items[at - 1], " \t")] == 0) at--;
            l.items = realloc(l.items, sizeof(char *) * (l.count + 1));
            memmove(l.items + at + 1, l.items + at, sizeof(char *) * (size_t)(l.count - at));
            line = malloc(strlen(key) + strlen(value) + 2);
            sprintf(line, "%s=%s", key, value);
            l.items[at] = line;
            l.count++;
        }
    }
    f = fopen(path, "wb");
    if (f) {
        for (i = 0; i < l.count; i++) fprintf(f, "%s\r\n", l.items[i]);
        fclose(f);
    }
    free_lines(&l); free(path);
    return f ? 1 : 0;
}
