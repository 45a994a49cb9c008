/* Stand-in for AdoWebreport.dll, the native report engine behind ExecuteReport(handle, arwFile, arguments):
   an .awr report is HTML with script blocks between "<?" and "?>" that the engine fills from the database.
   This stand-in runs no script: it returns the report's HTML with the script blocks left out (the caller
   shows the HTML), or an empty page when the file cannot be read. The marshaller frees the returned string. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

char *ExecuteReport(int hnd, const char *arwFile, const char *arguments)
{
    FILE *f = fopen(arwFile, "rb");
    char *text, *out, *p, *o;
    long size;
    (void)hnd;
    (void)arguments;
    if (f == NULL)
        return strdup("<html><body></body></html>");
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    fseek(f, 0, SEEK_SET);
    text = malloc(size + 1);
    size = (long)fread(text, 1, size, f);
    text[size] = 0;
    fclose(f);
    out = malloc(size + 1);
    for (p = text, o = out; *p; )
    {
        if (p[0] == '<' && p[1] == '?')
        {
            char *end = strstr(p + 2, "?>");
            if (end == NULL)
                break;
            p = end + 2;
        }
        else
            *o++ = *p++;
    }
    *o = 0;
    free(text);
    return out;
}
