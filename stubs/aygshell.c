/*
 * Stands in for the phone's sound API (aygshell.dll), with only SndOpen, SndPlayAsync and
 * SndClose. Built as libaygshell.so beside the program, where Mono finds DllImport("aygshell.dll").
 * An open sound holds its file open until SndClose. There is no audio device here, so playing a
 * sound prints its path.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

struct sound
{
    FILE *file;
    char *path;
};

/* The path comes as SoundPlayer2 builds it from the CodeBase: "file:/dir\Resources\tea.wav". */
unsigned int SndOpen(const char *file, struct sound **handle)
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
    *handle = malloc(sizeof(struct sound));
    (*handle)->file = f;
    (*handle)->path = path;
    return 0;
}

unsigned int SndPlayAsync(struct sound *handle, unsigned int flags)
{
    if (handle == NULL)
    {
        return 1;
    }
    printf("playing %s\n", handle->path);
    fflush(stdout);
    return 0;
}

unsigned int SndClose(struct sound *handle)
{
    fclose(handle->file);
    free(handle->path);
    free(handle);
    return 0;
}
