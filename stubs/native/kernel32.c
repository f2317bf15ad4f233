/* Stands in for the Windows kernel32 profile functions (GetPrivateProfileStringW,
 * GetPrivateProfileSectionW, WritePrivateProfileStringW) called by MIVENOR.IniFile and
 * MIVENOR.Utils.IniFile: they read and rewrite the INI file itself, with Win32's rules for
 * lists, truncation, deleting keys and sections, and case-insensitive names. Strings come as
 * UTF-16 (CharSet.Unicode). A file starting with the UTF-16LE byte order mark is read as UTF-16,
 * any other as UTF-8 (with or without its mark; a byte that is no UTF-8 counts as Latin-1), and
 * a rewritten file keeps its encoding; a new file is plain UTF-8. '\' in a file name is a '/'. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <wctype.h>

typedef uint16_t wch;

enum { PLAIN, UTF8BOM, UTF16 };

typedef struct { wch *t; int n; } Str;

typedef struct { wch *t; int n, enc; char *path; } Ini;

/* One line: beg its start, end the end of its text, next the start of the following line;
 * k/kn the trimmed section or key name, v/vn the trimmed value (vn < 0: no '=') */
typedef struct { int beg, end, next, sec, k, kn, v, vn; } Line;

/* A NUL-separated list closed by one more NUL, cut to the caller's buffer */
typedef struct { wch *b; int size, pos, cut; } List;

static int wlen(const wch *s) { int n = 0; while (s[n]) n++; return n; }

static void put(Str *s, const wch *x, int n)
{
    s->t = realloc(s->t, (s->n + n + 1) * sizeof(wch));
    memcpy(s->t + s->n, x, n * sizeof(wch));
    s->n += n;
}

static void puta(Str *s, const char *a)
{
    for (; *a; a++) { wch c = *a; put(s, &c, 1); }
}

/* UTF-16 to UTF-8, at most 3 bytes per unit */
static int to_utf8(const wch *s, int n, unsigned char *o)
{
    int m = 0;
    for (int i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) o[m++] = c;
        else {
            int k = c < 0x800 ? 1 : c < 0x10000 ? 2 : 3;
            o[m++] = (0xFF00 >> (k + 1) & 0xFF) | c >> (6 * k);
            while (k--) o[m++] = 0x80 | (c >> (6 * k) & 0x3F);
        }
    }
    return m;
}

static int from_utf8(const unsigned char *b, int n, wch *o)
{
    int m = 0;
    for (int i = 0; i < n; ) {
        uint32_t c = b[i];
        int k = c >= 0xF0 && c < 0xF5 ? 3 : c >= 0xE0 && c < 0xF0 ? 2 : c >= 0xC2 && c < 0xE0 ? 1 : 0, j = 1;
        while (j <= k && i + j < n && (b[i + j] & 0xC0) == 0x80) j++;
        if (j <= k) k = 0;
        if (k) for (c &= 0x3F >> k, j = 1; j <= k; j++) c = c << 6 | (b[i + j] & 0x3F);
        i += k + 1;
        if (c >= 0x10000) { o[m++] = 0xD800 + ((c - 0x10000) >> 10); o[m++] = 0xDC00 + (c & 0x3FF); }
        else o[m++] = c;
    }
    return m;
}

static void load(Ini *f, const wch *file)
{
    int n = wlen(file);
    f->path = malloc(3 * n + 1);
    f->path[to_utf8(file, n, (unsigned char *)f->path)] = 0;
    for (char *p = f->path; *p; p++) if (*p == '\\') *p = '/';
    f->t = NULL; f->n = 0; f->enc = PLAIN;
    FILE *h = fopen(f->path, "rb");
    if (!h) return;
    fseek(h, 0, SEEK_END);
    long size = ftell(h);
    rewind(h);
    unsigned char *b = malloc(size + 1);
    size = fread(b, 1, size, h);
    fclose(h);
    f->t = malloc((size + 1) * sizeof(wch));
    if (size >= 2 && b[0] == 0xFF && b[1] == 0xFE) {
        f->enc = UTF16;
        for (long i = 2; i + 1 < size; i += 2) f->t[f->n++] = b[i] | b[i + 1] << 8;
    } else {
        int s = size >= 3 && !memcmp(b, "\xEF\xBB\xBF", 3) ? 3 : 0;
        f->enc = s ? UTF8BOM : PLAIN;
        f->n = from_utf8(b + s, size - s, f->t);
    }
    free(b);
}

static int save(const Ini *f, const Str *s)
{
    FILE *h = fopen(f->path, "wb");
    if (!h) return 0;
    unsigned char *b = malloc(3 * s->n + 3);
    int m = 0;
    if (f->enc == UTF16) {
        b[m++] = 0xFF; b[m++] = 0xFE;
        for (int i = 0; i < s->n; i++) { b[m++] = s->t[i] & 0xFF; b[m++] = s->t[i] >> 8; }
    } else {
        if (f->enc == UTF8BOM) { memcpy(b, "\xEF\xBB\xBF", 3); m = 3; }
        m += to_utf8(s->t, s->n, b + m);
    }
    int ok = fwrite(b, 1, m, h) == (size_t)m;
    ok &= fclose(h) == 0;
    free(b);
    return ok;
}

static int blank(wch c) { return c == ' ' || c == '\t'; }

static void parse(const Ini *f, int p, Line *l)
{
    const wch *t = f->t;
    int e = p;
    while (e < f->n && t[e] != '\n') e++;
    l->beg = p;
    l->next = e < f->n ? e + 1 : e;
    if (e > p && t[e - 1] == '\r') e--;
    l->end = e;
    while (p < e && blank(t[p])) p++;
    while (e > p && blank(t[e - 1])) e--;
    l->sec = 0;
    l->vn = -1;
    if (p < e && t[p] == '[') {
        int r = e;
        while (r > p && t[r - 1] != ']') r--;
        if (r > p + 1) {
            for (l->sec = 1, p++, r--; p < r && blank(t[p]); p++);
            while (r > p && blank(t[r - 1])) r--;
            l->k = p; l->kn = r - p;
            return;
        }
    }
    int q = p, ke;
    while (q < e && t[q] != '=') q++;
    for (ke = q; ke > p && blank(t[ke - 1]); ke--);
    l->k = p; l->kn = ke - p;
    if (q < e) {
        for (q++; q < e && blank(t[q]); q++);
        l->v = q; l->vn = e - q;
    }
}

static int same(const Ini *f, int p, int n, const wch *s)
{
    int i = 0;
    for (; i < n && s[i]; i++) if (towlower(f->t[p + i]) != towlower(s[i])) return 0;
    return i == n && !s[i];
}

/* Finds section s, its header in h (h->beg < 0: none); returns where its lines end */
static int find(const Ini *f, const wch *s, Line *h)
{
    Line l;
    h->beg = -1;
    for (int p = 0; p < f->n; p = l.next) {
        parse(f, p, &l);
        if (!l.sec) continue;
        if (h->beg >= 0) return p;
        if (same(f, l.k, l.kn, s)) *h = l;
    }
    return f->n;
}

static void add(List *o, const wch *s, int n)
{
    int room = o->size - 1 - o->pos;
    if (o->cut) return;
    if (n + 1 > room) { o->cut = 1; n = room - 1; }
    if (n < 0) return;
    memcpy(o->b + o->pos, s, n * sizeof(wch));
    o->pos += n;
    o->b[o->pos++] = 0;
}

/* The section's key names, or with values its key=value lines, skipping blanks and comments */
static int keys(const wch *sec, wch *buf, int size, const wch *file, int values)
{
    Ini f;
    Line h, l;
    List o = { buf, size };
    if (!buf || size < 2) { if (buf && size) *buf = 0; return 0; }
    load(&f, file);
    int e = sec ? find(&f, sec, &h) : f.n;
    for (int p = sec ? (h.beg < 0 ? e : h.next) : 0; p < e; p = l.next) {
        parse(&f, p, &l);
        if (!sec) { if (l.sec && l.kn) add(&o, f.t + l.k, l.kn); continue; }
        if ((l.kn && f.t[l.k] == ';') || (l.vn < 0 && (!values || !l.kn))) continue;
        Str s = { 0 };
        put(&s, f.t + l.k, l.kn);
        if (values && l.vn >= 0) { puta(&s, "="); put(&s, f.t + l.v, l.vn); }
        add(&o, s.t, s.n);
        free(s.t);
    }
    buf[o.pos] = 0;
    if (!o.pos) buf[1] = 0;
    free(f.t);
    free(f.path);
    return o.cut ? size - 2 : o.pos;
}

uint32_t GetPrivateProfileStringW(const wch *sec, const wch *key, const wch *def, wch *buf, uint32_t size, const wch *file)
{
    static const wch none[1];
    Ini f;
    Line h, l;
    if (!sec || !key) return keys(sec, buf, size, file, 0);
    if (!buf || !size) return 0;
    load(&f, file);
    const wch *s = def ? def : none;
    int e = find(&f, sec, &h), n = wlen(s);
    for (int p = h.beg < 0 ? e : h.next; p < e; p = l.next) {
        parse(&f, p, &l);
        if (!same(&f, l.k, l.kn, key)) continue;
        if (l.vn >= 0) {
            s = f.t + l.v; n = l.vn;
            if (n > 1 && (*s == '"' || *s == '\'') && s[n - 1] == *s) s++, n -= 2;
        }
        break;
    }
    if (n > (int)size - 1) n = size - 1;
    memcpy(buf, s, n * sizeof(wch));
    buf[n] = 0;
    free(f.t);
    free(f.path);
    return n;
}

uint32_t GetPrivateProfileSectionW(const wch *sec, wch *buf, uint32_t size, const wch *file)
{
    return keys(sec, buf, size, file, 1);
}

int WritePrivateProfileStringW(const wch *sec, const wch *key, const wch *val, const wch *file)
{
    Ini f;
    Line h, l, last;
    Str s = { 0 }, o = { 0 };
    int a = -1, b = 0, ok = 1, found = 0;
    if (!sec) return 0;
    load(&f, file);
    int e = find(&f, sec, &h);
    if (!key) {
        if (h.beg >= 0) a = h.beg, b = e;
    } else if (h.beg >= 0) {
        last = h;
        for (int p = h.next; p < e; p = l.next) {
            parse(&f, p, &l);
            if ((found = same(&f, l.k, l.kn, key))) break;
            if (l.kn || l.vn >= 0) last = l;
        }
        if (found) {
            if (val) { a = l.k + l.kn; b = l.end; puta(&s, "="); put(&s, val, wlen(val)); }
            else a = l.beg, b = l.next;
        } else if (val) {
            a = b = last.next;
            if (last.next == last.end) puta(&s, "\r\n");
            put(&s, key, wlen(key)); puta(&s, "="); put(&s, val, wlen(val));
            if (last.next != last.end) puta(&s, "\r\n");
        }
    } else if (val) {
        a = b = f.n;
        if (f.n && f.t[f.n - 1] != '\n') puta(&s, "\r\n");
        puta(&s, "["); put(&s, sec, wlen(sec)); puta(&s, "]\r\n");
        put(&s, key, wlen(key)); puta(&s, "="); put(&s, val, wlen(val)); puta(&s, "\r\n");
    }
    if (a >= 0) {
        put(&o, f.t, a);
        put(&o, s.t, s.n);
        put(&o, f.t + b, f.n - b);
        ok = save(&f, &o);
    }
    free(s.t);
    free(o.t);
    free(f.t);
    free(f.path);
    return ok;
}
