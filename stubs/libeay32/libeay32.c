/*
 * Stand-in for libeay32 (OpenSSL 1.0), which the SNMP engine of ValteMex.Common P/Invokes for AES-CFB
 * privacy and which Debian no longer ships. It keeps the 1.0 calling forms that OpenSSLWrapper declares and
 * hands the work to the system's libcrypto (OpenSSL 3), found at run time. Mapped in by
 * <dllmap dll="libeay32" target="libeay32.so"/> in ValteMex.Common.dll.config.
 *
 * In 1.0 the caller allocates the EVP_CIPHER_CTX; in 3.0 it is opaque. The block the caller allocates
 * holds the pointer to the real context, created by EVP_CIPHER_CTX_init and freed by
 * EVP_CIPHER_CTX_cleanup.
 */
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>

static void *crypto;

static void *sym(const char *name)
{
    if (crypto == NULL)
        crypto = dlopen("libcrypto.so.3", RTLD_NOW | RTLD_LOCAL);
    if (crypto == NULL)
        crypto = dlopen("libcrypto.so", RTLD_NOW | RTLD_LOCAL);
    return crypto != NULL ? dlsym(crypto, name) : NULL;
}

#define CALL(type, name, args) ((type (*) args)sym(#name))

static void **ctx_of(void *block)
{
    return (void **)block;
}

void *EVP_aes_128_cfb128(void) { return CALL(void *, EVP_aes_128_cfb128, (void))(); }
void *EVP_aes_192_cfb128(void) { return CALL(void *, EVP_aes_192_cfb128, (void))(); }
void *EVP_aes_256_cfb128(void) { return CALL(void *, EVP_aes_256_cfb128, (void))(); }

void *CRYPTO_malloc(int num, const char *file, int line)
{
    (void)file;
    (void)line;
    return calloc(1, (size_t)num);
}

void CRYPTO_free(void *p)
{
    free(p);
}

void EVP_CIPHER_CTX_init(void *a)
{
    *ctx_of(a) = CALL(void *, EVP_CIPHER_CTX_new, (void))();
}

int EVP_CIPHER_CTX_cleanup(void *a)
{
    if (*ctx_of(a) != NULL)
        CALL(void, EVP_CIPHER_CTX_free, (void *))(*ctx_of(a));
    *ctx_of(a) = NULL;
    return 1;
}

int EVP_CipherInit_ex(void *a, const void *cipher, void *impl, const unsigned char *key, const unsigned char *iv, int enc)
{
    if (*ctx_of(a) == NULL)
        return 0;
    return CALL(int, EVP_CipherInit_ex, (void *, const void *, void *, const unsigned char *, const unsigned char *, int))
        (*ctx_of(a), cipher, impl, key, iv, enc);
}

int EVP_CIPHER_CTX_set_padding(void *a, int padding)
{
    return CALL(int, EVP_CIPHER_CTX_set_padding, (void *, int))(*ctx_of(a), padding);
}

int EVP_EncryptUpdate(void *a, unsigned char *out, int *outl, const unsigned char *in, int inl)
{
    return CALL(int, EVP_EncryptUpdate, (void *, unsigned char *, int *, const unsigned char *, int))(*ctx_of(a), out, outl, in, inl);
}

int EVP_DecryptUpdate(void *a, unsigned char *out, int *outl, const unsigned char *in, int inl)
{
    return CALL(int, EVP_DecryptUpdate, (void *, unsigned char *, int *, const unsigned char *, int))(*ctx_of(a), out, outl, in, inl);
}

int EVP_EncryptFinal_ex(void *a, unsigned char *out, int *outl)
{
    return CALL(int, EVP_EncryptFinal_ex, (void *, unsigned char *, int *))(*ctx_of(a), out, outl);
}

int EVP_DecryptFinal_ex(void *a, unsigned char *out, int *outl)
{
    return CALL(int, EVP_DecryptFinal_ex, (void *, unsigned char *, int *))(*ctx_of(a), out, outl);
}

unsigned int ERR_get_error(void)
{
    return (unsigned int)CALL(unsigned long, ERR_get_error, (void))();
}

void ERR_error_string_n(unsigned int e, char *buf, int len)
{
    CALL(void, ERR_error_string_n, (unsigned long, char *, size_t))((unsigned long)e, buf, (size_t)len);
}

/* OpenSSL 3 loads its error strings itself and frees them at exit. */
void ERR_load_crypto_strings(void)
{
}

void ERR_free_strings(void)
{
}
