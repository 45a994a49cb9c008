/* Stand-in for the DraberixW32.dll device library (IT_W32 text printing on a dual/label printer port).
   Each call writes the text to the port it names (a device such as /dev/usb/lp0, or a file) and
   reports whether the port took it, as the printer port would. */
#include <stdio.h>
#include <string.h>

static int escreve(const char *antes, size_t nAntes, const char *texto, const char *depois, size_t nDepois, const char *porta)
{
    FILE *f;
    if (porta == NULL || *porta == 0)
        return 0;
    f = fopen(porta, "ab");
    if (f == NULL)
        return 0;
    fwrite(antes, 1, nAntes, f);
    if (texto != NULL)
        fwrite(texto, 1, strlen(texto), f);
    fwrite(depois, 1, nDepois, f);
    return fclose(f) == 0;
}

int TextoDual(const char *texto, const char *porta) { return escreve("", 0, texto, "", 0, porta); }

/* Negrito: ESC E 1 ... ESC E 0 */
int NTextoDual(const char *texto, const char *porta) { return escreve("\x1b" "E\x01", 3, texto, "\x1b" "E\x00", 3, porta); }

/* Expandido: ESC ! 32 ... ESC ! 0 */
int ETextoDual(const char *texto, const char *porta) { return escreve("\x1b!\x20", 3, texto, "\x1b!\x00", 3, porta); }

int CharDual(unsigned char c, const char *porta) { return escreve((const char *)&c, 1, "", "", 0, porta); }
