namespace SpinnakerNET
{
    public partial class ManagedImageUtilityStereo
    {
        /// <summary>
        /// Filters a copy of the disparity image with the domain transform, guided by the rectified
        /// image's edges, for the given number of passes.
        /// </summary>
        public static IManagedImage DomainTransform(IManagedImage disparityImage, IManagedImage rectifiedImage, float sigmaSpatial, float sigmaColor, int numIterations)
        {
            var result = new ManagedImage();
            result.DeepCopy((ManagedImage)disparityImage);
            DomainTransformFromImage(result, rectifiedImage, sigmaSpatial, sigmaColor, numIterations);
            return result;
        }

        /// <summary>
        /// Filters the disparity image in place.
        /// </summary>
        public static unsafe void DomainTransformFromImage(IManagedImage disparityImage, IManagedImage rectifiedImage, float sigmaSpatial, float sigmaColor, int numIterations)
        {
            NativeError.Library(() => Spinnaker.ImageUtilityStereo.DomainTransform(((ManagedImage)disparityImage).GetNativeImagePointer(),
                ((ManagedImage)rectifiedImage).GetNativeImagePointer(), sigmaSpatial, sigmaColor, numIterations));
        }
    }
}
