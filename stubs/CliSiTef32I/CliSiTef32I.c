/* Stands in for CliSiTef32I.dll, the SiTef interactive client library behind 080 CliSiTef: runs a card transaction
 * as an approving host would. Built with gcc as libCliSiTef32I.so; for Mono, the dllmap in
 * Draberix.Automacao.TEF.SoftwareExpress.dll.config (080's assembly) maps the library path 080's imports name to it.
 *
 * Same calls as the client library, over plain zero-terminated byte arrays. A started function is played step by
 * step through ContinuaFuncaoSiTefInterativo; an approved transaction stays pending until
 * FinalizaTransacaoSiTefInterativo confirms or undoes it. The PIN pad is present and idle, so nobody answers a
 * request typed on it. */
#include <pthread.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef struct
{
    int comando, tipoCampo;
    short minimo, maximo;
    char *texto;
} passo;

#define MAX_PASSOS 32

static pthread_mutex_t trava = PTHREAD_MUTEX_INITIALIZER;
static int configurado;
static char *loja, *terminal;
static passo passos[MAX_PASSOS];
static int npassos = -1; /* -1: no function started */
static int proximo;
static int funcao;
static long long valorCentavos; /* the amount, rounded to cents */
static int valorPositivo;
static char *cupom, *data;
static char **pendentes; /* "data|cupom" of each pending transaction */
static int npendentes;
static int nsu;
static char *pendenteAtual; /* the transaction this function approved, while it runs */

/* The text of a zero-terminated byte array (at most n bytes), non-ASCII bytes read as '?', trimmed. */
static char *texto_n(const unsigned char *b, size_t n)
{
    size_t len = 0, i, ini = 0;
    char *s;
    if (!b) return strdup("");
    while (len < n && b[len]) len++;
    s = malloc(len + 1);
    for (i = 0; i < len; i++) s[i] = b[i] < 0x80 ? (char)b[i] : '?';
    s[len] = 0;
    while (len > 0 && ((s[len - 1] >= 9 && s[len - 1] <= 13) || s[len - 1] == ' ')) s[--len] = 0;
    while ((s[ini] >= 9 && s[ini] <= 13) || s[ini] == ' ') ini++;
    if (ini) memmove(s, s + ini, len - ini + 1);
    return s;
}

static char *texto(const unsigned char *b)
{
    return texto_n(b, (size_t)-1);
}

static char *formata(const char *formato, ...)
{
    va_list a;
    int n;
    char *s;
    va_start(a, formato);
    n = vsnprintf(NULL, 0, formato, a);
    va_end(a);
    s = malloc(n + 1);
    va_start(a, formato);
    vsnprintf(s, n + 1, formato, a);
    va_end(a);
    return s;
}

static void troca(char **campo, char *valor)
{
    free(*campo);
    *campo = valor;
}

static void escreve(unsigned char *destino, int tamanho, const char *t)
{
    size_t n = strlen(t) + 1;
    if (!destino || tamanho <= 0) return;
    if (n > (size_t)tamanho) n = (size_t)tamanho;
    memcpy(destino, t, n);
}

static void p(int comando, const char *t, int tipoCampo, short minimo, short maximo)
{
    passo *q = &passos[npassos++];
    q->comando = comando; q->texto = strdup(t); q->tipoCampo = tipoCampo; q->minimo = minimo; q->maximo = maximo;
}

static void limpa_passos(void)
{
    int i;
    for (i = 0; i < npassos; i++) free(passos[i].texto);
    npassos = -1;
}

static void remove_pendente(int i)
{
    free(pendentes[i]);
    memmove(&pendentes[i], &pendentes[i + 1], (npendentes - i - 1) * sizeof *pendentes);
    npendentes--;
}

/* A number as the pt-BR culture writes it ("1.234,56", sign before or after): 1 when it reads, with the amount
 * rounded to cents (half away from zero) and whether it is above zero. */
static int le_valor(const char *s, long long *centavos, int *positivo)
{
    int negativo = 0, digitos = 0, decimais = 0, arredonda = 0, naoZero = 0;
    long long inteiro = 0, fracao = 0;
    if (*s == '-' || *s == '+') negativo = *s++ == '-';
    for (; *s; s++)
    {
        if (*s >= '0' && *s <= '9')
        {
            digitos++;
            if (*s != '0') naoZero = 1;
            if (decimais == 0) { if (inteiro > 99999999999999LL) return 0; inteiro = inteiro * 10 + (*s - '0'); }
            else if (decimais <= 2) fracao = fracao * 10 + (*s - '0'), decimais++;
            else { if (decimais == 3) arredonda = *s >= '5'; decimais++; }
        }
        else if (*s == '.' && digitos && decimais == 0) continue;
        else if (*s == ',' && decimais == 0) decimais = 1;
        else break;
    }
    if (*s == '-' || *s == '+')
    {
        if (s[1] || negativo) return 0;
        negativo = *s == '-';
    }
    else if (*s) return 0;
    if (!digitos) return 0;
    while (decimais > 0 && decimais < 3) fracao *= 10, decimais++;
    *centavos = inteiro * 100 + fracao + arredonda;
    *positivo = naoZero && !negativo;
    if (negativo) *centavos = -*centavos;
    return 1;
}

static void formata_valor(char *saida, size_t n)
{
    snprintf(saida, n, "%lld,%02lld", valorCentavos / 100, valorCentavos % 100);
}

int ConfiguraIntSiTefInterativoEx(const unsigned char *enderecoIP, const unsigned char *codigoLoja,
                                  const unsigned char *numeroTerminal, short reservado, const unsigned char *parametrosAdicionais)
{
    char *ip = texto(enderecoIP), *l = texto(codigoLoja), *t = texto(numeroTerminal);
    int r = !*ip ? 1 : !*l ? 2 : !*t ? 3 : 0;
    free(ip);
    if (r) { free(l); free(t); return r; }
    pthread_mutex_lock(&trava);
    troca(&loja, l);
    troca(&terminal, t);
    configurado = 1;
    pthread_mutex_unlock(&trava);
    return 0;
}

static int inicia(int formaPgto, const unsigned char *valor, const unsigned char *cupomFiscal, const unsigned char *dataFiscal)
{
    long long centavos = 0;
    int positivo = 0;
    char *t;
    if (!configurado) return -1;
    if (formaPgto != 0 && formaPgto != 2 && formaPgto != 3 && formaPgto != 111) return -3;
    t = texto(valor);
    if (formaPgto != 111 && (!*t || !le_valor(t, &centavos, &positivo) || !positivo))
    {
        free(t);
        return -20;
    }
    free(t);
    funcao = formaPgto;
    valorCentavos = centavos;
    valorPositivo = positivo;
    troca(&cupom, texto(cupomFiscal));
    troca(&data, texto(dataFiscal));
    proximo = 0;
    limpa_passos();
    npassos = 0;
    if (formaPgto == 111)
        p(1, "Teste de comunicacao com o SiTef OK", -1, 0, 0);
    else if (formaPgto == 0)
        p(21, "1:Cartao de Credito;2:Cartao de Debito;", -1, 1, 1);
    return 10000;
}

int IniciaFuncaoSiTefInterativo(int formaPgto, const unsigned char *valor, const unsigned char *cupomFiscal,
                                const unsigned char *dataFiscal, const unsigned char *horaFiscal,
                                const unsigned char *operador, const unsigned char *paramAdic)
{
    int r;
    pthread_mutex_lock(&trava);
    r = inicia(formaPgto, valor, cupomFiscal, dataFiscal);
    pthread_mutex_unlock(&trava);
    return r;
}

/* The host approves the amount it was given: card read, approval message, then the result fields and both receipt
 * copies. */
static void aprova_transacao(int modalidade)
{
    char agora[32], valorTexto[32], nsuTexto[16], autorizacao[16], *comprovante, *via;
    const char *tipo = modalidade == 2 ? "Debito" : "Credito";
    time_t t = time(NULL);
    nsu++;
    strftime(agora, sizeof agora, "%Y%m%d%H%M%S", localtime(&t));
    formata_valor(valorTexto, sizeof valorTexto);
    snprintf(nsuTexto, sizeof nsuTexto, "%06d", nsu);
    snprintf(autorizacao, sizeof autorizacao, "%d", 900000 + nsu);
    comprovante = formata("SITEF %s\nLOJA %s TERMINAL %s\nVALOR R$ %s\nNSU %s\nTRANSACAO APROVADA",
             modalidade == 2 ? "DEBITO" : "CREDITO", loja, terminal, valorTexto, nsuTexto);
    p(3, "Insira ou passe o cartao", -1, 0, 0);
    p(23, "", -1, 0, 0);
    p(1, "Transacao aprovada", -1, 0, 0);
    p(0, modalidade == 2 ? "02" : "01", 100, 0, 0);
    p(0, tipo, 101, 0, 0);
    p(0, agora, 105, 0, 0);
    p(0, nsuTexto, 133, 0, 0);
    p(0, autorizacao, 134, 0, 0);
    p(0, "123456", 135, 0, 0);
    p(0, "VISA", 156, 0, 0);
    p(0, "00005", 158, 0, 0);
    via = formata("%s\nVIA CLIENTE", comprovante);
    p(0, via, 121, 0, 0);
    free(via);
    via = formata("%s\nVIA ESTABELECIMENTO", comprovante);
    p(0, via, 122, 0, 0);
    free(via);
    free(comprovante);
    via = formata("%s|%s", data, cupom);
    troca(&pendenteAtual, via);
    pendentes = realloc(pendentes, (npendentes + 1) * sizeof *pendentes);
    pendentes[npendentes++] = strdup(via);
}

/* continua: 0 goes on, 1 goes back to the start, -1 cancels. Returns 10000 while there is a command in buffer, 0 at
 * the end of an approved transaction, or a negative error. */
int ContinuaFuncaoSiTefInterativo(int *comando, int *tipoCampo, short *tamanhoMinimo, short *tamanhoMaximo,
                                  unsigned char *buffer, int tamMaxBuffer, int continua)
{
    passo *q;
    *comando = 0; *tipoCampo = -1; *tamanhoMinimo = 0; *tamanhoMaximo = 0;
    pthread_mutex_lock(&trava);
    if (npassos < 0) { pthread_mutex_unlock(&trava); return -1; }
    if (continua == -1)
    {
        int i;
        limpa_passos();
        for (i = 0; pendenteAtual && i < npendentes; i++)
            if (strcmp(pendentes[i], pendenteAtual) == 0) { remove_pendente(i); break; }
        troca(&pendenteAtual, NULL);
        pthread_mutex_unlock(&trava);
        return -2;
    }
    if (continua == 1)
    {
        char valorTexto[32] = "";
        char *c = strdup(cupom), *d = strdup(data);
        if (valorPositivo) formata_valor(valorTexto, sizeof valorTexto);
        inicia(funcao, (const unsigned char *)valorTexto, (const unsigned char *)c, (const unsigned char *)d);
        free(c); free(d);
    }
    /* The answer to a menu is read from the buffer the caller wrote back. */
    if (proximo > 0 && passos[proximo - 1].comando == 21 && npassos == proximo)
    {
        char *escolha = texto_n(buffer, tamMaxBuffer > 0 ? (size_t)tamMaxBuffer : 0);
        int opcao = strcmp(escolha, "1") == 0 ? 1 : strcmp(escolha, "2") == 0 ? 2 : 0;
        free(escolha);
        if (!opcao) { pthread_mutex_unlock(&trava); return -3; }
        aprova_transacao(opcao == 1 ? 3 : 2);
    }
    else if (proximo == 0 && npassos == 0)
        aprova_transacao(funcao);
    if (proximo >= npassos)
    {
        limpa_passos();
        troca(&pendenteAtual, NULL);
        pthread_mutex_unlock(&trava);
        return 0;
    }
    q = &passos[proximo++];
    *comando = q->comando; *tipoCampo = q->tipoCampo; *tamanhoMinimo = q->minimo; *tamanhoMaximo = q->maximo;
    escreve(buffer, tamMaxBuffer, q->texto);
    pthread_mutex_unlock(&trava);
    return 10000;
}

void FinalizaTransacaoSiTefInterativo(short confirma, const unsigned char *numeroCuponFiscal,
                                      const unsigned char *dataFiscal, const unsigned char *horaFiscal)
{
    char *c = texto(numeroCuponFiscal);
    size_t lc = strlen(c), lp;
    int i;
    pthread_mutex_lock(&trava);
    for (i = npendentes - 1; i >= 0; i--)
    {
        lp = strlen(pendentes[i]);
        if (lp > lc && pendentes[i][lp - lc - 1] == '|' && strcmp(pendentes[i] + lp - lc, c) == 0)
            remove_pendente(i);
    }
    pthread_mutex_unlock(&trava);
    free(c);
}

int ObtemQuantidadeTransacoesPendentes(const unsigned char *dataFiscal, const unsigned char *cupomFiscal)
{
    char *d = texto(dataFiscal), *c = texto(cupomFiscal), *chave;
    int i, n = 0;
    chave = malloc(strlen(d) + strlen(c) + 2);
    sprintf(chave, "%s|%s", d, c);
    pthread_mutex_lock(&trava);
    if (!configurado) n = -1;
    else
        for (i = 0; i < npendentes; i++) if (strcmp(pendentes[i], chave) == 0) n++;
    pthread_mutex_unlock(&trava);
    free(d); free(c); free(chave);
    return n;
}

int VerificaPresencaPinPad(void)
{
    return 1;
}

int EscreveMensagemPermanentePinPad(const unsigned char *mensagem)
{
    return 0;
}

/* Nobody keys anything on the idle PIN pad, so the request ends in time-out (-43). */
int ObtemDadoPinPadDiretoEx(const unsigned char *chaveAcesso, const unsigned char *identificador,
                            const unsigned char *entrada, unsigned char *saida)
{
    return -43;
}
