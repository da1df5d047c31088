/* Stands in for the Win32 user32.dll and kernel32.dll calls the program makes (window embedding, console window, library loading). */
#include <dlfcn.h>
#include <stddef.h>

typedef int (*WindowEnumProc)(void *hwnd, void *lparam);

int MoveWindow(void *hwnd, int x, int y, int width, int height, int repaint)
{
    return 0;
}

int EnumChildWindows(void *parent, WindowEnumProc func, void *lparam)
{
    return 0;
}

int SendMessage(void *hwnd, int msg, void *wparam, void *lparam)
{
    return 0;
}

int DeleteMenu(void *menu, int position, int flags)
{
    return 0;
}

void *GetSystemMenu(void *hwnd, int revert)
{
    return NULL;
}

int ShowWindow(void *hwnd, int cmd_show)
{
    return 0;
}

void *GetConsoleWindow(void)
{
    return NULL;
}

void *LoadLibrary(const char *file_name)
{
    return dlopen(file_name, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *proc_name)
{
    if (module == NULL)
    {
        return NULL;
    }
    return dlsym(module, proc_name);
}

int FreeLibrary(void *module)
{
    if (module == NULL)
    {
        return 0;
    }
    return dlclose(module) == 0;
}
