/*
 * Exposes camera feature nodes as public virtual properties whose accessors only read and write a
 * backing field named after the property with a trailing underscore. The property types are GenApi
 * node classes from the namespace imported here: Integer, Enumeration, Float, Command, BoolNode
 * and Register. Every accessor touches only its own field, so the properties share no state and
 * need no call order. They never validate, convert or forward what they are given. A caller gets
 * back exactly the reference last stored, null included, and because all accessors are virtual a
 * derived class can replace any of them.
 */
using SpinnakerNET.GenApi;

namespace SpinnakerNET
{
    public partial class ManagedCamera : ManagedCameraBase, IManagedCamera
    {
        #region Properties

        /// <summary>
        /// The Event properties open with this lone FrameID node. Unlike most entries below it, it
        /// has no matching base or Timestamp property beside it, so code that expects every event
        /// to come as a triplet has to treat this one separately.
        /// </summary>
        public virtual Integer EventStream0TransferOverflowFrameID
        {
            get
            {
                // The field is returned as it is, with no call on the node object. If the field
                // holds null, null comes back, because nothing here supplies a default or throws
                // on a missing node.
                return EventStream0TransferOverflowFrameID_;
            }
            set
            {
                // The setter stores the reference with no null check and no type check beyond the
                // compiler's. After null is assigned, every later get returns null until another
                // assignment replaces it.
                EventStream0TransferOverflowFrameID_ = value;
            }
        }

        /// <summary>
        /// From here the Event nodes come in triplets: a base node, then its Timestamp and FrameID
        /// partners. Each member has its own field, so replacing one leaves its two partners
        /// exactly as they were.
        /// </summary>
        public virtual Integer EventSequencerSetChange
        {
            get
            {
                // Reads of the three triplet members are independent. A caller that wants the
                // base, Timestamp and FrameID nodes together has to get each property in turn.
                return EventSequencerSetChange_;
            }
            set
            {
                // Assigning the base node does not update the Timestamp or FrameID properties
                // below, even when the new node belongs to a different source.
                EventSequencerSetChange_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of EventSequencerSetChange. It is typed Integer like its base node,
        /// and its setter accepts any Integer reference without checking that it matches the base.
        /// </summary>
        public virtual Integer EventSequencerSetChangeTimestamp
        {
            get
            {
                return EventSequencerSetChangeTimestamp_;
            }
            set
            {
                EventSequencerSetChangeTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner that closes the EventSequencerSetChange triplet. No code here ties its
        /// stored node to the base or Timestamp node.
        /// </summary>
        public virtual Integer EventSequencerSetChangeFrameID
        {
            get
            {
                return EventSequencerSetChangeFrameID_;
            }
            set
            {
                EventSequencerSetChangeFrameID_ = value;
            }
        }

        /// <summary>
        /// Counter events give Counter0 and Counter1 a Start triplet each and, further down, an End
        /// triplet each: twelve Integer properties across indices 0 and 1, each with its own field.
        /// </summary>
        public virtual Integer EventCounter0Start
        {
            get
            {
                // The getter returns the node object, not a number. Reading the counter's value
                // therefore goes through the returned Integer node, and this accessor adds no
                // caching or conversion.
                return EventCounter0Start_;
            }
            set
            {
                EventCounter0Start_ = value;
            }
        }

        /// <summary>
        /// The Counter0 Start timestamp node. Setting it swaps only this reference and leaves
        /// Counter0Start and Counter0StartFrameID untouched.
        /// </summary>
        public virtual Integer EventCounter0StartTimestamp
        {
            get
            {
                return EventCounter0StartTimestamp_;
            }
            set
            {
                EventCounter0StartTimestamp_ = value;
            }
        }

        /// <summary>
        /// Completes the Counter0 Start triplet. The index in the name picks this field and no
        /// other, and nothing here maps a counter number to a property, so generic code must name
        /// each one explicitly.
        /// </summary>
        public virtual Integer EventCounter0StartFrameID
        {
            get
            {
                return EventCounter0StartFrameID_;
            }
            set
            {
                EventCounter0StartFrameID_ = value;
            }
        }

        /// <summary>
        /// The Counter1 Start triplet mirrors Counter0 with separate fields. Assigning these
        /// properties therefore cannot change any of the Counter0 nodes.
        /// </summary>
        public virtual Integer EventCounter1Start
        {
            get
            {
                return EventCounter1Start_;
            }
            set
            {
                EventCounter1Start_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Counter1Start, stored independently of the base node above it.
        /// </summary>
        public virtual Integer EventCounter1StartTimestamp
        {
            get
            {
                return EventCounter1StartTimestamp_;
            }
            set
            {
                EventCounter1StartTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Counter1Start. A get returns whatever Integer reference was last set
        /// here, or null.
        /// </summary>
        public virtual Integer EventCounter1StartFrameID
        {
            get
            {
                return EventCounter1StartFrameID_;
            }
            set
            {
                EventCounter1StartFrameID_ = value;
            }
        }

        /// <summary>
        /// The End triplets for Counter0 and Counter1 repeat the Start layout. Start and End nodes
        /// sit in distinct fields, so a Start assignment never affects the End side.
        /// </summary>
        public virtual Integer EventCounter0End
        {
            get
            {
                return EventCounter0End_;
            }
            set
            {
                EventCounter0End_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Counter0End. It is kept separate from Counter0StartTimestamp even
        /// though both are Integer nodes for counter 0.
        /// </summary>
        public virtual Integer EventCounter0EndTimestamp
        {
            get
            {
                return EventCounter0EndTimestamp_;
            }
            set
            {
                EventCounter0EndTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Counter0End. Like every accessor here, it does not read the base or
        /// Timestamp field.
        /// </summary>
        public virtual Integer EventCounter0EndFrameID
        {
            get
            {
                return EventCounter0EndFrameID_;
            }
            set
            {
                EventCounter0EndFrameID_ = value;
            }
        }

        /// <summary>
        /// Counter1End base node. It opens the last counter triplet.
        /// </summary>
        public virtual Integer EventCounter1End
        {
            get
            {
                return EventCounter1End_;
            }
            set
            {
                EventCounter1End_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Counter1End.
        /// </summary>
        public virtual Integer EventCounter1EndTimestamp
        {
            get
            {
                return EventCounter1EndTimestamp_;
            }
            set
            {
                EventCounter1EndTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Counter1End, which ends the counter group.
        /// </summary>
        public virtual Integer EventCounter1EndFrameID
        {
            get
            {
                return EventCounter1EndFrameID_;
            }
            set
            {
                EventCounter1EndFrameID_ = value;
            }
        }

        /// <summary>
        /// Timer events repeat the counter layout: Start and then End triplets for Timer0 and
        /// Timer1. That makes twelve more Integer properties, each with one field.
        /// </summary>
        public virtual Integer EventTimer0Start
        {
            get
            {
                // A plain field read, as in the counter group. The timer properties carry no logic
                // that differs from the counter ones.
                return EventTimer0Start_;
            }
            set
            {
                EventTimer0Start_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Timer0Start.
        /// </summary>
        public virtual Integer EventTimer0StartTimestamp
        {
            get
            {
                return EventTimer0StartTimestamp_;
            }
            set
            {
                EventTimer0StartTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Timer0Start.
        /// </summary>
        public virtual Integer EventTimer0StartFrameID
        {
            get
            {
                return EventTimer0StartFrameID_;
            }
            set
            {
                EventTimer0StartFrameID_ = value;
            }
        }

        /// <summary>
        /// Timer1Start base node, with separate storage from Timer0, so the two timers can hold
        /// unrelated node objects.
        /// </summary>
        public virtual Integer EventTimer1Start
        {
            get
            {
                return EventTimer1Start_;
            }
            set
            {
                EventTimer1Start_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Timer1Start.
        /// </summary>
        public virtual Integer EventTimer1StartTimestamp
        {
            get
            {
                return EventTimer1StartTimestamp_;
            }
            set
            {
                EventTimer1StartTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Timer1Start.
        /// </summary>
        public virtual Integer EventTimer1StartFrameID
        {
            get
            {
                return EventTimer1StartFrameID_;
            }
            set
            {
                EventTimer1StartFrameID_ = value;
            }
        }

        /// <summary>
        /// Timer0End begins the End triplets for the timers, mirroring the Start triplets above.
        /// </summary>
        public virtual Integer EventTimer0End
        {
            get
            {
                return EventTimer0End_;
            }
            set
            {
                EventTimer0End_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Timer0End.
        /// </summary>
        public virtual Integer EventTimer0EndTimestamp
        {
            get
            {
                return EventTimer0EndTimestamp_;
            }
            set
            {
                EventTimer0EndTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Timer0End.
        /// </summary>
        public virtual Integer EventTimer0EndFrameID
        {
            get
            {
                return EventTimer0EndFrameID_;
            }
            set
            {
                EventTimer0EndFrameID_ = value;
            }
        }

        /// <summary>
        /// Timer1End base node, the last timer triplet.
        /// </summary>
        public virtual Integer EventTimer1End
        {
            get
            {
                return EventTimer1End_;
            }
            set
            {
                EventTimer1End_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Timer1End.
        /// </summary>
        public virtual Integer EventTimer1EndTimestamp
        {
            get
            {
                return EventTimer1EndTimestamp_;
            }
            set
            {
                EventTimer1EndTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Timer1End, which closes the timer group.
        /// </summary>
        public virtual Integer EventTimer1EndFrameID
        {
            get
            {
                return EventTimer1EndFrameID_;
            }
            set
            {
                EventTimer1EndFrameID_ = value;
            }
        }

        /// <summary>
        /// Encoder events use Stopped and Restarted in place of Start and End, for Encoder0 and
        /// Encoder1. Each event is a base, Timestamp and FrameID triplet of Integer nodes.
        /// </summary>
        public virtual Integer EventEncoder0Stopped
        {
            get
            {
                // Same pass-through getter. A caller comparing Stopped and Restarted nodes has to
                // fetch both, since neither property refers to the other.
                return EventEncoder0Stopped_;
            }
            set
            {
                EventEncoder0Stopped_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Encoder0Stopped.
        /// </summary>
        public virtual Integer EventEncoder0StoppedTimestamp
        {
            get
            {
                return EventEncoder0StoppedTimestamp_;
            }
            set
            {
                EventEncoder0StoppedTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Encoder0Stopped.
        /// </summary>
        public virtual Integer EventEncoder0StoppedFrameID
        {
            get
            {
                return EventEncoder0StoppedFrameID_;
            }
            set
            {
                EventEncoder0StoppedFrameID_ = value;
            }
        }

        /// <summary>
        /// Encoder1Stopped base node, stored apart from the Encoder0 triplet.
        /// </summary>
        public virtual Integer EventEncoder1Stopped
        {
            get
            {
                return EventEncoder1Stopped_;
            }
            set
            {
                EventEncoder1Stopped_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Encoder1Stopped.
        /// </summary>
        public virtual Integer EventEncoder1StoppedTimestamp
        {
            get
            {
                return EventEncoder1StoppedTimestamp_;
            }
            set
            {
                EventEncoder1StoppedTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Encoder1Stopped.
        /// </summary>
        public virtual Integer EventEncoder1StoppedFrameID
        {
            get
            {
                return EventEncoder1StoppedFrameID_;
            }
            set
            {
                EventEncoder1StoppedFrameID_ = value;
            }
        }

        /// <summary>
        /// Restarted triplets follow for both encoders, in the same order as the Stopped ones.
        /// </summary>
        public virtual Integer EventEncoder0Restarted
        {
            get
            {
                return EventEncoder0Restarted_;
            }
            set
            {
                EventEncoder0Restarted_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Encoder0Restarted.
        /// </summary>
        public virtual Integer EventEncoder0RestartedTimestamp
        {
            get
            {
                return EventEncoder0RestartedTimestamp_;
            }
            set
            {
                EventEncoder0RestartedTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Encoder0Restarted.
        /// </summary>
        public virtual Integer EventEncoder0RestartedFrameID
        {
            get
            {
                return EventEncoder0RestartedFrameID_;
            }
            set
            {
                EventEncoder0RestartedFrameID_ = value;
            }
        }

        /// <summary>
        /// Encoder1Restarted base node.
        /// </summary>
        public virtual Integer EventEncoder1Restarted
        {
            get
            {
                return EventEncoder1Restarted_;
            }
            set
            {
                EventEncoder1Restarted_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Encoder1Restarted.
        /// </summary>
        public virtual Integer EventEncoder1RestartedTimestamp
        {
            get
            {
                return EventEncoder1RestartedTimestamp_;
            }
            set
            {
                EventEncoder1RestartedTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Encoder1Restarted, which ends the encoder group.
        /// </summary>
        public virtual Integer EventEncoder1RestartedFrameID
        {
            get
            {
                return EventEncoder1RestartedFrameID_;
            }
            set
            {
                EventEncoder1RestartedFrameID_ = value;
            }
        }

        /// <summary>
        /// Line events cover RisingEdge, FallingEdge and AnyEdge for Line0 and Line1. The AnyEdge
        /// nodes have their own fields and are not built from the rising or falling ones.
        /// </summary>
        public virtual Integer EventLine0RisingEdge
        {
            get
            {
                // The rising-edge getter returns only its own field. Nothing here combines edges
                // into one result.
                return EventLine0RisingEdge_;
            }
            set
            {
                EventLine0RisingEdge_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Line0RisingEdge.
        /// </summary>
        public virtual Integer EventLine0RisingEdgeTimestamp
        {
            get
            {
                return EventLine0RisingEdgeTimestamp_;
            }
            set
            {
                EventLine0RisingEdgeTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Line0RisingEdge.
        /// </summary>
        public virtual Integer EventLine0RisingEdgeFrameID
        {
            get
            {
                return EventLine0RisingEdgeFrameID_;
            }
            set
            {
                EventLine0RisingEdgeFrameID_ = value;
            }
        }

        /// <summary>
        /// Line1RisingEdge base node, kept apart from the Line0 triplet.
        /// </summary>
        public virtual Integer EventLine1RisingEdge
        {
            get
            {
                return EventLine1RisingEdge_;
            }
            set
            {
                EventLine1RisingEdge_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Line1RisingEdge.
        /// </summary>
        public virtual Integer EventLine1RisingEdgeTimestamp
        {
            get
            {
                return EventLine1RisingEdgeTimestamp_;
            }
            set
            {
                EventLine1RisingEdgeTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Line1RisingEdge.
        /// </summary>
        public virtual Integer EventLine1RisingEdgeFrameID
        {
            get
            {
                return EventLine1RisingEdgeFrameID_;
            }
            set
            {
                EventLine1RisingEdgeFrameID_ = value;
            }
        }

        /// <summary>
        /// FallingEdge triplets follow, in the same line order as the RisingEdge ones.
        /// </summary>
        public virtual Integer EventLine0FallingEdge
        {
            get
            {
                return EventLine0FallingEdge_;
            }
            set
            {
                EventLine0FallingEdge_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Line0FallingEdge.
        /// </summary>
        public virtual Integer EventLine0FallingEdgeTimestamp
        {
            get
            {
                return EventLine0FallingEdgeTimestamp_;
            }
            set
            {
                EventLine0FallingEdgeTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Line0FallingEdge.
        /// </summary>
        public virtual Integer EventLine0FallingEdgeFrameID
        {
            get
            {
                return EventLine0FallingEdgeFrameID_;
            }
            set
            {
                EventLine0FallingEdgeFrameID_ = value;
            }
        }

        /// <summary>
        /// Line1FallingEdge base node.
        /// </summary>
        public virtual Integer EventLine1FallingEdge
        {
            get
            {
                return EventLine1FallingEdge_;
            }
            set
            {
                EventLine1FallingEdge_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Line1FallingEdge.
        /// </summary>
        public virtual Integer EventLine1FallingEdgeTimestamp
        {
            get
            {
                return EventLine1FallingEdgeTimestamp_;
            }
            set
            {
                EventLine1FallingEdgeTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Line1FallingEdge.
        /// </summary>
        public virtual Integer EventLine1FallingEdgeFrameID
        {
            get
            {
                return EventLine1FallingEdgeFrameID_;
            }
            set
            {
                EventLine1FallingEdgeFrameID_ = value;
            }
        }

        /// <summary>
        /// The AnyEdge triplets come last among the line events. Assigning Line0RisingEdge or
        /// Line0FallingEdge does not change the node this property returns.
        /// </summary>
        public virtual Integer EventLine0AnyEdge
        {
            get
            {
                return EventLine0AnyEdge_;
            }
            set
            {
                EventLine0AnyEdge_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Line0AnyEdge.
        /// </summary>
        public virtual Integer EventLine0AnyEdgeTimestamp
        {
            get
            {
                return EventLine0AnyEdgeTimestamp_;
            }
            set
            {
                EventLine0AnyEdgeTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Line0AnyEdge.
        /// </summary>
        public virtual Integer EventLine0AnyEdgeFrameID
        {
            get
            {
                return EventLine0AnyEdgeFrameID_;
            }
            set
            {
                EventLine0AnyEdgeFrameID_ = value;
            }
        }

        /// <summary>
        /// Line1AnyEdge base node.
        /// </summary>
        public virtual Integer EventLine1AnyEdge
        {
            get
            {
                return EventLine1AnyEdge_;
            }
            set
            {
                EventLine1AnyEdge_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of Line1AnyEdge.
        /// </summary>
        public virtual Integer EventLine1AnyEdgeTimestamp
        {
            get
            {
                return EventLine1AnyEdgeTimestamp_;
            }
            set
            {
                EventLine1AnyEdgeTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of Line1AnyEdge, which closes the line group.
        /// </summary>
        public virtual Integer EventLine1AnyEdgeFrameID
        {
            get
            {
                return EventLine1AnyEdgeFrameID_;
            }
            set
            {
                EventLine1AnyEdgeFrameID_ = value;
            }
        }

        /// <summary>
        /// LinkTrigger0 and LinkTrigger1 follow the triplet layout. The index is part of the name
        /// and selects a distinct field.
        /// </summary>
        public virtual Integer EventLinkTrigger0
        {
            get
            {
                return EventLinkTrigger0_;
            }
            set
            {
                EventLinkTrigger0_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of EventLinkTrigger0.
        /// </summary>
        public virtual Integer EventLinkTrigger0Timestamp
        {
            get
            {
                return EventLinkTrigger0Timestamp_;
            }
            set
            {
                EventLinkTrigger0Timestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of EventLinkTrigger0.
        /// </summary>
        public virtual Integer EventLinkTrigger0FrameID
        {
            get
            {
                return EventLinkTrigger0FrameID_;
            }
            set
            {
                EventLinkTrigger0FrameID_ = value;
            }
        }

        /// <summary>
        /// EventLinkTrigger1 base node.
        /// </summary>
        public virtual Integer EventLinkTrigger1
        {
            get
            {
                return EventLinkTrigger1_;
            }
            set
            {
                EventLinkTrigger1_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of EventLinkTrigger1.
        /// </summary>
        public virtual Integer EventLinkTrigger1Timestamp
        {
            get
            {
                return EventLinkTrigger1Timestamp_;
            }
            set
            {
                EventLinkTrigger1Timestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of EventLinkTrigger1.
        /// </summary>
        public virtual Integer EventLinkTrigger1FrameID
        {
            get
            {
                return EventLinkTrigger1FrameID_;
            }
            set
            {
                EventLinkTrigger1FrameID_ = value;
            }
        }

        /// <summary>
        /// The EventActionLate triplet has no numbered variants and uses the same base, Timestamp
        /// and FrameID pattern.
        /// </summary>
        public virtual Integer EventActionLate
        {
            get
            {
                return EventActionLate_;
            }
            set
            {
                EventActionLate_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of EventActionLate.
        /// </summary>
        public virtual Integer EventActionLateTimestamp
        {
            get
            {
                return EventActionLateTimestamp_;
            }
            set
            {
                EventActionLateTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of EventActionLate.
        /// </summary>
        public virtual Integer EventActionLateFrameID
        {
            get
            {
                return EventActionLateFrameID_;
            }
            set
            {
                EventActionLateFrameID_ = value;
            }
        }

        /// <summary>
        /// The EventLinkSpeedChange triplet is the last of the Event properties. After it the
        /// property types start to vary.
        /// </summary>
        public virtual Integer EventLinkSpeedChange
        {
            get
            {
                return EventLinkSpeedChange_;
            }
            set
            {
                EventLinkSpeedChange_ = value;
            }
        }

        /// <summary>
        /// Timestamp partner of EventLinkSpeedChange.
        /// </summary>
        public virtual Integer EventLinkSpeedChangeTimestamp
        {
            get
            {
                return EventLinkSpeedChangeTimestamp_;
            }
            set
            {
                EventLinkSpeedChangeTimestamp_ = value;
            }
        }

        /// <summary>
        /// FrameID partner of EventLinkSpeedChange.
        /// </summary>
        public virtual Integer EventLinkSpeedChangeFrameID
        {
            get
            {
                return EventLinkSpeedChangeFrameID_;
            }
            set
            {
                EventLinkSpeedChangeFrameID_ = value;
            }
        }

        /// <summary>
        /// UserSetDefault returns an Enumeration reference rather than an Integer. Code that stores
        /// these properties in a shared collection or casts them has to allow for the differing
        /// node types from here on.
        /// </summary>
        public virtual Enumeration UserSetDefault
        {
            get
            {
                return UserSetDefault_;
            }
            set
            {
                UserSetDefault_ = value;
            }
        }

        /// <summary>
        /// SequencerSetActive is an Integer node with its own field. It is not linked to
        /// EventSequencerSetChange above, even though the names are close.
        /// </summary>
        public virtual Integer SequencerSetActive
        {
            get
            {
                return SequencerSetActive_;
            }
            set
            {
                SequencerSetActive_ = value;
            }
        }

        /// <summary>
        /// FileAccessBuffer is typed Register. It is one of two Register properties here, the other
        /// being ChunkInferenceBoundingBoxResult.
        /// </summary>
        public virtual Register FileAccessBuffer
        {
            get
            {
                return FileAccessBuffer_;
            }
            set
            {
                FileAccessBuffer_ = value;
            }
        }

        /// <summary>
        /// The Transfer properties mix types: Enumeration for the selectors, trigger settings and
        /// component choice, Integer for TransferBurstCount and TransferStreamChannel, three
        /// Command nodes and one BoolNode.
        /// </summary>
        public virtual Enumeration TransferSelector
        {
            get
            {
                // Getting a selector returns its node only. Setting TransferSelector here changes
                // which node object this property holds, not the selection on any other property.
                return TransferSelector_;
            }
            set
            {
                TransferSelector_ = value;
            }
        }

        /// <summary>
        /// TransferBurstCount holds an Integer node. The setter does no range check on the node or
        /// its value.
        /// </summary>
        public virtual Integer TransferBurstCount
        {
            get
            {
                return TransferBurstCount_;
            }
            set
            {
                TransferBurstCount_ = value;
            }
        }

        /// <summary>
        /// A Command property. The getter only returns the node object, so reading TransferAbort
        /// does not run anything, and nothing in either accessor executes the command.
        /// </summary>
        public virtual Command TransferAbort
        {
            get
            {
                return TransferAbort_;
            }
            set
            {
                TransferAbort_ = value;
            }
        }

        /// <summary>
        /// TransferPause is a Command node stored like TransferAbort. A get has no side effect.
        /// </summary>
        public virtual Command TransferPause
        {
            get
            {
                return TransferPause_;
            }
            set
            {
                TransferPause_ = value;
            }
        }

        /// <summary>
        /// TransferResume is the third Transfer Command. It is independent of TransferPause, so the
        /// order of assignments between them has no effect here.
        /// </summary>
        public virtual Command TransferResume
        {
            get
            {
                return TransferResume_;
            }
            set
            {
                TransferResume_ = value;
            }
        }

        /// <summary>
        /// Four TransferTrigger Enumeration nodes follow: selector, mode, source and activation.
        /// Each has its own field, with no cross-checks between them.
        /// </summary>
        public virtual Enumeration TransferTriggerSelector
        {
            get
            {
                return TransferTriggerSelector_;
            }
            set
            {
                TransferTriggerSelector_ = value;
            }
        }

        /// <summary>
        /// TransferTriggerMode node. Storing it does not touch TransferTriggerSelector.
        /// </summary>
        public virtual Enumeration TransferTriggerMode
        {
            get
            {
                return TransferTriggerMode_;
            }
            set
            {
                TransferTriggerMode_ = value;
            }
        }

        /// <summary>
        /// TransferTriggerSource node.
        /// </summary>
        public virtual Enumeration TransferTriggerSource
        {
            get
            {
                return TransferTriggerSource_;
            }
            set
            {
                TransferTriggerSource_ = value;
            }
        }

        /// <summary>
        /// TransferTriggerActivation node, the last of the trigger settings.
        /// </summary>
        public virtual Enumeration TransferTriggerActivation
        {
            get
            {
                return TransferTriggerActivation_;
            }
            set
            {
                TransferTriggerActivation_ = value;
            }
        }

        /// <summary>
        /// TransferStatusSelector is an Enumeration stored separately from TransferStatus below.
        /// </summary>
        public virtual Enumeration TransferStatusSelector
        {
            get
            {
                return TransferStatusSelector_;
            }
            set
            {
                TransferStatusSelector_ = value;
            }
        }

        /// <summary>
        /// TransferStatus is a BoolNode. What TransferStatusSelector holds has no effect on which
        /// node this getter returns.
        /// </summary>
        public virtual BoolNode TransferStatus
        {
            get
            {
                return TransferStatus_;
            }
            set
            {
                TransferStatus_ = value;
            }
        }

        /// <summary>
        /// TransferComponentSelector is an Enumeration node.
        /// </summary>
        public virtual Enumeration TransferComponentSelector
        {
            get
            {
                return TransferComponentSelector_;
            }
            set
            {
                TransferComponentSelector_ = value;
            }
        }

        /// <summary>
        /// TransferStreamChannel is an Integer node and the last of the Transfer properties.
        /// </summary>
        public virtual Integer TransferStreamChannel
        {
            get
            {
                return TransferStreamChannel_;
            }
            set
            {
                TransferStreamChannel_ = value;
            }
        }

        /// <summary>
        /// The Scan3d properties pair Enumeration selectors and settings with Float values, such as
        /// the axis limits, transform value and reference value below.
        /// </summary>
        public virtual Enumeration Scan3dDistanceUnit
        {
            get
            {
                return Scan3dDistanceUnit_;
            }
            set
            {
                Scan3dDistanceUnit_ = value;
            }
        }

        /// <summary>
        /// Scan3dCoordinateSystem node. It is independent of Scan3dCoordinateSystemReference
        /// further down.
        /// </summary>
        public virtual Enumeration Scan3dCoordinateSystem
        {
            get
            {
                return Scan3dCoordinateSystem_;
            }
            set
            {
                Scan3dCoordinateSystem_ = value;
            }
        }

        /// <summary>
        /// Scan3dOutputMode node.
        /// </summary>
        public virtual Enumeration Scan3dOutputMode
        {
            get
            {
                return Scan3dOutputMode_;
            }
            set
            {
                Scan3dOutputMode_ = value;
            }
        }

        /// <summary>
        /// Scan3dCoordinateSystemReference node. It has its own field despite sharing a prefix with
        /// Scan3dCoordinateSystem.
        /// </summary>
        public virtual Enumeration Scan3dCoordinateSystemReference
        {
            get
            {
                return Scan3dCoordinateSystemReference_;
            }
            set
            {
                Scan3dCoordinateSystemReference_ = value;
            }
        }

        /// <summary>
        /// Scan3dCoordinateSelector node.
        /// </summary>
        public virtual Enumeration Scan3dCoordinateSelector
        {
            get
            {
                return Scan3dCoordinateSelector_;
            }
            set
            {
                Scan3dCoordinateSelector_ = value;
            }
        }

        /// <summary>
        /// Scan3dAxisMin and Scan3dAxisMax are stored in separate fields. Neither accessor compares
        /// them, so whatever pair of Float nodes is assigned comes back as given.
        /// </summary>
        public virtual Float Scan3dAxisMin
        {
            get
            {
                return Scan3dAxisMin_;
            }
            set
            {
                Scan3dAxisMin_ = value;
            }
        }

        /// <summary>
        /// Scan3dAxisMax is the Float partner of Scan3dAxisMin.
        /// </summary>
        public virtual Float Scan3dAxisMax
        {
            get
            {
                return Scan3dAxisMax_;
            }
            set
            {
                Scan3dAxisMax_ = value;
            }
        }

        /// <summary>
        /// Scan3dCoordinateTransformSelector is an Enumeration node. It is paired by name with the
        /// Float Scan3dTransformValue below.
        /// </summary>
        public virtual Enumeration Scan3dCoordinateTransformSelector
        {
            get
            {
                return Scan3dCoordinateTransformSelector_;
            }
            set
            {
                Scan3dCoordinateTransformSelector_ = value;
            }
        }

        /// <summary>
        /// Scan3dTransformValue is a Float node. Setting it does not consult the transform
        /// selector.
        /// </summary>
        public virtual Float Scan3dTransformValue
        {
            get
            {
                return Scan3dTransformValue_;
            }
            set
            {
                Scan3dTransformValue_ = value;
            }
        }

        /// <summary>
        /// Scan3dCoordinateReferenceSelector is an Enumeration node, paired by name with the Float
        /// value below.
        /// </summary>
        public virtual Enumeration Scan3dCoordinateReferenceSelector
        {
            get
            {
                return Scan3dCoordinateReferenceSelector_;
            }
            set
            {
                Scan3dCoordinateReferenceSelector_ = value;
            }
        }

        /// <summary>
        /// Scan3dCoordinateReferenceValue is a Float node, the last of the Scan3d block.
        /// </summary>
        public virtual Float Scan3dCoordinateReferenceValue
        {
            get
            {
                return Scan3dCoordinateReferenceValue_;
            }
            set
            {
                Scan3dCoordinateReferenceValue_ = value;
            }
        }

        /// <summary>
        /// The Chunk properties begin. ChunkPartSelector is an Integer, while most Chunk selectors
        /// here are Enumeration; ChunkScanLineSelector is the other Integer one.
        /// </summary>
        public virtual Integer ChunkPartSelector
        {
            get
            {
                return ChunkPartSelector_;
            }
            set
            {
                ChunkPartSelector_ = value;
            }
        }

        /// <summary>
        /// ChunkImageComponent is an Enumeration node.
        /// </summary>
        public virtual Enumeration ChunkImageComponent
        {
            get
            {
                return ChunkImageComponent_;
            }
            set
            {
                ChunkImageComponent_ = value;
            }
        }

        /// <summary>
        /// ChunkPixelDynamicRangeMin and ChunkPixelDynamicRangeMax are separate Integer nodes. No
        /// ordering between them is applied in these accessors.
        /// </summary>
        public virtual Integer ChunkPixelDynamicRangeMin
        {
            get
            {
                return ChunkPixelDynamicRangeMin_;
            }
            set
            {
                ChunkPixelDynamicRangeMin_ = value;
            }
        }

        /// <summary>
        /// ChunkPixelDynamicRangeMax is the upper partner of the Min node above.
        /// </summary>
        public virtual Integer ChunkPixelDynamicRangeMax
        {
            get
            {
                return ChunkPixelDynamicRangeMax_;
            }
            set
            {
                ChunkPixelDynamicRangeMax_ = value;
            }
        }

        /// <summary>
        /// ChunkTimestampLatchValue is an Integer node.
        /// </summary>
        public virtual Integer ChunkTimestampLatchValue
        {
            get
            {
                return ChunkTimestampLatchValue_;
            }
            set
            {
                ChunkTimestampLatchValue_ = value;
            }
        }

        /// <summary>
        /// ChunkCounterSelector is an Enumeration paired by name with the Integer ChunkCounterValue
        /// below.
        /// </summary>
        public virtual Enumeration ChunkCounterSelector
        {
            get
            {
                return ChunkCounterSelector_;
            }
            set
            {
                ChunkCounterSelector_ = value;
            }
        }

        /// <summary>
        /// ChunkCounterValue is typed Integer, while the matching ChunkTimerValue is Float. Code
        /// that handles both has to expect different node types.
        /// </summary>
        public virtual Integer ChunkCounterValue
        {
            get
            {
                return ChunkCounterValue_;
            }
            set
            {
                ChunkCounterValue_ = value;
            }
        }

        /// <summary>
        /// ChunkTimerSelector is an Enumeration node.
        /// </summary>
        public virtual Enumeration ChunkTimerSelector
        {
            get
            {
                return ChunkTimerSelector_;
            }
            set
            {
                ChunkTimerSelector_ = value;
            }
        }

        /// <summary>
        /// ChunkTimerValue is a Float node, unlike the Integer counter value.
        /// </summary>
        public virtual Float ChunkTimerValue
        {
            get
            {
                return ChunkTimerValue_;
            }
            set
            {
                ChunkTimerValue_ = value;
            }
        }

        /// <summary>
        /// ChunkEncoderSelector is an Enumeration node.
        /// </summary>
        public virtual Enumeration ChunkEncoderSelector
        {
            get
            {
                return ChunkEncoderSelector_;
            }
            set
            {
                ChunkEncoderSelector_ = value;
            }
        }

        /// <summary>
        /// ChunkScanLineSelector is an Integer node rather than an Enumeration.
        /// </summary>
        public virtual Integer ChunkScanLineSelector
        {
            get
            {
                return ChunkScanLineSelector_;
            }
            set
            {
                ChunkScanLineSelector_ = value;
            }
        }

        /// <summary>
        /// ChunkEncoderValue is an Integer node.
        /// </summary>
        public virtual Integer ChunkEncoderValue
        {
            get
            {
                return ChunkEncoderValue_;
            }
            set
            {
                ChunkEncoderValue_ = value;
            }
        }

        /// <summary>
        /// ChunkEncoderStatus is an Enumeration node.
        /// </summary>
        public virtual Enumeration ChunkEncoderStatus
        {
            get
            {
                return ChunkEncoderStatus_;
            }
            set
            {
                ChunkEncoderStatus_ = value;
            }
        }

        /// <summary>
        /// ChunkExposureTimeSelector is an Enumeration node.
        /// </summary>
        public virtual Enumeration ChunkExposureTimeSelector
        {
            get
            {
                return ChunkExposureTimeSelector_;
            }
            set
            {
                ChunkExposureTimeSelector_ = value;
            }
        }

        /// <summary>
        /// ChunkLinePitch is an Integer node.
        /// </summary>
        public virtual Integer ChunkLinePitch
        {
            get
            {
                return ChunkLinePitch_;
            }
            set
            {
                ChunkLinePitch_ = value;
            }
        }

        /// <summary>
        /// ChunkSourceID is an Enumeration node, although its name ends in ID.
        /// </summary>
        public virtual Enumeration ChunkSourceID
        {
            get
            {
                return ChunkSourceID_;
            }
            set
            {
                ChunkSourceID_ = value;
            }
        }

        /// <summary>
        /// ChunkRegionID is also an Enumeration node.
        /// </summary>
        public virtual Enumeration ChunkRegionID
        {
            get
            {
                return ChunkRegionID_;
            }
            set
            {
                ChunkRegionID_ = value;
            }
        }

        /// <summary>
        /// ChunkTransferBlockID is an Integer node.
        /// </summary>
        public virtual Integer ChunkTransferBlockID
        {
            get
            {
                return ChunkTransferBlockID_;
            }
            set
            {
                ChunkTransferBlockID_ = value;
            }
        }

        /// <summary>
        /// ChunkTransferStreamID is an Enumeration node, while the block ID above is an Integer.
        /// </summary>
        public virtual Enumeration ChunkTransferStreamID
        {
            get
            {
                return ChunkTransferStreamID_;
            }
            set
            {
                ChunkTransferStreamID_ = value;
            }
        }

        /// <summary>
        /// ChunkTransferQueueCurrentBlockCount is an Integer node.
        /// </summary>
        public virtual Integer ChunkTransferQueueCurrentBlockCount
        {
            get
            {
                return ChunkTransferQueueCurrentBlockCount_;
            }
            set
            {
                ChunkTransferQueueCurrentBlockCount_ = value;
            }
        }

        /// <summary>
        /// ChunkStreamChannelID is an Integer node.
        /// </summary>
        public virtual Integer ChunkStreamChannelID
        {
            get
            {
                return ChunkStreamChannelID_;
            }
            set
            {
                ChunkStreamChannelID_ = value;
            }
        }

        /// <summary>
        /// The ChunkScan3d properties mirror many Scan3d names but keep their own fields.
        /// Scan3dAxisMin and ChunkScan3dAxisMin, for example, can hold different nodes.
        /// </summary>
        public virtual Enumeration ChunkScan3dDistanceUnit
        {
            get
            {
                return ChunkScan3dDistanceUnit_;
            }
            set
            {
                ChunkScan3dDistanceUnit_ = value;
            }
        }

        /// <summary>
        /// ChunkScan3dOutputMode node.
        /// </summary>
        public virtual Enumeration ChunkScan3dOutputMode
        {
            get
            {
                return ChunkScan3dOutputMode_;
            }
            set
            {
                ChunkScan3dOutputMode_ = value;
            }
        }

        /// <summary>
        /// ChunkScan3dCoordinateSystem node.
        /// </summary>
        public virtual Enumeration ChunkScan3dCoordinateSystem
        {
            get
            {
                return ChunkScan3dCoordinateSystem_;
            }
            set
            {
                ChunkScan3dCoordinateSystem_ = value;
            }
        }

        /// <summary>
        /// ChunkScan3dCoordinateSystemReference node.
        /// </summary>
        public virtual Enumeration ChunkScan3dCoordinateSystemReference
        {
            get
            {
                return ChunkScan3dCoordinateSystemReference_;
            }
            set
            {
                ChunkScan3dCoordinateSystemReference_ = value;
            }
        }

        /// <summary>
        /// ChunkScan3dCoordinateSelector node.
        /// </summary>
        public virtual Enumeration ChunkScan3dCoordinateSelector
        {
            get
            {
                return ChunkScan3dCoordinateSelector_;
            }
            set
            {
                ChunkScan3dCoordinateSelector_ = value;
            }
        }

        /// <summary>
        /// ChunkScan3dCoordinateScale is a Float node, with no Scan3d counterpart in this class.
        /// </summary>
        public virtual Float ChunkScan3dCoordinateScale
        {
            get
            {
                return ChunkScan3dCoordinateScale_;
            }
            set
            {
                ChunkScan3dCoordinateScale_ = value;
            }
        }

        /// <summary>
        /// ChunkScan3dCoordinateOffset is a Float node.
        /// </summary>
        public virtual Float ChunkScan3dCoordinateOffset
        {
            get
            {
                return ChunkScan3dCoordinateOffset_;
            }
            set
            {
                ChunkScan3dCoordinateOffset_ = value;
            }
        }

        /// <summary>
        /// ChunkScan3dInvalidDataFlag is a BoolNode paired by name with the Float InvalidDataValue
        /// below. The two are stored and returned independently.
        /// </summary>
        public virtual BoolNode ChunkScan3dInvalidDataFlag
        {
            get
            {
                return ChunkScan3dInvalidDataFlag_;
            }
            set
            {
                ChunkScan3dInvalidDataFlag_ = value;
            }
        }

        /// <summary>
        /// ChunkScan3dInvalidDataValue is a Float node.
        /// </summary>
        public virtual Float ChunkScan3dInvalidDataValue
        {
            get
            {
                return ChunkScan3dInvalidDataValue_;
            }
            set
            {
                ChunkScan3dInvalidDataValue_ = value;
            }
        }

        /// <summary>
        /// ChunkScan3dAxisMin is a Float node, separate from ChunkScan3dAxisMax.
        /// </summary>
        public virtual Float ChunkScan3dAxisMin
        {
            get
            {
                return ChunkScan3dAxisMin_;
            }
            set
            {
                ChunkScan3dAxisMin_ = value;
            }
        }

        /// <summary>
        /// ChunkScan3dAxisMax is a Float node.
        /// </summary>
        public virtual Float ChunkScan3dAxisMax
        {
            get
            {
                return ChunkScan3dAxisMax_;
            }
            set
            {
                ChunkScan3dAxisMax_ = value;
            }
        }

        /// <summary>
        /// ChunkScan3dCoordinateTransformSelector is an Enumeration node.
        /// </summary>
        public virtual Enumeration ChunkScan3dCoordinateTransformSelector
        {
            get
            {
                return ChunkScan3dCoordinateTransformSelector_;
            }
            set
            {
                ChunkScan3dCoordinateTransformSelector_ = value;
            }
        }

        /// <summary>
        /// ChunkScan3dTransformValue is a Float node.
        /// </summary>
        public virtual Float ChunkScan3dTransformValue
        {
            get
            {
                return ChunkScan3dTransformValue_;
            }
            set
            {
                ChunkScan3dTransformValue_ = value;
            }
        }

        /// <summary>
        /// ChunkScan3dCoordinateReferenceSelector is an Enumeration node.
        /// </summary>
        public virtual Enumeration ChunkScan3dCoordinateReferenceSelector
        {
            get
            {
                return ChunkScan3dCoordinateReferenceSelector_;
            }
            set
            {
                ChunkScan3dCoordinateReferenceSelector_ = value;
            }
        }

        /// <summary>
        /// ChunkScan3dCoordinateReferenceValue is a Float node.
        /// </summary>
        public virtual Float ChunkScan3dCoordinateReferenceValue
        {
            get
            {
                return ChunkScan3dCoordinateReferenceValue_;
            }
            set
            {
                ChunkScan3dCoordinateReferenceValue_ = value;
            }
        }

        /// <summary>
        /// ChunkScan3dFocalLength, ChunkScan3dBaseline and the two principal-point properties are
        /// all Float nodes with independent storage.
        /// </summary>
        public virtual Float ChunkScan3dFocalLength
        {
            get
            {
                return ChunkScan3dFocalLength_;
            }
            set
            {
                ChunkScan3dFocalLength_ = value;
            }
        }

        public virtual Float ChunkScan3dBaseline
        {
            get
            {
                return ChunkScan3dBaseline_;
            }
            set
            {
                ChunkScan3dBaseline_ = value;
            }
        }

        /// <summary>
        /// ChunkScan3dPrincipalPointU is stored apart from its V partner.
        /// </summary>
        public virtual Float ChunkScan3dPrincipalPointU
        {
            get
            {
                return ChunkScan3dPrincipalPointU_;
            }
            set
            {
                ChunkScan3dPrincipalPointU_ = value;
            }
        }

        public virtual Float ChunkScan3dPrincipalPointV
        {
            get
            {
                return ChunkScan3dPrincipalPointV_;
            }
            set
            {
                ChunkScan3dPrincipalPointV_ = value;
            }
        }

        /// <summary>
        /// ChunkStereoWidth and ChunkStereoHeight are separate Integer nodes.
        /// </summary>
        public virtual Integer ChunkStereoWidth
        {
            get
            {
                return ChunkStereoWidth_;
            }
            set
            {
                ChunkStereoWidth_ = value;
            }
        }

        public virtual Integer ChunkStereoHeight
        {
            get
            {
                return ChunkStereoHeight_;
            }
            set
            {
                ChunkStereoHeight_ = value;
            }
        }

        /// <summary>
        /// ChunkMinZ and ChunkMaxZ are separate Float nodes, with no comparison between them here.
        /// </summary>
        public virtual Float ChunkMinZ
        {
            get
            {
                return ChunkMinZ_;
            }
            set
            {
                ChunkMinZ_ = value;
            }
        }

        public virtual Float ChunkMaxZ
        {
            get
            {
                return ChunkMaxZ_;
            }
            set
            {
                ChunkMaxZ_ = value;
            }
        }

        /// <summary>
        /// ChunkSmallPenalty, ChunkLargePenalty and ChunkUniquenessRatio are Integer nodes, each in
        /// its own field.
        /// </summary>
        public virtual Integer ChunkSmallPenalty
        {
            get
            {
                return ChunkSmallPenalty_;
            }
            set
            {
                ChunkSmallPenalty_ = value;
            }
        }

        public virtual Integer ChunkLargePenalty
        {
            get
            {
                return ChunkLargePenalty_;
            }
            set
            {
                ChunkLargePenalty_ = value;
            }
        }

        public virtual Integer ChunkUniquenessRatio
        {
            get
            {
                return ChunkUniquenessRatio_;
            }
            set
            {
                ChunkUniquenessRatio_ = value;
            }
        }

        /// <summary>
        /// DeviceTapGeometry is an Enumeration node.
        /// </summary>
        public virtual Enumeration DeviceTapGeometry
        {
            get
            {
                return DeviceTapGeometry_;
            }
            set
            {
                DeviceTapGeometry_ = value;
            }
        }

        /// <summary>
        /// The Gev properties mix Enumeration, Integer and BoolNode types.
        /// </summary>
        public virtual Enumeration GevCurrentPhysicalLinkConfiguration
        {
            get
            {
                return GevCurrentPhysicalLinkConfiguration_;
            }
            set
            {
                GevCurrentPhysicalLinkConfiguration_ = value;
            }
        }

        /// <summary>
        /// GevActiveLinkCount is an Integer node.
        /// </summary>
        public virtual Integer GevActiveLinkCount
        {
            get
            {
                return GevActiveLinkCount_;
            }
            set
            {
                GevActiveLinkCount_ = value;
            }
        }

        /// <summary>
        /// GevPAUSEFrameTransmission is a BoolNode.
        /// </summary>
        public virtual BoolNode GevPAUSEFrameTransmission
        {
            get
            {
                return GevPAUSEFrameTransmission_;
            }
            set
            {
                GevPAUSEFrameTransmission_ = value;
            }
        }

        /// <summary>
        /// GevIPConfigurationStatus is an Enumeration node.
        /// </summary>
        public virtual Enumeration GevIPConfigurationStatus
        {
            get
            {
                return GevIPConfigurationStatus_;
            }
            set
            {
                GevIPConfigurationStatus_ = value;
            }
        }

        /// <summary>
        /// GevDiscoveryAckDelay is an Integer node.
        /// </summary>
        public virtual Integer GevDiscoveryAckDelay
        {
            get
            {
                return GevDiscoveryAckDelay_;
            }
            set
            {
                GevDiscoveryAckDelay_ = value;
            }
        }

        /// <summary>
        /// GevPrimaryApplicationSwitchoverKey is an Integer node, stored like the others with no
        /// masking.
        /// </summary>
        public virtual Integer GevPrimaryApplicationSwitchoverKey
        {
            get
            {
                return GevPrimaryApplicationSwitchoverKey_;
            }
            set
            {
                GevPrimaryApplicationSwitchoverKey_ = value;
            }
        }

        /// <summary>
        /// GevGVSPExtendedIDMode is an Enumeration node.
        /// </summary>
        public virtual Enumeration GevGVSPExtendedIDMode
        {
            get
            {
                return GevGVSPExtendedIDMode_;
            }
            set
            {
                GevGVSPExtendedIDMode_ = value;
            }
        }

        /// <summary>
        /// GevPrimaryApplicationSocket is an Integer node.
        /// </summary>
        public virtual Integer GevPrimaryApplicationSocket
        {
            get
            {
                return GevPrimaryApplicationSocket_;
            }
            set
            {
                GevPrimaryApplicationSocket_ = value;
            }
        }

        /// <summary>
        /// GevPrimaryApplicationIPAddress is typed Integer. Only the node reference is kept, and no
        /// text form of the address is produced here.
        /// </summary>
        public virtual Integer GevPrimaryApplicationIPAddress
        {
            get
            {
                return GevPrimaryApplicationIPAddress_;
            }
            set
            {
                GevPrimaryApplicationIPAddress_ = value;
            }
        }

        /// <summary>
        /// GevSCCFGPacketResendDestination and GevSCCFGAllInTransmission are separate BoolNode
        /// properties.
        /// </summary>
        public virtual BoolNode GevSCCFGPacketResendDestination
        {
            get
            {
                return GevSCCFGPacketResendDestination_;
            }
            set
            {
                GevSCCFGPacketResendDestination_ = value;
            }
        }

        public virtual BoolNode GevSCCFGAllInTransmission
        {
            get
            {
                return GevSCCFGAllInTransmission_;
            }
            set
            {
                GevSCCFGAllInTransmission_ = value;
            }
        }

        /// <summary>
        /// GevSCZoneCount and GevSCZoneDirectionAll are Integer nodes, each in its own field.
        /// </summary>
        public virtual Integer GevSCZoneCount
        {
            get
            {
                return GevSCZoneCount_;
            }
            set
            {
                GevSCZoneCount_ = value;
            }
        }

        public virtual Integer GevSCZoneDirectionAll
        {
            get
            {
                return GevSCZoneDirectionAll_;
            }
            set
            {
                GevSCZoneDirectionAll_ = value;
            }
        }

        /// <summary>
        /// GevSCZoneConfigurationLock is a BoolNode.
        /// </summary>
        public virtual BoolNode GevSCZoneConfigurationLock
        {
            get
            {
                return GevSCZoneConfigurationLock_;
            }
            set
            {
                GevSCZoneConfigurationLock_ = value;
            }
        }

        /// <summary>
        /// The names beginning with a lower-case a are used as they stand.
        /// aPAUSEMACCtrlFramesTransmitted and aPAUSEMACCtrlFramesReceived are separate Integer
        /// nodes.
        /// </summary>
        public virtual Integer aPAUSEMACCtrlFramesTransmitted
        {
            get
            {
                return aPAUSEMACCtrlFramesTransmitted_;
            }
            set
            {
                aPAUSEMACCtrlFramesTransmitted_ = value;
            }
        }

        public virtual Integer aPAUSEMACCtrlFramesReceived
        {
            get
            {
                return aPAUSEMACCtrlFramesReceived_;
            }
            set
            {
                aPAUSEMACCtrlFramesReceived_ = value;
            }
        }

        /// <summary>
        /// ClConfiguration is an Enumeration node.
        /// </summary>
        public virtual Enumeration ClConfiguration
        {
            get
            {
                return ClConfiguration_;
            }
            set
            {
                ClConfiguration_ = value;
            }
        }

        /// <summary>
        /// ClTimeSlotsCount is typed Enumeration even though its name ends in Count.
        /// </summary>
        public virtual Enumeration ClTimeSlotsCount
        {
            get
            {
                return ClTimeSlotsCount_;
            }
            set
            {
                ClTimeSlotsCount_ = value;
            }
        }

        /// <summary>
        /// The Cxp properties start with three Enumeration link-configuration nodes: status,
        /// preferred and current.
        /// </summary>
        public virtual Enumeration CxpLinkConfigurationStatus
        {
            get
            {
                return CxpLinkConfigurationStatus_;
            }
            set
            {
                CxpLinkConfigurationStatus_ = value;
            }
        }

        public virtual Enumeration CxpLinkConfigurationPreferred
        {
            get
            {
                return CxpLinkConfigurationPreferred_;
            }
            set
            {
                CxpLinkConfigurationPreferred_ = value;
            }
        }

        public virtual Enumeration CxpLinkConfiguration
        {
            get
            {
                return CxpLinkConfiguration_;
            }
            set
            {
                CxpLinkConfiguration_ = value;
            }
        }

        /// <summary>
        /// CxpConnectionSelector is an Integer node.
        /// </summary>
        public virtual Integer CxpConnectionSelector
        {
            get
            {
                return CxpConnectionSelector_;
            }
            set
            {
                CxpConnectionSelector_ = value;
            }
        }

        /// <summary>
        /// CxpConnectionTestMode is an Enumeration node, with two Integer count nodes after it.
        /// </summary>
        public virtual Enumeration CxpConnectionTestMode
        {
            get
            {
                return CxpConnectionTestMode_;
            }
            set
            {
                CxpConnectionTestMode_ = value;
            }
        }

        public virtual Integer CxpConnectionTestErrorCount
        {
            get
            {
                return CxpConnectionTestErrorCount_;
            }
            set
            {
                CxpConnectionTestErrorCount_ = value;
            }
        }

        public virtual Integer CxpConnectionTestPacketCount
        {
            get
            {
                return CxpConnectionTestPacketCount_;
            }
            set
            {
                CxpConnectionTestPacketCount_ = value;
            }
        }

        /// <summary>
        /// CxpPoCxpAuto, CxpPoCxpTurnOff and CxpPoCxpTripReset are Command nodes. Getting them does
        /// not execute anything.
        /// </summary>
        public virtual Command CxpPoCxpAuto
        {
            get
            {
                return CxpPoCxpAuto_;
            }
            set
            {
                CxpPoCxpAuto_ = value;
            }
        }

        public virtual Command CxpPoCxpTurnOff
        {
            get
            {
                return CxpPoCxpTurnOff_;
            }
            set
            {
                CxpPoCxpTurnOff_ = value;
            }
        }

        public virtual Command CxpPoCxpTripReset
        {
            get
            {
                return CxpPoCxpTripReset_;
            }
            set
            {
                CxpPoCxpTripReset_ = value;
            }
        }

        /// <summary>
        /// CxpPoCxpStatus is an Enumeration node.
        /// </summary>
        public virtual Enumeration CxpPoCxpStatus
        {
            get
            {
                return CxpPoCxpStatus_;
            }
            set
            {
                CxpPoCxpStatus_ = value;
            }
        }

        /// <summary>
        /// ChunkInferenceFrameId uses a lower-case d, unlike the FrameID event properties. Code
        /// that looks properties up by name has to match it exactly.
        /// </summary>
        public virtual Integer ChunkInferenceFrameId
        {
            get
            {
                return ChunkInferenceFrameId_;
            }
            set
            {
                ChunkInferenceFrameId_ = value;
            }
        }

        /// <summary>
        /// ChunkInferenceResult is an Integer node.
        /// </summary>
        public virtual Integer ChunkInferenceResult
        {
            get
            {
                return ChunkInferenceResult_;
            }
            set
            {
                ChunkInferenceResult_ = value;
            }
        }

        /// <summary>
        /// ChunkInferenceConfidence is a Float node.
        /// </summary>
        public virtual Float ChunkInferenceConfidence
        {
            get
            {
                return ChunkInferenceConfidence_;
            }
            set
            {
                ChunkInferenceConfidence_ = value;
            }
        }

        /// <summary>
        /// ChunkInferenceBoundingBoxResult is the second Register property.
        /// </summary>
        public virtual Register ChunkInferenceBoundingBoxResult
        {
            get
            {
                return ChunkInferenceBoundingBoxResult_;
            }
            set
            {
                ChunkInferenceBoundingBoxResult_ = value;
            }
        }

        /// <summary>
        /// Standard and Revision are Integer nodes.
        /// </summary>
        public virtual Integer Standard
        {
            get
            {
                return Standard_;
            }
            set
            {
                Standard_ = value;
            }
        }

        public virtual Integer Revision
        {
            get
            {
                return Revision_;
            }
            set
            {
                Revision_ = value;
            }
        }

        /// <summary>
        /// The Xml properties are all typed Integer, including XmlUrlAddress.
        /// </summary>
        public virtual Integer XmlManifestSize
        {
            get
            {
                return XmlManifestSize_;
            }
            set
            {
                XmlManifestSize_ = value;
            }
        }

        public virtual Integer XmlManifestSelector
        {
            get
            {
                return XmlManifestSelector_;
            }
            set
            {
                XmlManifestSelector_ = value;
            }
        }

        public virtual Integer XmlVersion
        {
            get
            {
                return XmlVersion_;
            }
            set
            {
                XmlVersion_ = value;
            }
        }

        public virtual Integer XmlSchemeVersion
        {
            get
            {
                return XmlSchemeVersion_;
            }
            set
            {
                XmlSchemeVersion_ = value;
            }
        }

        public virtual Integer XmlUrlAddress
        {
            get
            {
                return XmlUrlAddress_;
            }
            set
            {
                XmlUrlAddress_ = value;
            }
        }

        /// <summary>
        /// Iidc2Address is an Integer node.
        /// </summary>
        public virtual Integer Iidc2Address
        {
            get
            {
                return Iidc2Address_;
            }
            set
            {
                Iidc2Address_ = value;
            }
        }

        /// <summary>
        /// ConnectionReset is typed Integer, not Command. A caller cannot treat it like the Command
        /// properties above.
        /// </summary>
        public virtual Integer ConnectionReset
        {
            get
            {
                return ConnectionReset_;
            }
            set
            {
                ConnectionReset_ = value;
            }
        }

        /// <summary>
        /// DeviceConnectionID and MasterHostConnectionID are separate Integer nodes.
        /// </summary>
        public virtual Integer DeviceConnectionID
        {
            get
            {
                return DeviceConnectionID_;
            }
            set
            {
                DeviceConnectionID_ = value;
            }
        }

        public virtual Integer MasterHostConnectionID
        {
            get
            {
                return MasterHostConnectionID_;
            }
            set
            {
                MasterHostConnectionID_ = value;
            }
        }

        /// <summary>
        /// ControlPacketSizeMax and StreamPacketSizeMax are Integer nodes with no limit applied in
        /// these accessors.
        /// </summary>
        public virtual Integer ControlPacketSizeMax
        {
            get
            {
                return ControlPacketSizeMax_;
            }
            set
            {
                ControlPacketSizeMax_ = value;
            }
        }

        public virtual Integer StreamPacketSizeMax
        {
            get
            {
                return StreamPacketSizeMax_;
            }
            set
            {
                StreamPacketSizeMax_ = value;
            }
        }

        /// <summary>
        /// ConnectionConfig and ConnectionConfigDefault are separate Enumeration nodes. Assigning
        /// one does not copy into the other.
        /// </summary>
        public virtual Enumeration ConnectionConfig
        {
            get
            {
                return ConnectionConfig_;
            }
            set
            {
                ConnectionConfig_ = value;
            }
        }

        public virtual Enumeration ConnectionConfigDefault
        {
            get
            {
                return ConnectionConfigDefault_;
            }
            set
            {
                ConnectionConfigDefault_ = value;
            }
        }

        /// <summary>
        /// TestMode is an Enumeration node.
        /// </summary>
        public virtual Enumeration TestMode
        {
            get
            {
                return TestMode_;
            }
            set
            {
                TestMode_ = value;
            }
        }

        /// <summary>
        /// TestErrorCountSelector is an Integer node and the last property in the region.
        /// </summary>
        public virtual Integer TestErrorCountSelector
        {
            get
            {
                return TestErrorCountSelector_;
            }
            set
            {
                TestErrorCountSelector_ = value;
            }
        }

        #endregion
    }
}
