/* Stand-in for Windows' user32.dll under Mono: the one function 005's COMReportViewer calls,
 * FindWindow(class, title). Mono maps user32.dll here (WELTERENCrystalReport.dll.config). It looks
 * for a window with that title on the X display that Mono's WinForms draws on, and returns its id,
 * or 0 when there is none. The class name is not looked at (X windows have none of Win32's). */
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>

typedef unsigned long Window;
static void *(*OpenDisplay)(const char *);
static int (*CloseDisplay)(void *);
static Window (*DefaultRootWindow)(void *);
static int (*QueryTree)(void *, Window, Window *, Window *, Window **, unsigned int *);
static int (*FetchName)(void *, Window, char **);
static int (*Free)(void *);

static Window Find(void *dpy, Window w, const char *title)
{
    char *name = NULL;
    Window root, parent, *children = NULL, found = 0;
    unsigned int n = 0, i;
    if (FetchName(dpy, w, &name) && name)
    {
        found = strcmp(name, title) == 0 ? w : 0;
        Free(name);
    }
    if (!found && QueryTree(dpy, w, &root, &parent, &children, &n))
    {
        for (i = 0; i < n && !found; i++)
            found = Find(dpy, children[i], title);
        if (children)
            Free(children);
    }
    return found;
}

int FindWindow(const char *lpClassName, const char *lpWindowName)
{
    void *x11 = dlopen("libX11.so.6", RTLD_LAZY), *dpy;
    Window found = 0;
    if (!x11 || !lpWindowName)
        return 0;
    OpenDisplay = dlsym(x11, "XOpenDisplay");
    CloseDisplay = dlsym(x11, "XCloseDisplay");
    DefaultRootWindow = dlsym(x11, "XDefaultRootWindow");
    QueryTree = dlsym(x11, "XQueryTree");
    FetchName = dlsym(x11, "XFetchName");
    Free = dlsym(x11, "XFree");
    if ((dpy = OpenDisplay(NULL)) != NULL)
    {
        found = Find(dpy, DefaultRootWindow(dpy), lpWindowName);
        CloseDisplay(dpy);
    }
    return (int)found;
}
