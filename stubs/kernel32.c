/* Stand-in for the two Windows kernel32 private-profile calls that src/IniFile.cs imports
 * (GetPrivateProfileString, WritePrivateProfileString), so that Mono on Linux finds them in
 * libkernel32.so beside the .exe.  Build:  gcc -shared -fPIC -O2 -o libkernel32.so stubs/kernel32.c
 * Strings arrive as UTF-8 and are passed through byte for byte.  Section and key names match
 * ASCII case-insensitively; "[section]" headers, "key=value" lines, ';' comment lines. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *fix_path(const char *p)              /* Windows "\" separators read as "/" */
{
    char *s = strdup(p), *c;
    for (c = s; *c; c++) if (*c == '\\') *c = '/';
    return s;
}

static char *slurp(const char *path, size_t *len) /* whole file, NUL-terminated; NULL if absent */
{
    char *path2 = fix_path(path), *buf = NULL;
    FILE *f = fopen(path2, "rb");
    free(path2);
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    if (n >= 0 && (buf = malloc((size_t)n + 1)) != NULL) {
        *len = fread(buf, 1, (size_t)n, f);
        buf[*len] = 0;
    }
    fclose(f);
    return buf;
}

static int is_ws(char c) { return c == ' ' || c == '\t' || c == '\r'; }

static void trim(const char **b, const char **e)  /* shrink [b,e) past spaces, tabs and \r */
{
    while (*b < *e && is_ws(**b)) (*b)++;
    while (*e > *b && is_ws((*e)[-1])) (*e)--;
}

static int same(const char *b, const char *e, const char *name)
{
    size_t n = strlen(name);
    return (size_t)(e - b) == n && strncasecmp(b, name, n) == 0;
}

/* Walks the buffer line by line.  Returns the start of the first line "key=..." in the section
 * (and its '=' in *eq), or NULL.  *sec_found tells whether the section exists; *sec_end points
 * just past the last non-blank line of that section (where a new key goes). */
static char *find(char *buf, const char *section, const char *key,
                  int *sec_found, char **sec_end, char **eq)
{
    int in = 0;
    char *line = buf;
    *sec_found = 0;
    while (*line) {
        char *nl = strchr(line, '\n'), *end = nl ? nl : line + strlen(line);
        const char *b = line, *e = end;
        trim(&b, &e);
        if (b < e && *b == '[') {
            const char *cb = b + 1, *ce = memchr(cb, ']', (size_t)(e - cb));
            if (!ce) ce = e;
            trim(&cb, &ce);
            in = same(cb, ce, section);
            if (in && !*sec_found) { *sec_found = 1; *sec_end = nl ? nl + 1 : end; }
            else if (in) in = 0;                  /* only the first copy of a section counts */
        } else if (in && b < e && *b != ';') {
            *sec_end = nl ? nl + 1 : end;
            const char *q = memchr(b, '=', (size_t)(e - b)), *ke = q;
            if (q) {
                trim(&b, &ke);
                if (same(b, ke, key)) { *eq = (char *)q; return line; }
            }
        }
        line = nl ? nl + 1 : end;
    }
    return NULL;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *filepath)
{
    size_t len = 0;
    int found = 0;
    char *sec_end, *eq, *buf = NULL;
    const char *b = def ? def : "", *e = b + strlen(b);
    if (!ret || size <= 0) return 0;
    if (section && key && filepath && (buf = slurp(filepath, &len)) != NULL) {
        char *line = find(buf, section, key, &found, &sec_end, &eq);
        if (line) {
            char *nl = strchr(eq, '\n');
            b = eq + 1;
            e = nl ? nl : eq + strlen(eq);
        }
    }
    trim(&b, &e);
    size_t n = (size_t)(e - b);
    if (n > (size_t)size - 1) {                   /* truncate, not inside a UTF-8 sequence */
        n = (size_t)size - 1;
        while (n > 0 && ((unsigned char)b[n] & 0xC0) == 0x80) n--;
    }
    memcpy(ret, b, n);
    ret[n] = 0;
    free(buf);
    return (int)n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val,
                               const char *filepath)
{
    size_t len = 0;
    int found = 0;
    char *sec_end = NULL, *eq = NULL, *buf, *path;
    if (!section || !key || !val || !filepath) return 0;  /* deletions are not supported */
    if (!(buf = slurp(filepath, &len))) { buf = calloc(1, 1); len = 0; }
    const char *eol = strstr(buf, "\r\n") ? "\r\n" : "\n"; /* keep the file's line ending */
    char *line = find(buf, section, key, &found, &sec_end, &eq);
    path = fix_path(filepath);
    FILE *f = fopen(path, "wb");
    free(path);
    if (!f) { free(buf); return 0; }
    if (line) {                                   /* replace the value, keep "key=" as it was */
        char *nl = strchr(eq, '\n'), *rest = nl ? nl : buf + len;
        if (nl && nl > eq && nl[-1] == '\r') rest = nl - 1;
        fwrite(buf, 1, (size_t)(eq + 1 - buf), f);
        fputs(val, f);
        fwrite(rest, 1, (size_t)(buf + len - rest), f);
    } else if (found) {                           /* new key after the section's last line */
        fwrite(buf, 1, (size_t)(sec_end - buf), f);
        if (sec_end > buf && sec_end[-1] != '\n') fputs(eol, f);
        fprintf(f, "%s=%s%s", key, val, eol);
        fwrite(sec_end, 1, (size_t)(buf + len - sec_end), f);
    } else {                                      /* new section at the end of the file */
        fwrite(buf, 1, len, f);
        if (len && buf[len - 1] != '\n') fputs(eol, f);
        fprintf(f, "[%s]%s%s=%s%s", section, eol, key, val, eol);
    }
    free(buf);
    return fclose(f) == 0;
}
