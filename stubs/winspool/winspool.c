/* Stands in for the Windows spooler (winspool.Drv) that the ESC/POS printer services call for a
 * printer shared by name: an idle print queue. Each document's bytes are appended to
 * <WINSPOOL_DIR or /tmp/winspool>/<printer name>.prn. Built as libwinspool.Drv.so for Mono. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

typedef struct { FILE *file; } queue;

static const char *spool_dir(void)
{
    const char *dir = getenv("WINSPOOL_DIR");
    return dir && *dir ? dir : "/tmp/winspool";
}

int OpenPrinterA(const char *name, void **printer, void *defaults)
{
    char path[4096];
    queue *q;
    if (!name || !*name) return 0;
    mkdir(spool_dir(), 0777);
    snprintf(path, sizeof path, "%s/%s.prn", spool_dir(), name);
    q = malloc(sizeof *q);
    q->file = fopen(path, "ab");
    if (!q->file) { free(q); return 0; }
    *printer = q;
    return 1;
}

int ClosePrinter(void *printer)
{
    queue *q = printer;
    if (!q) return 0;
    fclose(q->file);
    free(q);
    return 1;
}

int StartDocPrinterA(void *printer, int level, void *docInfo) { return printer != 0; }
int EndDocPrinter(void *printer) { return printer != 0 && fflush(((queue *)printer)->file) == 0; }
int StartPagePrinter(void *printer) { return printer != 0; }
int EndPagePrinter(void *printer) { return printer != 0; }

int WritePrinter(void *printer, const void *bytes, int count, int *written)
{
    queue *q = printer;
    if (!q) return 0;
    *written = (int)fwrite(bytes, 1, (size_t)count, q->file);
    return *written == count;
}
