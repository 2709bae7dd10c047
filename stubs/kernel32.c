/*
 * Stand-in for KERNEL32's EncodePointer and DecodePointer where the host isn't Windows.
 * A pointer is encoded by XOR with a secret drawn once per process, so decoding an encoded
 * pointer gives it back and a pointer read unencoded is of no use. Built by the library's
 * dotnet build into KERNEL32.dll beside each program that loads the library.
 */
#include <stdint.h>
#include <sys/random.h>

static uintptr_t secret;

__attribute__((constructor)) static void draw_secret(void)
{
    while (getrandom(&secret, sizeof secret, 0) != sizeof secret)
        ;
}

void *EncodePointer(void *ptr)
{
    return (void *)((uintptr_t)ptr ^ secret);
}

void *DecodePointer(void *ptr)
{
    return (void *)((uintptr_t)ptr ^ secret);
}
