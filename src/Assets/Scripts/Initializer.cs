using Kernel;

//! ОБЯЗАТЕЛЬНО!!!! должен быть вызван из объекта продюсера
//! DontDestrontOnLoad
internal static class InitializerStatics
{
    // вызывается обязательно -- если надо что-то создать, то вызывается вызывается отсюда
    // потомучто этот метод вызывается первый раз
    private static void initializeKernel()
    {
        // JSON must be created before any serialize or deserialize call, because it builds the
        // settings they pass.
        JSON.createObj();
        ID.createObj();
        Constans.createObj();
    }

    public static void initializeDuringAuthorization()
    {
        initializeKernel();

        ClientMetadata.createObj();
        API.createObj();
    }

    // не выполняется 
    public static void initializeAfterAuthorization()
    { }
}
