/* Stand-in for the native WebCam.DLL (CapturarFoto: one still from the capture driver, saved to a file).
   One idle camera on driver 0: its frame is a generated 320x240 picture (a grey gradient), written as a
   JPEG (libjpeg) to the path given; Windows back-slashes in the path are read as folder separators. */
#include <stdio.h>
#include <string.h>
#include <stdlib.h>
#include <jpeglib.h>

int CapturarFoto(int DriverIndex, const char *PathGravacao)
{
    enum { W = 320, H = 240 };
    struct jpeg_compress_struct cinfo;
    struct jpeg_error_mgr jerr;
    unsigned char linha[W * 3];
    JSAMPROW row = linha;
    char *caminho;
    FILE *f;
    int x;

    if (DriverIndex != 0 || PathGravacao == NULL || *PathGravacao == 0)
        return 0;
    caminho = strdup(PathGravacao);
    for (x = 0; caminho[x]; x++)
        if (caminho[x] == '\\') caminho[x] = '/';
    f = fopen(caminho, "wb");
    free(caminho);
    if (f == NULL)
        return 0;
    cinfo.err = jpeg_std_error(&jerr);
    jpeg_create_compress(&cinfo);
    jpeg_stdio_dest(&cinfo, f);
    cinfo.image_width = W;
    cinfo.image_height = H;
    cinfo.input_components = 3;
    cinfo.in_color_space = JCS_RGB;
    jpeg_set_defaults(&cinfo);
    jpeg_start_compress(&cinfo, TRUE);
    while (cinfo.next_scanline < H)
    {
        for (x = 0; x < W; x++)
            memset(linha + x * 3, (x + cinfo.next_scanline) * 255 / (W + H), 3);
        jpeg_write_scanlines(&cinfo, &row, 1);
    }
    jpeg_finish_compress(&cinfo);
    jpeg_destroy_compress(&cinfo);
    return fclose(f) == 0;
}
