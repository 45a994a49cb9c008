/* Stands in for user32.dll's BlockInput, which 187 ElsaVo (clsRetornoCargaTabelas.blockInput) calls around each
 * top-up request to keep the cashier from typing meanwhile: it keeps the asked state and answers success, as Windows
 * does for a process allowed to block input. Built as libuser32.dll.so for Mono. */
static int blocked;

int BlockInput(int block)
{
    blocked = block != 0;
    return 1;
}
