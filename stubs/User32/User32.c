/*
 * Stand-in for Windows' User32.dll under Mono: GetForegroundWindow only, which ForeWnd calls to
 * own its message boxes. Mono's MessageBox needs an owner whose handle is a live Mono control's,
 * so this returns the handle of Form.ActiveForm, or, when there is none, of a hidden form made
 * once for the purpose. It runs inside the calling Mono process through the embedding API.
 * Built by the project's build into the program's folder as libUser32.so.
 */
#include <mono/jit/jit.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/object.h>

static uint32_t hiddenForm;

void *GetForegroundWindow(void)
{
    MonoAssemblyName *name = mono_assembly_name_new("System.Windows.Forms");
    MonoAssembly *assembly = mono_assembly_loaded(name);
    mono_assembly_name_free(name);
    if (assembly == NULL)
        return NULL;

    MonoImage *image = mono_assembly_get_image(assembly);
    MonoClass *formClass = mono_class_from_name(image, "System.Windows.Forms", "Form");
    MonoClass *controlClass = mono_class_from_name(image, "System.Windows.Forms", "Control");

    MonoObject *form = mono_runtime_invoke(mono_class_get_method_from_name(formClass, "get_ActiveForm", 0), NULL, NULL, NULL);
    if (form == NULL)
    {
        if (hiddenForm == 0)
        {
            MonoObject *created = mono_object_new(mono_domain_get(), formClass);
            mono_runtime_object_init(created);
            hiddenForm = mono_gchandle_new(created, 0);
        }
        form = mono_gchandle_get_target(hiddenForm);
    }

    MonoObject *handle = mono_runtime_invoke(mono_class_get_method_from_name(controlClass, "get_Handle", 0), form, NULL, NULL);
    return *(void **)mono_object_unbox(handle);
}
