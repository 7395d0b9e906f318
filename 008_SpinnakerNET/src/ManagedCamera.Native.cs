using System;
using System.Reflection;
using Spinnaker;
using SpinnakerNET.GenApi;

namespace SpinnakerNET
{
    public partial class ManagedCamera
    {
        /// <summary>
        /// Sets this camera from a native camera pointer and fills each feature property whose
        /// name is a node of the device map.
        /// </summary>
        internal unsafe void SetFromNativePointer(CameraPtr* camera, SystemPtr* system)
        {
            m_pNativeCameraPtr = camera;
            m_pNativeSystemPtr = system;
            try
            {
                SetFromNativeCameraBase((CameraBase*)camera);
            }
            catch (Refusal r)
            {
                throw NativeError.ToLibrary(r);
            }
            foreach (PropertyInfo property in typeof(ManagedCamera).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                Node node = typeof(Node).IsAssignableFrom(property.PropertyType) ? m_pNodeMap.GetNode<Node>(property.Name) : null;
                if (node == null)
                {
                    continue;
                }
                try
                {
                    property.SetValue(this, property.PropertyType.IsInstanceOfType(node) ? node
                        : Activator.CreateInstance(property.PropertyType, BindingFlags.NonPublic | BindingFlags.Instance,
                            null, new object[] { m_pNodeMap, node.Handle }, null));
                }
                catch (TargetInvocationException)
                {
                    // A node of another kind than the property's class stays unset.
                }
            }
        }

        /// <summary>
        /// Only the private ForwardCall calls this, and nothing calls ForwardCall.
        /// </summary>
        private void coc()
        {
        }
    }
}
