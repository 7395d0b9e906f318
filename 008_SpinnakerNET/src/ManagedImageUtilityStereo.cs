/*
 * Convenience overloads pass the disparity image, rectified image and both sigma values to the
 * five-argument overloads with the last argument fixed at 3.
 */
using System.Runtime.ExceptionServices;
using System.Security;

namespace SpinnakerNET
{
    public partial class ManagedImageUtilityStereo
    {
        public static IManagedImage DomainTransform(IManagedImage disparityImage, IManagedImage rectifiedImage, float sigmaSpatial, float sigmaColor)
        {
            return DomainTransform(disparityImage, rectifiedImage, sigmaSpatial, sigmaColor, 3);
        }
        public static void DomainTransformFromImage(IManagedImage disparityImage, IManagedImage rectifiedImage, float sigmaSpatial, float sigmaColor)
        {
            // Unlike DomainTransform, this overload returns nothing.
            DomainTransformFromImage(disparityImage, rectifiedImage, sigmaSpatial, sigmaColor, 3);
        }
    }
}
