// ManagedCamera.AutoProperties.cs has a using directive on this namespace; nothing in it is used.
namespace SpinnakerNET.FlyCapture2Defs
{
}
