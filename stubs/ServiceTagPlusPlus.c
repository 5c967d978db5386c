/*
 * Stand-in for ServiceTagPlusPlus.dll, the device's native library that reads its service tag.
 * The real device can't be had here: both calls return the SERVICE_TAG environment variable
 * (empty when unset) as a BSTR as Mono reads and frees it on Linux: UTF-16 text, its length in
 * bytes in the 4 bytes before it, the whole block from malloc.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

static uint16_t *service_tag_bstr(void)
{
	const char *tag = getenv("SERVICE_TAG");
	size_t length = tag ? strlen(tag) : 0;
	uint32_t *block = malloc(sizeof(uint32_t) + (length + 1) * sizeof(uint16_t));
	uint16_t *text;
	size_t i;

	if (!block)
		return NULL;
	text = (uint16_t *)(block + 1);
	block[0] = (uint32_t)(length * sizeof(uint16_t));
	for (i = 0; i < length; i++)
		text[i] = (unsigned char)tag[i];
	text[length] = 0;
	return text;
}

uint16_t *_GetServiceTag(void)
{
	return service_tag_bstr();
}

uint16_t *_GetServiceTagPlus(void)
{
	return service_tag_bstr();
}
