/*
 * Stands in for the phone's sound API (aygshell.dll), with only SndOpen and SndPlayAsync.
 * Built as libaygshell.so beside the program, where Mono finds DllImport("aygshell.dll").
 * There is no audio device here, so playing a sound prints its path.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* The path comes as SoundPlayer2 builds it from the CodeBase: "file:/dir\Resources\tea.wav". */
unsigned int SndOpen(const char *file, void **handle)
{
    char *path;
    char *c;
    FILE *f;

    *handle = NULL;
    if (strncmp(file, "file:", 5) == 0)
    {
        file += 5;
    }
    path = strdup(file);
    for (c = path; *c; c++)
    {
        if (*c == '\\')
        {
            *c = '/';
        }
    }
    f = fopen(path, "rb");
    if (f == NULL)
    {
        free(path);
        return 1;
    }
    fclose(f);
    *handle = path;
    return 0;
}

unsigned int SndPlayAsync(void *handle, unsigned int flags)
{
    if (handle == NULL)
    {
        return 1;
    }
    printf("playing %s\n", (const char *)handle);
    fflush(stdout);
    return 0;
}
