/* Stand-in for the Everyplay service's native plug-in library (libeveryplay): this device has no service, so
   initializing its rendering interface does nothing. Built by Assembly-CSharp.csproj with the system's cc. */
void EveryplayUnityPluginInterfaceInitialize(void) {}
