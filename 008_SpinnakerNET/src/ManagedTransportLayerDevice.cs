/*
 * Wraps a transport-layer node map in one object whose typed properties each point at a single
 * named node. The constructor looks up each name in the given NodeMap. When the node is found, it
 * builds a wrapper of a fixed kind (string, integer, enumeration, boolean or command) from the
 * same map and that node's Handle. Each lookup sits in its own try/catch, so a missing name or a
 * failed lookup or wrapper construction leaves only that one property null while the rest are
 * still filled. After construction the class holds nothing beyond those property references, and
 * its Dispose releases nothing of its own.
 */
using System;
using System.Runtime.InteropServices;
using SpinnakerNET.GenApi;
namespace SpinnakerNET
{

/// <summary>
/// This class gives access to the nodes in the device's Transport Layer.
/// </summary>
#pragma warning disable 1591
public class ManagedTransportLayerDevice : IDisposable
#pragma warning restore 1591
{
    /// <summary>
    /// This gives accesss to the nodes of a device's Transport Layer.
    /// </summary>
    /// <param name="pNodeMapTLDevice">This is the node map of the device's Transport Layer obtained via device.TLDevice.NodeMap.</param>
    public ManagedTransportLayerDevice(NodeMap pNodeMapTLDevice)
    {
        // Every block below follows the same steps: look up one node by its exact name, check the
        // result for null, wrap its handle, and fall back to null on any exception. The blocks
        // share no variables, so their order does not change the result and one failing block
        // never stops the next. Adding a node means copying a block and declaring a property of
        // the matching wrapper type.
        try
        {
            // ptr starts at IntPtr.Zero and only gets a real value on the branch where the node
            // was found, so this code never passes a zero handle to a wrapper constructor.
            IntPtr ptr = IntPtr.Zero;
            // The lookup goes by literal name, so a mistyped string compiles fine and simply ends
            // with a null property, whether GetNode returns null or throws for an unknown name.
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceID");

            // A null result means the map has no node of that name. The property then stays null,
            // and every caller has to check it before using it.
            if (node == null)
            {
                DeviceID = null;
            }
            else
            {
                // The wrapper gets the map plus the found node's Handle rather than the Node
                // object itself.
                ptr = node.Handle;
                // The wrapper kind is chosen here in code, not read from the node, and it has to
                // match the declared property type or the assignment will not compile.
                DeviceID = new StringNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            // Any exception from GetNode, from reading Handle or from the StringNode constructor
            // ends up here and is not logged or rethrown, so to a caller a failure looks the same
            // as an absent node.
            DeviceID = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            // Same steps as DeviceID; only the node name and the target property change.
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceSerialNumber");

            if (node == null)
            {
                DeviceSerialNumber = null;
            }
            else
            {
                ptr = node.Handle;
                DeviceSerialNumber = new StringNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceSerialNumber = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            // DeviceUserID is fetched on its own, so it can be null even when DeviceID and
            // DeviceSerialNumber were found.
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceUserID");

            if (node == null)
            {
                DeviceUserID = null;
            }
            else
            {
                ptr = node.Handle;
                DeviceUserID = new StringNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceUserID = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceVendorName");

            if (node == null)
            {
                DeviceVendorName = null;
            }
            else
            {
                ptr = node.Handle;
                DeviceVendorName = new StringNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceVendorName = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            // DeviceModelName, like the blocks before it, is wrapped as a StringNode.
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceModelName");

            if (node == null)
            {
                DeviceModelName = null;
            }
            else
            {
                ptr = node.Handle;
                DeviceModelName = new StringNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceModelName = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            // DeviceVersion is a StringNode, while DeviceBootloaderVersion in the next block is an
            // Integer, so the two version values come back through different wrapper types.
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceVersion");

            if (node == null)
            {
                DeviceVersion = null;
            }
            else
            {
                ptr = node.Handle;
                DeviceVersion = new StringNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceVersion = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceBootloaderVersion");

            if (node == null)
            {
                DeviceBootloaderVersion = null;
            }
            else
            {
                ptr = node.Handle;
                // This is the first block to build an Integer instead of a StringNode; the
                // property it fills is declared as Integer to match.
                DeviceBootloaderVersion = new Integer(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceBootloaderVersion = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceType");

            if (node == null)
            {
                DeviceType = null;
            }
            else
            {
                ptr = node.Handle;
                // DeviceType is wrapped as an Enumeration; as in every block, an exception while
                // building it just leaves DeviceType null.
                DeviceType = new Enumeration(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceType = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceDisplayName");

            if (node == null)
            {
                DeviceDisplayName = null;
            }
            else
            {
                ptr = node.Handle;
                DeviceDisplayName = new StringNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceDisplayName = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            // DeviceAccessStatus is also an Enumeration and, like every property here, is captured
            // once at construction; this class never looks the node up again.
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceAccessStatus");

            if (node == null)
            {
                DeviceAccessStatus = null;
            }
            else
            {
                ptr = node.Handle;
                DeviceAccessStatus = new Enumeration(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceAccessStatus = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            // DeviceLinkSpeed is an Integer, while DeviceCurrentSpeed further down is an
            // Enumeration; the two are separate lookups with separate wrapper kinds.
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceLinkSpeed");

            if (node == null)
            {
                DeviceLinkSpeed = null;
            }
            else
            {
                ptr = node.Handle;
                DeviceLinkSpeed = new Integer(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceLinkSpeed = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceDriverVersion");

            if (node == null)
            {
                DeviceDriverVersion = null;
            }
            else
            {
                ptr = node.Handle;
                DeviceDriverVersion = new StringNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceDriverVersion = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceIsUpdater");

            if (node == null)
            {
                DeviceIsUpdater = null;
            }
            else
            {
                ptr = node.Handle;
                // DeviceIsUpdater is the first property wrapped as a BoolNode.
                DeviceIsUpdater = new BoolNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceIsUpdater = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GenICamXMLLocation");

            if (node == null)
            {
                GenICamXMLLocation = null;
            }
            else
            {
                ptr = node.Handle;
                // GenICamXMLLocation and GUIXMLLocation are Enumerations, while their matching
                // Path nodes are StringNodes. Each name is fetched in its own block, so a Location
                // can be set while its Path is null, or the other way round.
                GenICamXMLLocation = new Enumeration(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GenICamXMLLocation = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GenICamXMLPath");

            if (node == null)
            {
                GenICamXMLPath = null;
            }
            else
            {
                ptr = node.Handle;
                // GenICamXMLPath does not depend on GenICamXMLLocation having been found; the
                // constructor does not link the two.
                GenICamXMLPath = new StringNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GenICamXMLPath = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GUIXMLLocation");

            if (node == null)
            {
                GUIXMLLocation = null;
            }
            else
            {
                ptr = node.Handle;
                GUIXMLLocation = new Enumeration(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GUIXMLLocation = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GUIXMLPath");

            if (node == null)
            {
                GUIXMLPath = null;
            }
            else
            {
                ptr = node.Handle;
                GUIXMLPath = new StringNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GUIXMLPath = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            // GevCCP is an Enumeration; it starts the run of Gev-prefixed lookups, which follow
            // the same pattern as the Device ones.
            Node node = pNodeMapTLDevice.GetNode<Node>("GevCCP");

            if (node == null)
            {
                GevCCP = null;
            }
            else
            {
                ptr = node.Handle;
                GevCCP = new Enumeration(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevCCP = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevDeviceMACAddress");

            if (node == null)
            {
                GevDeviceMACAddress = null;
            }
            else
            {
                ptr = node.Handle;
                // GevDeviceMACAddress goes through Integer, as do the IP address, subnet mask and
                // gateway nodes after it, so their values reach callers through the Integer
                // wrapper, not as strings.
                GevDeviceMACAddress = new Integer(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevDeviceMACAddress = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevDeviceIPAddress");

            if (node == null)
            {
                GevDeviceIPAddress = null;
            }
            else
            {
                ptr = node.Handle;
                GevDeviceIPAddress = new Integer(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevDeviceIPAddress = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevDeviceSubnetMask");

            if (node == null)
            {
                GevDeviceSubnetMask = null;
            }
            else
            {
                ptr = node.Handle;
                GevDeviceSubnetMask = new Integer(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevDeviceSubnetMask = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevDeviceGateway");

            if (node == null)
            {
                GevDeviceGateway = null;
            }
            else
            {
                ptr = node.Handle;
                GevDeviceGateway = new Integer(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevDeviceGateway = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevVersionMajor");

            if (node == null)
            {
                GevVersionMajor = null;
            }
            else
            {
                ptr = node.Handle;
                // GevVersionMajor and GevVersionMinor are two independent Integer wrappers; either
                // one can be null on its own.
                GevVersionMajor = new Integer(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevVersionMajor = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevVersionMinor");

            if (node == null)
            {
                GevVersionMinor = null;
            }
            else
            {
                ptr = node.Handle;
                GevVersionMinor = new Integer(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevVersionMinor = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevDeviceModeIsBigEndian");

            if (node == null)
            {
                GevDeviceModeIsBigEndian = null;
            }
            else
            {
                ptr = node.Handle;
                // GevDeviceModeIsBigEndian is a BoolNode; no other block reads or depends on it.
                GevDeviceModeIsBigEndian = new BoolNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevDeviceModeIsBigEndian = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevDeviceReadAndWriteTimeout");

            if (node == null)
            {
                GevDeviceReadAndWriteTimeout = null;
            }
            else
            {
                ptr = node.Handle;
                // GevDeviceReadAndWriteTimeout and GevDeviceMaximumRetryCount are plain Integer
                // wrappers; this constructor reads no value from them and sets none.
                GevDeviceReadAndWriteTimeout = new Integer(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevDeviceReadAndWriteTimeout = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevDeviceMaximumRetryCount");

            if (node == null)
            {
                GevDeviceMaximumRetryCount = null;
            }
            else
            {
                ptr = node.Handle;
                GevDeviceMaximumRetryCount = new Integer(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevDeviceMaximumRetryCount = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevDevicePort");

            if (node == null)
            {
                GevDevicePort = null;
            }
            else
            {
                ptr = node.Handle;
                // GevDevicePort is wrapped like the other Integer nodes; nothing here checks its
                // range.
                GevDevicePort = new Integer(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevDevicePort = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevDeviceDiscoverMaximumPacketSize");

            if (node == null)
            {
                GevDeviceDiscoverMaximumPacketSize = null;
            }
            else
            {
                ptr = node.Handle;
                // GevDeviceDiscoverMaximumPacketSize is wrapped as a Command, unlike
                // GevDeviceMaximumPacketSize in the next block, which is an Integer. The two names
                // are separate nodes with separate wrappers.
                GevDeviceDiscoverMaximumPacketSize = new Command(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevDeviceDiscoverMaximumPacketSize = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevDeviceMaximumPacketSize");

            if (node == null)
            {
                GevDeviceMaximumPacketSize = null;
            }
            else
            {
                ptr = node.Handle;
                GevDeviceMaximumPacketSize = new Integer(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevDeviceMaximumPacketSize = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevDeviceIsWrongSubnet");

            if (node == null)
            {
                GevDeviceIsWrongSubnet = null;
            }
            else
            {
                ptr = node.Handle;
                // GevDeviceIsWrongSubnet is a BoolNode and is captured here whatever the address
                // nodes above held.
                GevDeviceIsWrongSubnet = new BoolNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevDeviceIsWrongSubnet = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevDeviceAutoForceIP");

            if (node == null)
            {
                GevDeviceAutoForceIP = null;
            }
            else
            {
                ptr = node.Handle;
                // GevDeviceAutoForceIP is one of the four properties wrapped as a Command;
                // building the wrapper does not execute anything in this code.
                GevDeviceAutoForceIP = new Command(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevDeviceAutoForceIP = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevDeviceForceIP");

            if (node == null)
            {
                GevDeviceForceIP = null;
            }
            else
            {
                ptr = node.Handle;
                // GevDeviceForceIP is another Command. The force address, subnet mask and gateway
                // Integers that follow are separate lookups, so any of them can be null while this
                // one is set.
                GevDeviceForceIP = new Command(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevDeviceForceIP = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevDeviceForceIPAddress");

            if (node == null)
            {
                GevDeviceForceIPAddress = null;
            }
            else
            {
                ptr = node.Handle;
                // GevDeviceForceIPAddress is a different node from GevDeviceIPAddress above, and
                // the two are fetched and wrapped independently.
                GevDeviceForceIPAddress = new Integer(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevDeviceForceIPAddress = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevDeviceForceSubnetMask");

            if (node == null)
            {
                GevDeviceForceSubnetMask = null;
            }
            else
            {
                ptr = node.Handle;
                GevDeviceForceSubnetMask = new Integer(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevDeviceForceSubnetMask = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("GevDeviceForceGateway");

            if (node == null)
            {
                GevDeviceForceGateway = null;
            }
            else
            {
                ptr = node.Handle;
                GevDeviceForceGateway = new Integer(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            GevDeviceForceGateway = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceMulticastMonitorMode");

            if (node == null)
            {
                DeviceMulticastMonitorMode = null;
            }
            else
            {
                ptr = node.Handle;
                // DeviceMulticastMonitorMode is a BoolNode, looked up like the rest.
                DeviceMulticastMonitorMode = new BoolNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceMulticastMonitorMode = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceEndianessMechanism");

            if (node == null)
            {
                DeviceEndianessMechanism = null;
            }
            else
            {
                ptr = node.Handle;
                // DeviceEndianessMechanism is an Enumeration and is fetched separately from
                // GevDeviceModeIsBigEndian.
                DeviceEndianessMechanism = new Enumeration(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceEndianessMechanism = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceReset");

            if (node == null)
            {
                DeviceReset = null;
            }
            else
            {
                ptr = node.Handle;
                // DeviceReset is the fourth and last Command wrapper built here; like the others,
                // building it does not trigger it.
                DeviceReset = new Command(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceReset = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("StreamSelector");

            if (node == null)
            {
                StreamSelector = null;
            }
            else
            {
                ptr = node.Handle;
                // StreamSelector and StreamID are two independent nodes; this constructor only
                // captures them and does not tie them together.
                StreamSelector = new Integer(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            StreamSelector = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("StreamID");

            if (node == null)
            {
                StreamID = null;
            }
            else
            {
                ptr = node.Handle;
                StreamID = new StringNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            StreamID = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceInstanceId");

            if (node == null)
            {
                DeviceInstanceId = null;
            }
            else
            {
                ptr = node.Handle;
                // DeviceInstanceId and DeviceLocation are both StringNodes and each can be null on
                // its own.
                DeviceInstanceId = new StringNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceInstanceId = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceLocation");

            if (node == null)
            {
                DeviceLocation = null;
            }
            else
            {
                ptr = node.Handle;
                DeviceLocation = new StringNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceLocation = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceCurrentSpeed");

            if (node == null)
            {
                DeviceCurrentSpeed = null;
            }
            else
            {
                ptr = node.Handle;
                // DeviceCurrentSpeed is an Enumeration, unlike the Integer DeviceLinkSpeed
                // earlier.
                DeviceCurrentSpeed = new Enumeration(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceCurrentSpeed = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("DeviceU3VProtocol");

            if (node == null)
            {
                DeviceU3VProtocol = null;
            }
            else
            {
                ptr = node.Handle;
                // DeviceU3VProtocol is the last BoolNode in the constructor.
                DeviceU3VProtocol = new BoolNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DeviceU3VProtocol = null;
        }

        try
        {
            IntPtr ptr = IntPtr.Zero;
            Node node = pNodeMapTLDevice.GetNode<Node>("DevicePortId");

            if (node == null)
            {
                DevicePortId = null;
            }
            else
            {
                ptr = node.Handle;
                // DevicePortId is the last lookup. When the constructor returns, every property
                // has been assigned either a wrapper or null, and none is left for a later call to
                // fill.
                DevicePortId = new StringNode(pNodeMapTLDevice, ptr);
            }
        }
        catch (Exception)
        {
            DevicePortId = null;
        }
    }

    #pragma warning disable 1591
    /// <summary>
    /// The properties are virtual with public setters, and the constructor assigns them through
    /// those setters. An override in a derived class therefore runs during this base constructor,
    /// before the derived constructor body.
    /// </summary>
    public virtual StringNode DeviceID { get; set; }
    /// <summary>
    /// Null here and in every property below means the lookup returned null or threw, not that the
    /// node held an empty value.
    /// </summary>
    public virtual StringNode DeviceSerialNumber { get; set; }
    public virtual StringNode DeviceUserID { get; set; }
    public virtual StringNode DeviceVendorName { get; set; }
    public virtual StringNode DeviceModelName { get; set; }
    public virtual StringNode DeviceVersion { get; set; }
    /// <summary>
    /// Declared as Integer to match the wrapper built for this name in the constructor; changing
    /// one without the other breaks compilation.
    /// </summary>
    public virtual Integer DeviceBootloaderVersion { get; set; }
    public virtual Enumeration DeviceType { get; set; }
    public virtual StringNode DeviceDisplayName { get; set; }
    public virtual Enumeration DeviceAccessStatus { get; set; }
    public virtual Integer DeviceLinkSpeed { get; set; }
    public virtual StringNode DeviceDriverVersion { get; set; }
    /// <summary>
    /// BoolNode, matching its constructor block; five properties in this class use this type.
    /// </summary>
    public virtual BoolNode DeviceIsUpdater { get; set; }
    public virtual Enumeration GenICamXMLLocation { get; set; }
    public virtual StringNode GenICamXMLPath { get; set; }
    public virtual Enumeration GUIXMLLocation { get; set; }
    public virtual StringNode GUIXMLPath { get; set; }
    /// <summary>
    /// GevCCP and the other Enumeration properties hold the wrapper only; which entry is current is
    /// not read by this class.
    /// </summary>
    public virtual Enumeration GevCCP { get; set; }
    public virtual Integer GevDeviceMACAddress { get; set; }
    public virtual Integer GevDeviceIPAddress { get; set; }
    public virtual Integer GevDeviceSubnetMask { get; set; }
    public virtual Integer GevDeviceGateway { get; set; }
    public virtual Integer GevVersionMajor { get; set; }
    public virtual Integer GevVersionMinor { get; set; }
    public virtual BoolNode GevDeviceModeIsBigEndian { get; set; }
    public virtual Integer GevDeviceReadAndWriteTimeout { get; set; }
    public virtual Integer GevDeviceMaximumRetryCount { get; set; }
    public virtual Integer GevDevicePort { get; set; }
    /// <summary>
    /// One of the four Command-typed properties, next to an Integer with a similar name just below
    /// it.
    /// </summary>
    public virtual Command GevDeviceDiscoverMaximumPacketSize { get; set; }
    public virtual Integer GevDeviceMaximumPacketSize { get; set; }
    public virtual BoolNode GevDeviceIsWrongSubnet { get; set; }
    public virtual Command GevDeviceAutoForceIP { get; set; }
    public virtual Command GevDeviceForceIP { get; set; }
    public virtual Integer GevDeviceForceIPAddress { get; set; }
    public virtual Integer GevDeviceForceSubnetMask { get; set; }
    public virtual Integer GevDeviceForceGateway { get; set; }
    public virtual BoolNode DeviceMulticastMonitorMode { get; set; }
    public virtual Enumeration DeviceEndianessMechanism { get; set; }
    /// <summary>
    /// The setter lets callers replace the Command wrapper found at construction, or clear it to
    /// null.
    /// </summary>
    public virtual Command DeviceReset { get; set; }
    public virtual Integer StreamSelector { get; set; }
    public virtual StringNode StreamID { get; set; }
    public virtual StringNode DeviceInstanceId { get; set; }
    public virtual StringNode DeviceLocation { get; set; }
    public virtual Enumeration DeviceCurrentSpeed { get; set; }
    public virtual BoolNode DeviceU3VProtocol { get; set; }
    /// <summary>
    /// Last property; its block in the constructor is the final lookup.
    /// </summary>
    public virtual StringNode DevicePortId { get; set; }
    #pragma warning restore 1591

    /// <summary>
    /// Does nothing for either value of disposing, so it releases neither the wrappers held by the
    /// properties nor anything else. A derived class can override it to add cleanup. The MarshalAs
    /// attribute asks for the flag to be marshaled as a single byte; it plays no part in ordinary
    /// managed calls.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    /// <summary>
    /// Public entry point of the dispose pattern. Calling it more than once does no harm here,
    /// because the overload it calls is empty.
    /// </summary>
    public void Dispose()
    {
        // Passes true to mark an explicit call; the base overload ignores the flag.
        Dispose(true);
        // This class declares no finalizer, so this call only matters for a derived class that
        // adds one.
        GC.SuppressFinalize(this);
    }
};
} // namespace SpinnakerNET
