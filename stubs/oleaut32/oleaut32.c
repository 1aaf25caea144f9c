/* Stand-in for Windows' oleaut32.dll LoadTypeLib and ole32.dll ProgIDFromCLSID under Mono: the two functions
 * 008's ReadFileGuid calls, mapped here by WELTERENWPServerUtil.dll.config. There is no type library here
 * (nothing makes one: no regasm /tlb), so LoadTypeLib reads a .NET assembly's metadata, through the Mono
 * runtime it runs in, as the type library of its COM classes: one coclass for each public, non-abstract
 * class that has a [Guid] and is not [ComVisible(false)], with that GUID and its [ProgId] (else its full
 * name). Any other file fails with TYPE_E_CANTLOADLIBRARY. The library answers only what ReadFileGuid asks
 * (ITypeLib: GetTypeInfoCount, GetTypeInfo; ITypeInfo: GetTypeAttr: guid and typekind); the rest is
 * E_NOTIMPL. ProgIDFromCLSID answers from the classes of the libraries loaded so far, where Windows reads
 * the registrations in the registry. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { uint32_t a; uint16_t b, c; uint8_t d[8]; } GUID;
typedef struct Obj { void **vtbl; int count; struct Obj **infos; GUID guid; char *progId; char attr[96]; } Obj;

void *mono_image_open(const char *, int *);
void mono_image_close(void *);
const void *mono_image_get_table_info(void *, int);
int mono_table_info_get_rows(const void *);
void mono_metadata_decode_row(const void *, int, uint32_t *, int);
const char *mono_metadata_string_heap(void *, uint32_t);
const char *mono_metadata_blob_heap(void *, uint32_t);
uint32_t mono_metadata_decode_blob_size(const char *, const char **);

enum { TYPEREF = 1, TYPEDEF = 2, MEMBERREF = 10, CUSTOMATTRIBUTE = 12 };
#define E_NOTIMPL 0x80004001
#define E_NOINTERFACE 0x80004002
#define TYPE_E_CANTLOADLIBRARY 0x80029C4A

static Obj **classes;
static int nClasses;

static long NotImpl(void) { return E_NOTIMPL; }
/* Also Release: the objects live as long as the process. */
static unsigned long AddRef(Obj *o) { return 2; }
static long QueryInterface(Obj *o, const GUID *iid, Obj **pp)
{
    /* IUnknown 00000000-, ITypeInfo 00020401-, ITypeLib 00020402-0000-0000-C000-000000000046 */
    static const uint8_t tail[8] = { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 };
    int self = o->count >= 0 ? 0x20402 : 0x20401;
    if ((iid->a == 0 || iid->a == self) && !iid->b && !iid->c && !memcmp(iid->d, tail, 8))
        return *pp = o, 0;
    return *pp = NULL, E_NOINTERFACE;
}
static int GetTypeInfoCount(Obj *o) { return o->count; }
static long GetTypeInfo(Obj *o, unsigned i, Obj **pp)
{
    return i < (unsigned)o->count ? (*pp = o->infos[i], 0) : E_NOTIMPL;
}
static long GetTypeAttr(Obj *o, void **pp) { return *pp = o->attr, 0; }

static void *libVtbl[13] = { QueryInterface, AddRef, AddRef, GetTypeInfoCount, GetTypeInfo };
static void *infoVtbl[22] = { QueryInterface, AddRef, AddRef, GetTypeAttr };

/* The string of a custom attribute's blob (prolog 01 00, then a length and UTF-8), or NULL. */
static char *BlobString(void *img, uint32_t blob)
{
    const char *p = mono_metadata_blob_heap(img, blob), *s;
    uint32_t n;
    mono_metadata_decode_blob_size(p, &p);
    if ((unsigned char)p[2] == 0xFF)
        return NULL;
    n = mono_metadata_decode_blob_size(p + 2, &s);
    return strndup(s, n);
}

static int ParseGuid(const char *s, GUID *g)
{
    unsigned v[11], i;
    if (!s || sscanf(s, "%8x-%4x-%4x-%2x%2x-%2x%2x%2x%2x%2x%2x", &v[0], &v[1], &v[2], &v[3], &v[4], &v[5], &v[6], &v[7], &v[8], &v[9], &v[10]) != 11)
        return 0;
    g->a = v[0], g->b = v[1], g->c = v[2];
    for (i = 0; i < 8; i++)
        g->d[i] = v[3 + i];
    return 1;
}

long LoadTypeLib(const char *file, Obj **pp)
{
    int status, rows, i;
    uint32_t ca[3], mr[3], tr[3], td[6];
    void *img = mono_image_open(file, &status);
    Obj *lib, *info;
    if (!img)
        return TYPE_E_CANTLOADLIBRARY;
    for (i = 0; i < 22; i++)
    {
        if (i < 13 && !libVtbl[i])
            libVtbl[i] = NotImpl;
        if (!infoVtbl[i])
            infoVtbl[i] = NotImpl;
    }
    rows = mono_table_info_get_rows(mono_image_get_table_info(img, TYPEDEF));
    char **guids = calloc(rows + 1, sizeof(char *)), **progIds = calloc(rows + 1, sizeof(char *));
    char *hidden = calloc(rows + 1, 1);
    const void *cas = mono_image_get_table_info(img, CUSTOMATTRIBUTE);
    for (i = 0; i < mono_table_info_get_rows(cas); i++)
    {
        /* parent: a TypeDef (tag 3 of 5 bits); type: a MemberRef (tag 3 of 3 bits) of a TypeRef (tag 1 of 3) */
        mono_metadata_decode_row(cas, i, ca, 3);
        if ((ca[0] & 31) != 3 || (ca[1] & 7) != 3)
            continue;
        mono_metadata_decode_row(mono_image_get_table_info(img, MEMBERREF), (ca[1] >> 3) - 1, mr, 3);
        if ((mr[0] & 7) != 1)
            continue;
        mono_metadata_decode_row(mono_image_get_table_info(img, TYPEREF), (mr[0] >> 3) - 1, tr, 3);
        const char *name = mono_metadata_string_heap(img, tr[1]);
        uint32_t t = ca[0] >> 5;
        if (!strcmp(name, "GuidAttribute"))
            guids[t] = BlobString(img, ca[2]);
        else if (!strcmp(name, "ProgIdAttribute"))
            progIds[t] = BlobString(img, ca[2]);
        else if (!strcmp(name, "ComVisibleAttribute"))
            hidden[t] = mono_metadata_blob_heap(img, ca[2])[3] == 0;
    }
    lib = calloc(1, sizeof(Obj));
    lib->vtbl = libVtbl;
    lib->infos = calloc(rows, sizeof(Obj *));
    for (i = 1; i <= rows; i++)
    {
        /* public (visibility 1), not an interface (0x20) nor abstract (0x80) */
        mono_metadata_decode_row(mono_image_get_table_info(img, TYPEDEF), i - 1, td, 6);
        info = calloc(1, sizeof(Obj));
        if ((td[0] & 0xA7) != 1 || hidden[i] || !ParseGuid(guids[i], &info->guid))
        {
            free(info);
            continue;
        }
        info->vtbl = infoVtbl;
        info->count = -1;
        memcpy(info->attr, &info->guid, sizeof(GUID));
        info->attr[44] = 5; /* TYPEATTR.typekind: TKIND_COCLASS */
        info->progId = progIds[i] ? progIds[i] : malloc(strlen(mono_metadata_string_heap(img, td[1])) + strlen(mono_metadata_string_heap(img, td[2])) + 2);
        if (!progIds[i])
            strcat(strcat(strcpy(info->progId, mono_metadata_string_heap(img, td[2])), "."), mono_metadata_string_heap(img, td[1]));
        lib->infos[lib->count++] = info;
        classes = realloc(classes, (nClasses + 1) * sizeof(Obj *));
        classes[nClasses++] = info;
    }
    mono_image_close(img);
    *pp = lib;
    return 0;
}

long ProgIDFromCLSID(const GUID *clsid, uint16_t **pp)
{
    int i;
    size_t n;
    for (i = nClasses - 1; i >= 0; i--)
        if (!memcmp(&classes[i]->guid, clsid, sizeof(GUID)))
        {
            *pp = malloc(((n = strlen(classes[i]->progId)) + 1) * 2);
            for ((*pp)[n] = 0; n--;)
                (*pp)[n] = classes[i]->progId[n];
            return 0;
        }
    *pp = NULL;
    return 0x800401F3; /* CO_E_CLASSSTRING */
}
