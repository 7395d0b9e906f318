// Stand-in for the native camera library under SpinnakerNET: the GenApi node model (nodes with
// real values, limits and access modes, node maps, ports) and the native node pointers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace Spinnaker.GenApi
{
    internal enum NodeKind { Integer, IntReg, Float, FloatReg, Enumeration, EnumEntry, Boolean, Command, String, StringReg, Register, Category, Port }

    /// <summary>
    /// GenApi also has the access modes NI and WO. With only these three, a node cannot be
    /// write-only or not implemented here, and NA is the only mode that blocks reads.
    /// </summary>
    internal enum AccessMode { NA, RO, RW }

    /// <summary>What a native port reads and writes.</summary>
    internal abstract class SimPort
    {
        public abstract void Read(IntPtr buffer, long address, long length);
        public abstract void Write(IntPtr buffer, long address, long length);
    }

    /// <summary>A port over a block of memory.</summary>
    internal sealed class MemoryPort : SimPort
    {
        public byte[] Memory;
        public MemoryPort(int size) { Memory = new byte[size]; }

        private void Check(long address, long length)
        {
            if (address < 0 || length < 0 || address + length > Memory.Length)
                throw Refusal.Of(RefusalKind.OutOfRange, Error.SPINNAKER_ERR_OUT_OF_RANGE,
                    string.Format("Port access at {0} for {1} bytes is outside its {2} bytes.", address, length, Memory.Length));
        }

        public override void Read(IntPtr buffer, long address, long length)
        {
            Check(address, length);
            Marshal.Copy(Memory, (int)address, buffer, (int)length);
        }

        public override void Write(IntPtr buffer, long address, long length)
        {
            Check(address, length);
            Marshal.Copy(buffer, Memory, (int)address, (int)length);
        }
    }

    /// <summary>A port whose reads and writes call back into a managed port object.</summary>
    internal sealed class CallbackPort : SimPort
    {
        private readonly SpinnakerNET.GenApi.Port owner;
        public CallbackPort(SpinnakerNET.GenApi.Port owner) { this.owner = owner; }
        public override void Read(IntPtr buffer, long address, long length) { owner.Read(buffer, address, length); }
        public override void Write(IntPtr buffer, long address, long length) { owner.Write(buffer, address, length); }
    }

    /// <summary>One node of a simulated node map.</summary>
    internal sealed class SimNode
    {
        public readonly string Name;
        public readonly NodeKind Kind;
        public readonly IntPtr Native;
        public AccessMode Access = AccessMode.RW;
        public string DisplayName;

        public long IntValue, Min = long.MinValue, Max = long.MaxValue, Inc = 1;
        public Func<long> MaxOf, Computed;
        public double FloatValue, FloatMin = double.MinValue, FloatMax = double.MaxValue;
        public bool BoolValue;
        public string StringValue = "";
        public long MaxLength = 64;
        public readonly List<SimNode> Entries = new List<SimNode>();
        public SimNode Current;
        public SimNode PortNode;
        public long Address, Length;
        public SimPort Port;
        public readonly List<SimNode> Features = new List<SimNode>();
        /// <summary>Live wrappers to notify on a change.</summary>
        public readonly List<WeakReference> Watchers = new List<WeakReference>();
        /// <summary>Called after each write, before the wrappers are notified.</summary>
        public Action<SimNode> Written;

        public unsafe SimNode(string name, NodeKind kind)
        {
            Name = name; Kind = kind; DisplayName = name;
            Native = (IntPtr)Registry.New<INode>(this, 8);
        }

        public static unsafe SimNode Of(void* p) { return Registry.Get<SimNode>(p); }

        public long EffectiveMax { get { return MaxOf != null ? MaxOf() : Max; } }

        private void CheckReadable()
        {
            if (Access == AccessMode.NA)
                throw Refusal.Of(RefusalKind.Access, Error.SPINNAKER_ERR_ACCESS_DENIED, "Node '" + Name + "' is not readable.");
        }

        private void CheckWritable()
        {
            if (Access != AccessMode.RW)
                throw Refusal.Of(RefusalKind.Access, Error.SPINNAKER_ERR_ACCESS_DENIED, "Node '" + Name + "' is not writable.");
        }

        private void CheckKind(params NodeKind[] kinds)
        {
            if (Array.IndexOf(kinds, Kind) < 0)
                throw Refusal.Of(RefusalKind.Runtime, Error.SPINNAKER_ERR_WRONG_TYPE, "Node '" + Name + "' is a " + Kind + " node.");
        }

        /// <summary>The native dynamic cast: refuses a node of another kind.</summary>
        public void CastTo(params NodeKind[] kinds)
        {
            if (Array.IndexOf(kinds, Kind) < 0)
                throw Refusal.Of(RefusalKind.DynamicCast, Error.SPINNAKER_ERR_WRONG_TYPE,
                    "Node '" + Name + "' of kind " + Kind + " cannot be cast to " + string.Join("/", kinds) + ".");
        }

        private byte[] ReadRegister()
        {
            var bytes = new byte[Length];
            GCHandle h = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try { PortNode.Port.Read(h.AddrOfPinnedObject(), Address, Length); } finally { h.Free(); }
            return bytes;
        }

        private void WriteRegister(byte[] bytes)
        {
            GCHandle h = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try { PortNode.Port.Write(h.AddrOfPinnedObject(), Address, Length); } finally { h.Free(); }
        }

        public long GetInt()
        {
            CheckKind(NodeKind.Integer, NodeKind.IntReg);
            CheckReadable();
            if (PortNode != null)
            {
                byte[] b = ReadRegister();
                long v = 0;
                for (int i = b.Length - 1; i >= 0; i--) v = (v << 8) | b[i];
                return v;
            }
            return Computed != null ? Computed() : IntValue;
        }

        public void SetInt(long value)
        {
            CheckKind(NodeKind.Integer, NodeKind.IntReg);
            CheckWritable();
            long max = EffectiveMax;
            if (value < Min || value > max)
                throw Refusal.Of(RefusalKind.OutOfRange, Error.SPINNAKER_ERR_OUT_OF_RANGE,
                    string.Format("Value {0} of '{1}' must be between {2} and {3}.", value, Name, Min, max));
            if ((value - (Min == long.MinValue ? 0 : Min)) % Inc != 0)
                throw Refusal.Of(RefusalKind.OutOfRange, Error.SPINNAKER_ERR_OUT_OF_RANGE,
                    string.Format("Value {0} of '{1}' is not a multiple of the increment {2}.", value, Name, Inc));
            if (Kind == NodeKind.IntReg)
            {
                var b = new byte[Length];
                for (int i = 0; i < b.Length; i++) b[i] = (byte)(value >> (8 * i));
                WriteRegister(b);
            }
            else IntValue = value;
            Changed();
        }

        public double GetFloat()
        {
            CheckKind(NodeKind.Float, NodeKind.FloatReg);
            CheckReadable();
            if (PortNode != null)
            {
                byte[] b = ReadRegister();
                return Length == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
            }
            return FloatValue;
        }

        public void SetFloat(double value)
        {
            CheckKind(NodeKind.Float, NodeKind.FloatReg);
            CheckWritable();
            if (value < FloatMin || value > FloatMax)
                throw Refusal.Of(RefusalKind.OutOfRange, Error.SPINNAKER_ERR_OUT_OF_RANGE,
                    string.Format(CultureInfo.InvariantCulture, "Value {0} of '{1}' must be between {2} and {3}.", value, Name, FloatMin, FloatMax));
            if (Kind == NodeKind.FloatReg)
                WriteRegister(Length == 4 ? BitConverter.GetBytes((float)value) : BitConverter.GetBytes(value));
            else FloatValue = value;
            Changed();
        }

        public bool GetBool() { CheckKind(NodeKind.Boolean); CheckReadable(); return BoolValue; }

        public void SetBool(bool value) { CheckKind(NodeKind.Boolean); CheckWritable(); BoolValue = value; Changed(); }

        public string GetString()
        {
            CheckKind(NodeKind.String, NodeKind.StringReg);
            CheckReadable();
            if (Kind == NodeKind.StringReg)
            {
                byte[] b = ReadRegister();
                int n = Array.IndexOf(b, (byte)0);
                return Encoding.ASCII.GetString(b, 0, n < 0 ? b.Length : n);
            }
            return StringValue;
        }

        public void SetString(string value)
        {
            CheckKind(NodeKind.String, NodeKind.StringReg);
            CheckWritable();
            long max = Kind == NodeKind.StringReg ? Length : MaxLength;
            if (value.Length > max)
                throw Refusal.Of(RefusalKind.OutOfRange, Error.SPINNAKER_ERR_OUT_OF_RANGE,
                    string.Format("'{0}' takes at most {1} characters.", Name, max));
            if (Kind == NodeKind.StringReg)
            {
                var b = new byte[Length];
                Encoding.ASCII.GetBytes(value, 0, value.Length, b, 0);
                WriteRegister(b);
            }
            else StringValue = value;
            Changed();
        }

        public SimNode GetEntry()
        {
            CheckKind(NodeKind.Enumeration);
            CheckReadable();
            return Current;
        }

        public SimNode Entry(string symbolic)
        {
            SimNode entry = Entries.Find(e => e.StringValue == symbolic);
            if (entry != null) return entry;
            throw Refusal.Of(RefusalKind.Argument, Error.SPINNAKER_ERR_INVALID_PARAMETER,
                "'" + Name + "' has no entry '" + symbolic + "'.");
        }

        public void SetEntry(SimNode entry)
        {
            CheckKind(NodeKind.Enumeration);
            CheckWritable();
            if (entry == null || entry.Access == AccessMode.NA)
                throw Refusal.Of(RefusalKind.OutOfRange, Error.SPINNAKER_ERR_OUT_OF_RANGE, "'" + Name + "' has no such available entry.");
            Current = entry;
            Changed();
        }

        public void SetEntry(long value) { SetEntry(Entries.Find(e => e.IntValue == value)); }

        /// <summary>The node's value as a string, as GenApi's ToString gives it.</summary>
        public string ToText()
        {
            switch (Kind)
            {
                case NodeKind.Integer: case NodeKind.IntReg: return GetInt().ToString(CultureInfo.InvariantCulture);
                // Floats are printed as round-trip invariant text. GenApi's ToString instead
                // formats a float by the node's display notation and precision.
                case NodeKind.Float: case NodeKind.FloatReg: return GetFloat().ToString("R", CultureInfo.InvariantCulture);
                case NodeKind.Boolean: return GetBool() ? "1" : "0";
                case NodeKind.String: case NodeKind.StringReg: return GetString();
                case NodeKind.Enumeration: return GetEntry().StringValue;
                case NodeKind.EnumEntry: return StringValue;
                case NodeKind.Register: CheckReadable(); return BitConverter.ToString(ReadRegister()).Replace("-", "");
            }
            throw Refusal.Of(RefusalKind.Runtime, Error.SPINNAKER_ERR_NOT_AVAILABLE, "Node '" + Name + "' has no value.");
        }

        public void FromText(string text)
        {
            try
            {
                switch (Kind)
                {
                    case NodeKind.Integer: case NodeKind.IntReg: SetInt(long.Parse(text, CultureInfo.InvariantCulture)); return;
                    case NodeKind.Float: case NodeKind.FloatReg: SetFloat(double.Parse(text, CultureInfo.InvariantCulture)); return;
                    case NodeKind.Boolean: SetBool(text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase)); return;
                    case NodeKind.String: case NodeKind.StringReg: SetString(text); return;
                    case NodeKind.Enumeration: SetEntry(Entry(text)); return;
                }
            }
            catch (FormatException)
            {
                throw Refusal.Of(RefusalKind.Argument, Error.SPINNAKER_ERR_INVALID_PARAMETER, "'" + text + "' is no value of '" + Name + "'.");
            }
            throw Refusal.Of(RefusalKind.Access, Error.SPINNAKER_ERR_ACCESS_DENIED, "Node '" + Name + "' cannot be set from a string.");
        }

        /// <summary>Logs the write and raises Updated on every live wrapper of this node.</summary>
        public void Changed()
        {
            Written?.Invoke(this);
            Log.Write(LogLevel.LOG_LEVEL_DEBUG, "Node '" + Name + "' written: " + (Kind == NodeKind.Command ? "" : ToText()));
            Notify();
        }

        public void Notify()
        {
            WeakReference[] watchers;
            lock (Watchers) watchers = Watchers.ToArray();
            foreach (WeakReference w in watchers)
                (w.Target as SpinnakerNET.GenApi.Node)?.raise_Updated((SpinnakerNET.GenApi.Node)w.Target);
        }
    }

    /// <summary>A simulated node map: nodes by name, in order.</summary>
    internal sealed class SimNodeMap
    {
        public readonly List<SimNode> Nodes = new List<SimNode>();
        public readonly IntPtr Native;

        public unsafe SimNodeMap() { Native = (IntPtr)Registry.New<INodeMap>(this, 8); }

        public SimNode this[string name] { get { return Nodes.Find(n => n.Name == name); } }

        public SimNode Add(SimNode node) { Nodes.Add(node); return node; }

        public SimNode Int(string name, long value, long min, long max, long inc = 1, AccessMode access = AccessMode.RW)
        {
            return Add(new SimNode(name, NodeKind.Integer) { IntValue = value, Min = min, Max = max, Inc = inc, Access = access });
        }

        public SimNode Float(string name, double value, double min, double max, AccessMode access = AccessMode.RW)
        {
            return Add(new SimNode(name, NodeKind.Float) { FloatValue = value, FloatMin = min, FloatMax = max, Access = access });
        }

        public SimNode Bool(string name, bool value) { return Add(new SimNode(name, NodeKind.Boolean) { BoolValue = value }); }

        public SimNode Str(string name, string value, long maxLength, AccessMode access = AccessMode.RW)
        {
            return Add(new SimNode(name, NodeKind.String) { StringValue = value, MaxLength = maxLength, Access = access });
        }

        /// <summary>An enumeration whose entries are EnumEntry nodes EnumEntry_name_symbol, numbered 0, 1, ...</summary>
        public SimNode Enum(string name, params string[] symbols)
        {
            SimNode e = Add(new SimNode(name, NodeKind.Enumeration));
            for (int i = 0; i < symbols.Length; i++)
                e.Entries.Add(Add(new SimNode("EnumEntry_" + name + "_" + symbols[i], NodeKind.EnumEntry)
                    { StringValue = symbols[i], IntValue = i, Access = AccessMode.RO }));
            e.Current = e.Entries[0];
            return e;
        }

        public SimNode Reg(string name, NodeKind kind, SimNode port, long address, long length)
        {
            return Add(new SimNode(name, kind) { PortNode = port, Address = address, Length = length });
        }
    }

    // The native pointer types: each holds the registry id of its simulation object.

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe struct INode
    {
        private long id;
        private SimNode N { get { fixed (INode* p = &this) return SimNode.Of(p); } }
        public NodeKind GetPrincipalInterfaceType() { return N.Kind; }
        public string GetName() { return N.Name; }
        public string GetDisplayName() { return N.DisplayName; }
        public override string ToString() { return N.ToText(); }
        public void FromString(string text) { N.FromText(text); }
        public INode* CastTo(params NodeKind[] kinds) { N.CastTo(kinds); fixed (INode* p = &this) return p; }
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe struct IInteger
    {
        private long id;
        private SimNode N { get { fixed (IInteger* p = &this) return SimNode.Of(p); } }
        public long GetValue() { return N.GetInt(); }
        public void SetValue(long value) { N.SetInt(value); }
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe struct IFloat
    {
        private long id;
        private SimNode N { get { fixed (IFloat* p = &this) return SimNode.Of(p); } }
        public double GetValue() { return N.GetFloat(); }
        public void SetValue(double value) { N.SetFloat(value); }
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe struct IBoolean
    {
        private long id;
        private SimNode N { get { fixed (IBoolean* p = &this) return SimNode.Of(p); } }
        public bool GetValue() { return N.GetBool(); }
        public void SetValue(bool value) { N.SetBool(value); }
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe struct IString
    {
        private long id;
        private SimNode N { get { fixed (IString* p = &this) return SimNode.Of(p); } }
        public string GetValue() { return N.GetString(); }
        public void SetValue(string value) { N.SetString(value); }
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe struct IEnumeration
    {
        private long id;
        private SimNode N { get { fixed (IEnumeration* p = &this) return SimNode.Of(p); } }
        public string GetCurrentSymbolic() { return N.GetEntry().StringValue; }
        public long GetIntValue() { return N.GetEntry().IntValue; }
        public void SetIntValue(long value) { N.SetEntry(value); }
        public void SetSymbolic(string symbolic) { N.SetEntry(N.Entry(symbolic)); }
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe struct IEnumEntry
    {
        private long id;
        private SimNode N { get { fixed (IEnumEntry* p = &this) return SimNode.Of(p); } }
        public string GetSymbolic() { return N.StringValue; }
        public long GetValue() { return N.IntValue; }
    }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe struct IPort
    {
        private long id;

        private SimPort P
        {
            get
            {
                fixed (IPort* p = &this)
                {
                    object o = Registry.Find(*(long*)p);
                    SimPort port = o as SimPort ?? (o as SimNode)?.Port;
                    if (port == null)
                        throw Refusal.Of(RefusalKind.Runtime, Error.SPINNAKER_ERR_INVALID_HANDLE, "Invalid port handle.");
                    return port;
                }
            }
        }

        /// <summary>Constructs a port in place whose reads and writes go to the managed port.</summary>
        public static void Construct(IPort* p, SpinnakerNET.GenApi.Port owner) { *(long*)p = Registry.Add(new CallbackPort(owner)); }

        public void Read(IntPtr buffer, long address, long length) { P.Read(buffer, address, length); }

        public void Write(IntPtr buffer, long address, long length)
        {
            P.Write(buffer, address, length);
            Log.Write(LogLevel.LOG_LEVEL_DEBUG, string.Format("Port written: {0} bytes at {1}.", length, address));
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe struct INodeMap
    {
        private long id;
        private SimNodeMap M { get { fixed (INodeMap* p = &this) return Registry.Get<SimNodeMap>(p); } }
        public int GetNumNodes() { return M.Nodes.Count; }
        public INode* GetNodeByIndex(int index) { return (INode*)M.Nodes[index].Native; }
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ISelector { private long id; }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct IRegister { private long id; }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ICommand { private long id; }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ICategory { private long id; }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct IDeviceInfo { private long id; }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct NodeMap { private long id; }
}

namespace SpinnakerNET.GenApi.Helper
{
    /// <summary>Native helper forwarding a node's changes to one managed wrapper.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal unsafe struct NodeUpdatedHelper
    {
        private long id;
        private Spinnaker.GenApi.INode* node;

        public static NodeUpdatedHelper* Attach(Node wrapper, Spinnaker.GenApi.INode* node)
        {
            var h = Spinnaker.Registry.New<NodeUpdatedHelper>(new WeakReference(wrapper), 16);
            h->node = node;
            var sim = Spinnaker.GenApi.SimNode.Of(node);
            lock (sim.Watchers) sim.Watchers.Add((WeakReference)Spinnaker.Registry.Find(h->id));
            return h;
        }

        public static void Detach(NodeUpdatedHelper* h)
        {
            if (h == null) return;
            var weak = (WeakReference)Spinnaker.Registry.Find(h->id);
            var sim = Spinnaker.Registry.Find(*(long*)h->node) as Spinnaker.GenApi.SimNode;
            if (sim != null) lock (sim.Watchers) sim.Watchers.Remove(weak);
            Spinnaker.Registry.Free(h);
        }
    }
}
