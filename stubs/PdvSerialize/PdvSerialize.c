/* Stands in for the native PdvSerialize.dll that 003 ClsSerializar calls: one process-wide set of named fields,
 * saved to and loaded from a record file. Built with gcc as libPdvSerialize.so; 003's ClsSerializar.dll.config maps
 * "PdvSerialize.dll" to it for Mono.
 *
 * The file holds one "Field=Value" line per field, in the order the fields were first set; line breaks inside a
 * value are written as \n and \r, a backslash as \\; the file is UTF-8 with a byte order mark. Strings come and go
 * as the caller's ANSI (under Mono, UTF-8) bytes; the texts returned are malloc'd, as the marshaler frees them.
 * Under MONO_IOMAP a backslash in a file name is a folder separator, as it is for the managed file calls around
 * these. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { char *name, *value; } field;

static field *fields;
static int count, capacity;

static char *copy(const char *s)
{
    return strdup(s ? s : "");
}

int Clear(void)
{
    int i;
    for (i = 0; i < count; i++) { free(fields[i].name); free(fields[i].value); }
    count = 0;
    return 1;
}

int setValue(const char *Field, const char *Value)
{
    int i;
    if (!Field) return 0;
    for (i = 0; i < count; i++)
        if (strcmp(fields[i].name, Field) == 0) { free(fields[i].value); fields[i].value = copy(Value); return 1; }
    if (count == capacity)
    {
        capacity = capacity ? capacity * 2 : 64;
        fields = realloc(fields, capacity * sizeof *fields);
    }
    fields[count].name = copy(Field);
    fields[count].value = copy(Value);
    count++;
    return 1;
}

char *getValue(const char *Field)
{
    int i;
    for (i = 0; Field && i < count; i++)
        if (strcmp(fields[i].name, Field) == 0) return copy(fields[i].value);
    return copy("");
}

char *getFieldName(int Index)
{
    return copy(Index >= 0 && Index < count ? fields[Index].name : "");
}

int getFieldCount(void)
{
    return count;
}

static char *file_path(const char *FileName)
{
    char *path = copy(FileName), *c;
    const char *iomap = getenv("MONO_IOMAP");
    if (iomap && *iomap)
        for (c = path; *c; c++) if (*c == '\\') *c = '/';
    return path;
}

static void unescape(char *s)
{
    char *out = s;
    for (; *s; s++)
    {
        if (*s == '\\' && s[1])
        {
            s++;
            *out++ = *s == 'n' ? '\n' : *s == 'r' ? '\r' : *s;
        }
        else *out++ = *s;
    }
    *out = 0;
}

static void read_line(char *line)
{
    char *eq = strchr(line, '=');
    if (!eq) return;
    *eq = 0;
    unescape(eq + 1);
    setValue(line, eq + 1);
}

int LoadFile(const char *FileName)
{
    char *path = file_path(FileName), *text, *start, *c;
    FILE *f = fopen(path, "rb");
    long size;
    free(path);
    if (!f) return 0;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    fseek(f, 0, SEEK_SET);
    text = malloc(size + 1);
    size = (long)fread(text, 1, size, f);
    fclose(f);
    text[size] = 0;
    Clear();
    start = text;
    if (size >= 3 && memcmp(text, "\xEF\xBB\xBF", 3) == 0) start += 3;
    /* Lines end in \r\n, \n or \r. */
    for (c = start; *c; c++)
    {
        if (*c != '\n' && *c != '\r') continue;
        if (*c == '\r' && c[1] == '\n') *c++ = 0;
        *c = 0;
        read_line(start);
        start = c + 1;
    }
    if (*start) read_line(start);
    free(text);
    return 1;
}

int SaveFile(const char *FileName)
{
    char *path = file_path(FileName), *v;
    FILE *f = fopen(path, "wb");
    int i, ok;
    free(path);
    if (!f) return 0;
    fputs("\xEF\xBB\xBF", f); /* UTF-8, with its byte order mark */
    for (i = 0; i < count; i++)
    {
        fputs(fields[i].name, f);
        fputc('=', f);
        for (v = fields[i].value; *v; v++)
        {
            if (*v == '\\') fputs("\\\\", f);
            else if (*v == '\r') fputs("\\r", f);
            else if (*v == '\n') fputs("\\n", f);
            else fputc(*v, f);
        }
        fputs("\r\n", f);
    }
    ok = !ferror(f);
    return fclose(f) == 0 && ok;
}
