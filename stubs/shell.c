/* Stand-in for the Windows shell's ole32.dll, shell32.dll and user32.dll, which Linux doesn't have:
 * built as libole32.so, libshell32.so and libuser32.so, it exports CoCreateInstance, SHGetFileInfo,
 * ExtractIconEx and DestroyIcon and hands each call to the class ShellStub.Native of ShellStub.dll,
 * found beside this library, through Mono's embedding API (the mono executable exports it). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <string.h>

void *mono_domain_get(void);
void *mono_domain_assembly_open(void *domain, const char *name);
void *mono_assembly_get_image(void *assembly);
void *mono_class_from_name(void *image, const char *name_space, const char *name);
void *mono_class_get_method_from_name(void *klass, const char *name, int param_count);
void *mono_runtime_invoke(void *method, void *obj, void **params, void **exc);
void *mono_string_new(void *domain, const char *text);
void *mono_object_unbox(void *obj);

/* Calls the static method ShellStub.Native.name and returns a pointer to its value-type result. */
static void *call(const char *name, int count, void **args)
{
	static void *native;
	if (!native) {
		Dl_info self;
		char path[4096];
		dladdr((void *)call, &self);
		strncpy(path, self.dli_fname, sizeof path - 32);
		strcpy(strrchr(path, '/') + 1, "ShellStub.dll");
		void *image = mono_assembly_get_image(mono_domain_assembly_open(mono_domain_get(), path));
		native = mono_class_from_name(image, "ShellStub", "Native");
	}
	return mono_object_unbox(mono_runtime_invoke(mono_class_get_method_from_name(native, name, count), NULL, args, NULL));
}

int32_t CoCreateInstance(const void *clsid, void *outer, uint32_t context, const void *iid, void **object)
{
	void *args[] = { (void *)clsid };
	*object = *(void **)call("CoCreateInstance", 1, args);
	return *object ? 0 : (int32_t)0x80040154; /* REGDB_E_CLASSNOTREG */
}

typedef struct {
	intptr_t hIcon;
	int32_t iIcon;
	uint32_t dwAttributes;
	char szDisplayName[260];
	char szTypeName[80];
} SHFILEINFO;

intptr_t SHGetFileInfo(const char *path, uint32_t attributes, SHFILEINFO *info, uint32_t size, uint32_t flags)
{
	void *args[] = { mono_string_new(mono_domain_get(), path), &flags };
	memset(info, 0, sizeof *info);
	info->hIcon = *(intptr_t *)call("SHGetFileInfo", 2, args);
	return info->hIcon != 0;
}

uint32_t ExtractIconEx(const char *file, int32_t index, void **large, void **small, uint32_t count)
{
	void *args[] = { mono_string_new(mono_domain_get(), file), &index, &large, &small };
	return *(uint32_t *)call("ExtractIconEx", 4, args);
}

int32_t DestroyIcon(void *icon)
{
	void *args[] = { &icon };
	return *(uint8_t *)call("DestroyIcon", 1, args);
}
