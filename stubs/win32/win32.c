/* Stand-in for the Win32 entry points the program imports (kernel32, user32, shell32), which Mono
 * does not map on Linux. Built by src/LANRONOR.csproj with gcc into libwin32.so and mapped through
 * <dllmap> in App.config. The INI functions do the real work; the window calls answer success. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <sys/stat.h>

static char *read_all(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *buf = malloc(n + 1);
    n = (long)fread(buf, 1, n, f);
    buf[n] = 0;
    fclose(f);
    return buf;
}

static char *trim(char *s)
{
    while (*s == ' ' || *s == '\t') s++;
    char *e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r')) *--e = 0;
    return s;
}

/* Is this line "[section]"? */
static int is_section(const char *line, const char *section)
{
    char tmp[1024];
    snprintf(tmp, sizeof tmp, "%s", line);
    char *t = trim(tmp);
    size_t n = strlen(t);
    if (n < 2 || t[0] != '[' || t[n - 1] != ']') return -1;
    t[n - 1] = 0;
    return strcasecmp(trim(t + 1), section) == 0;
}

/* If the line is "key=value" for this key, returns the value. */
static char *key_value(char *line, const char *key)
{
    char *eq = strchr(line, '=');
    if (!eq) return NULL;
    *eq = 0;
    int same = strcasecmp(trim(line), key) == 0;
    *eq = '=';
    return same ? trim(eq + 1) : NULL;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    char *text = read_all(path);
    const char *found = NULL;
    int in_section = 0;
    if (text) {
        for (char *line = strtok(text, "\n"); line && !found; line = strtok(NULL, "\n")) {
            int s = is_section(line, section);
            if (s >= 0) in_section = s;
            else if (in_section) found = key_value(line, key);
        }
    }
    if (!found) found = def ? def : "";
    snprintf(ret, size, "%s", found);
    free(text);
    return (int)strlen(ret);
}

int WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char *text = read_all(path);
    char *lines = text ? text : strdup("");
    FILE *f = fopen(path, "wb");
    if (!f) { free(lines); return 0; }
    int in_section = 0, seen_section = 0, done = 0;
    char *line = lines;
    while (*line) {
        char *next = strchr(line, '\n');
        if (next) *next++ = 0; else next = line + strlen(line);
        int s = is_section(line, section);
        if (s >= 0) {
            if (in_section && !done && val) { fprintf(f, "%s=%s\r\n", key, val); done = 1; }
            in_section = s;
            seen_section |= s;
        } else if (in_section && key_value(line, key)) {
            if (val && !done) fprintf(f, "%s=%s\r\n", key, val);
            done = 1;
            line = next;
            continue;
        }
        fprintf(f, "%s\n", line);
        line = next;
    }
    if (!done && val) {
        if (!seen_section) fprintf(f, "[%s]\r\n", section);
        fprintf(f, "%s=%s\r\n", key, val);
    }
    fclose(f);
    free(lines);
    return 1;
}

int ShowScrollBar(void *hwnd, int bar, int show) { return 1; }
int ReleaseCapture(void) { return 1; }
int SendMessage(void *hwnd, int msg, int wp, int lp) { return 0; }

/* Any folder id gives the user's Downloads folder, the one the program asks for, made if absent
 * (Windows always has it). The string is UTF-16, allocated with malloc so that Mono's marshaller
 * frees it. */
int SHGetKnownFolderPath(const void *rfid, uint32_t flags, void *token, uint16_t **path)
{
    const char *home = getenv("HOME");
    char dir[4096];
    snprintf(dir, sizeof dir, "%s/Downloads", home ? home : "");
    mkdir(dir, 0755);
    size_t n = strlen(dir);
    uint16_t *w = malloc((n + 1) * sizeof(uint16_t));
    for (size_t i = 0; i <= n; i++) w[i] = (unsigned char)dir[i];
    *path = w;
    return 0;
}
