/*
 * Stand-in for the Windows shell (shell32.dll and user32.dll) on machines that lack it. It is
 * not the shell: it exports only the entries that src/PInvoke.cs calls, so that the program runs
 * under Mono. Icons are blank and Properties only prints what it was asked to show.
 *
 * Mono looks for shell32.dll as libshell32.so and user32.dll as libuser32.so beside the
 * assembly; stubs/shell.targets builds this file there under both names.
 */
#include <stdint.h>
#include <stdio.h>

/* Under Mono an icon handle is a libgdiplus bitmap. */
extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format,
                                     uint8_t *scan0, void **bitmap);
extern int GdipDisposeImage(void *image);

#define PixelFormat32bppARGB 0x26200A

typedef struct
{
    void *hIcon;
    int iIcon;
    uint32_t dwAttributes;
    uint16_t szDisplayName[260];
    uint16_t szTypeName[80];
} SHFILEINFOW;

typedef struct
{
    uint32_t cbSize;
    uint32_t fMask;
    void *hwnd;
    const uint16_t *lpVerb;
    const uint16_t *lpFile;
} SHELLEXECUTEINFOW;

uintptr_t SHGetFileInfoW(const uint16_t *pszPath, uint32_t dwFileAttributes, SHFILEINFOW *psfi,
                         uint32_t cbFileInfo, uint32_t uFlags)
{
    void *bitmap = NULL;

    /* A new bitmap is all transparent: a blank 16x16 icon for every type. */
    if (GdipCreateBitmapFromScan0(16, 16, 0, PixelFormat32bppARGB, NULL, &bitmap) != 0)
        return 0;

    psfi->hIcon = bitmap;
    return 1;
}

int DestroyIcon(void *hIcon)
{
    return GdipDisposeImage(hIcon) == 0;
}

/* Writes a UTF-16 string to standard output as UTF-8. */
static void PutWide(const uint16_t *s)
{
    for (; s && *s; s++)
    {
        uint32_t c = *s;

        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        }

        if (c < 0x80)
            putchar(c);
        else if (c < 0x800)
            printf("%c%c", 0xC0 | c >> 6, 0x80 | (c & 0x3F));
        else if (c < 0x10000)
            printf("%c%c%c", 0xE0 | c >> 12, 0x80 | (c >> 6 & 0x3F), 0x80 | (c & 0x3F));
        else
            printf("%c%c%c%c", 0xF0 | c >> 18, 0x80 | (c >> 12 & 0x3F), 0x80 | (c >> 6 & 0x3F),
                   0x80 | (c & 0x3F));
    }
}

int ShellExecuteExW(SHELLEXECUTEINFOW *pExecInfo)
{
    PutWide(pExecInfo->lpVerb);
    printf(": ");
    PutWide(pExecInfo->lpFile);
    printf("\n");
    fflush(stdout);
    return 1;
}
