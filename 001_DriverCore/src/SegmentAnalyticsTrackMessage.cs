/*
 * Defines an MvvmCross messenger message that carries a Segment tracking request, plus an
 * immutable record-style builder for assembling its settings. A caller starts from Default with
 * just a sender, then chains Set methods. Each Set method returns a fresh builder with one field
 * changed and leaves the original untouched. The builder's fields mirror the message constructor's
 * arguments one for one, but the two constructors list sendNow and reset in opposite orders, so
 * values must be matched by name when passed from one to the other. Builders get structural
 * equality and hashing over all six fields.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using Segment.Model;
using Cirrious.MvvmCross.Plugins.Messenger;

namespace Driver.Core
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class SegmentTrackMessage : MvxMessage {
        internal SegmentEventNameEnum eventName;
        internal Properties props;
        internal bool reset;
        internal bool sendNow;
        internal bool overrideDriverDetails;

        /// <summary>
        /// The argument order here is reset then sendNow, whereas the builder's constructor takes
        /// sendNow then reset.
        /// </summary>
        public SegmentTrackMessage(object sender, SegmentEventNameEnum eventName, Properties props, bool reset, bool sendNow, bool overrideDriverDetails) : base(sender)
        {
            this.eventName = eventName;
            this.props = props;
            this.reset = reset;
            this.sendNow = sendNow;
            this.overrideDriverDetails = overrideDriverDetails;
        }

        public SegmentEventNameEnum EventName => eventName;

        public Properties Props => props;

        public bool Reset => reset;

        public bool SendNow => sendNow;

        public bool OverrideDriverDetails => overrideDriverDetails;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SegmentTrackMessageBuilder : IEquatable<SegmentTrackMessageBuilder>, IStructuralEquatable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal object sender;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal SegmentEventNameEnum eventName;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Properties props;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal bool sendNow;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal bool reset;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal bool overrideDriverDetails;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public object Sender => sender;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public SegmentEventNameEnum EventName => eventName;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public Properties Props => props;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public bool SendNow => sendNow;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public bool Reset => reset;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public bool OverrideDriverDetails => overrideDriverDetails;

        /// <summary>
        /// Takes sendNow before reset, the reverse of SegmentTrackMessage's constructor.
        /// </summary>
        public SegmentTrackMessageBuilder(object sender, SegmentEventNameEnum eventName, Properties props, bool sendNow, bool reset, bool overrideDriverDetails)
        {
            this.sender = sender;
            this.eventName = eventName;
            this.props = props;
            this.sendNow = sendNow;
            this.reset = reset;
            this.overrideDriverDetails = overrideDriverDetails;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SegmentTrackMessageBuilder, string>>(new PrintfFormat<FSharpFunc<SegmentTrackMessageBuilder, string>, Unit, string, string, SegmentTrackMessageBuilder>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Mixes the fields in reverse declaration order, starting from overrideDriverDetails. Each
        /// step adds the constant, the field's hash and the shifted running value. Bools count as 1
        /// or 0 and the event name as its integer value. For example, the first step with
        /// overrideDriverDetails true yields the constant plus 1. Props and sender are hashed
        /// through the supplied comparer.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            SegmentTrackMessageBuilder me = this;
            if (((object)me) != null)
            {
                int num = 0;
                num = -1640531527 + ((me.overrideDriverDetails ? 1 : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((me.reset ? 1 : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((me.sendNow ? 1 : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Properties>(comp, me.props) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((int)me.eventName + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object>(comp, me.sender) + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Checks all six fields, with sender and props compared through the supplied comparer. A
        /// non-builder object gives false, and a null receiver equals only null.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            SegmentTrackMessageBuilder me = this;
            if (((object)me) != null)
            {
                SegmentTrackMessageBuilder other = obj as SegmentTrackMessageBuilder;
                if (other != null)
                    if ((LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<object>(comp, me.Sender, other.Sender) && (me.EventName == other.EventName && (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Properties>(comp, me.Props, other.Props) && (me.SendNow == other.SendNow && (me.Reset == other.Reset && me.OverrideDriverDetails == other.OverrideDriverDetails))))))
                        return true;
                return false;
            }
            return ((object)obj) == null;
        }

        /// <summary>
        /// Starting point for a chain: the General event, null props and all three flags false. The
        /// generic parameter only serves to box the sender to object.
        /// </summary>
        public static SegmentTrackMessageBuilder Default<TSender>(TSender sender)
        {
            return new SegmentTrackMessageBuilder((object)sender, SegmentEventNameEnum.General, (Properties)null, false, false, false);
        }

        /// <summary>
        /// Returns a copy with only the event name replaced; the receiver is left unchanged.
        /// </summary>
        public SegmentTrackMessageBuilder SetEventName(SegmentEventNameEnum value)
        {
            return new SegmentTrackMessageBuilder(this.sender, value, this.props, this.sendNow, this.reset, this.overrideDriverDetails);
        }

        public SegmentTrackMessageBuilder SetProps(Properties value)
        {
            return new SegmentTrackMessageBuilder(this.sender, this.eventName, value, this.sendNow, this.reset, this.overrideDriverDetails);
        }

        /// <summary>
        /// The flag setters only switch a flag on. In this type a flag can only be cleared by
        /// starting again from Default or by calling the constructor directly.
        /// </summary>
        public SegmentTrackMessageBuilder SetSendNow()
        {
            return new SegmentTrackMessageBuilder(this.sender, this.eventName, this.props, true, this.reset, this.overrideDriverDetails);
        }

        public SegmentTrackMessageBuilder SetReset()
        {
            return new SegmentTrackMessageBuilder(this.sender, this.eventName, this.props, this.sendNow, true, this.overrideDriverDetails);
        }

        public SegmentTrackMessageBuilder SetOverrideDriverDetails()
        {
            return new SegmentTrackMessageBuilder(this.sender, this.eventName, this.props, this.sendNow, this.reset, true);
        }

        #region IEquatable<SegmentTrackMessageBuilder> methods
        /// <summary>
        /// Checks the fields one at a time in declaration order and returns false at the first
        /// mismatch. Sender and props use F# generic equality rather than reference equality; a
        /// null receiver equals only null.
        /// </summary>
        public bool Equals(SegmentTrackMessageBuilder obj)
        {
            var me = this;
            if (((object)me) != null)
                if (((object)obj) != null)
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<object>(me.Sender, obj.Sender))
                        if (me.EventName == obj.EventName)
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Properties>(me.Props, obj.Props))
                                if (me.SendNow == obj.SendNow)
                                    if (me.Reset == obj.Reset)
                                        return me.OverrideDriverDetails == obj.OverrideDriverDetails;
                                    else
                                        return false;
                                else
                                    return false;
                            else
                                return false;
                        else
                            return false;
                    else
                        return false;
                else
                    return false;
            else
                return ((object)obj) == null;
        }

        public sealed override bool Equals(object obj)
        {
            // A null or foreign argument fails the as-cast and returns false.
            SegmentTrackMessageBuilder s = (obj as SegmentTrackMessageBuilder);
            if (s != null)
                return Equals(s);
            else
                return false;
        }
        #endregion
    }
}
