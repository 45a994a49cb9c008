/* Stand-in for the native WebCam.DLL (CapturarFoto: one still from the capture driver, saved to a file).
   One idle camera on driver 0: its frame is a generated 320x240 picture (a grey gradient), written as a
   bitmap to the path given; Windows back-slashes in the path are read as folder separators. */
#include <stdio.h>
#include <string.h>
#include <stdlib.h>

static void le16(unsigned char *p, unsigned v) { p[0] = v & 0xff; p[1] = (v >> 8) & 0xff; }
static void le32(unsigned char *p, unsigned v) { le16(p, v & 0xffff); le16(p + 2, v >> 16); }

int CapturarFoto(int DriverIndex, const char *PathGravacao)
{
    enum { W = 320, H = 240 };
    unsigned char cab[54] = { 'B', 'M' };
    unsigned char linha[W * 3];
    char *caminho;
    FILE *f;
    int x, y;

    if (DriverIndex != 0 || PathGravacao == NULL || *PathGravacao == 0)
        return 0;
    caminho = strdup(PathGravacao);
    for (x = 0; caminho[x]; x++)
        if (caminho[x] == '\\') caminho[x] = '/';
    f = fopen(caminho, "wb");
    free(caminho);
    if (f == NULL)
        return 0;
    le32(cab + 2, 54 + W * H * 3); le32(cab + 10, 54); le32(cab + 14, 40);
    le32(cab + 18, W); le32(cab + 22, H); le16(cab + 26, 1); le16(cab + 28, 24);
    le32(cab + 34, W * H * 3);
    fwrite(cab, 1, sizeof cab, f);
    for (y = 0; y < H; y++)
    {
        for (x = 0; x < W; x++)
            memset(linha + x * 3, (x + y) * 255 / (W + H), 3);
        fwrite(linha, 1, sizeof linha, f);
    }
    return fclose(f) == 0;
}
