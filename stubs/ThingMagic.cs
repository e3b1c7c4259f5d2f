// Stand-in for the RFID reader module's .NET client library (RFID.ThingMagic and
// RFID.ThingMagic.Gen2), which no registry serves. It holds only what RFID_API uses. SerialReader
// simulates the antenna field: the tags in SerialReader.Field stand in front of the antenna, and
// writes, reads and tag operations work on them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace RFID.ThingMagic
{
    public abstract class Reader
    {
        public enum Region { NA }

        public abstract void Connect();
        public abstract void ParamSet(string key, object value);
        public abstract object ParamGet(string key);
        public abstract void WriteTag(TagFilter target, TagData epc);
        public abstract TagReadData[] Read(int timeout);
        public abstract object ExecuteTagOp(TagOp tagOP, TagFilter target);
        public abstract void Destroy();
    }

    /// <summary>
    /// Selects the tags of the field that an operation works on.
    /// </summary>
    public interface TagFilter
    {
        bool Matches(FieldTag tag);
    }

    /// <summary>
    /// An EPC: the one a write gives a tag, or, as a filter, the tags that hold it.
    /// </summary>
    public class TagData : TagFilter
    {
        byte[] epc;

        public TagData(byte[] epc)
        {
            this.epc = epc;
        }

        public byte[] EpcBytes
        {
            get { return (byte[])epc.Clone(); }
        }

        public bool Matches(FieldTag tag)
        {
            return ((IStructuralEquatable)epc).Equals(tag.Epc, StructuralComparisons.StructuralEqualityComparer);
        }
    }

    public class TagReadData
    {
        public readonly byte[] Epc;

        public TagReadData(byte[] epc)
        {
            Epc = (byte[])epc.Clone();
        }
    }

    /// <summary>
    /// An operation that ExecuteTagOp runs on the first tag that its filter selects.
    /// </summary>
    public abstract class TagOp
    {
        public abstract object Execute(FieldTag tag);
    }

    /// <summary>
    /// A tag in the simulated field. One that keeps its EPC takes a write without error but does
    /// not change, as a locked or failing tag does. A silent one takes a write but does not answer
    /// a read, as a tag that leaves the field does.
    /// </summary>
    public class FieldTag
    {
        public byte[] Epc;
        public bool KeepsEpc;
        public bool Silent;

        public FieldTag(byte[] epc)
        {
            Epc = epc;
        }
    }

    public class SerialReader : Reader
    {
        /// <summary>
        /// The tags in front of the antenna, shared by every reader: one blank 96-bit tag unless a
        /// caller puts others there, or none.
        /// </summary>
        public static List<FieldTag> Field = new List<FieldTag> { new FieldTag(new byte[12]) };

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        bool connected;

        public SerialReader(string uri)
        {
        }

        public override void Connect()
        {
            connected = true;
        }

        public override void ParamSet(string key, object value)
        {
            parameters[key] = value;
        }

        public override object ParamGet(string key)
        {
            object value;
            parameters.TryGetValue(key, out value);
            return value;
        }

        public override void WriteTag(TagFilter target, TagData epc)
        {
            FieldTag tag = Select(target);
            if (!tag.KeepsEpc)
                tag.Epc = epc.EpcBytes;
        }

        public override TagReadData[] Read(int timeout)
        {
            CheckConnected();
            return Field.FindAll(tag => !tag.Silent).ConvertAll(tag => new TagReadData(tag.Epc)).ToArray();
        }

        public override object ExecuteTagOp(TagOp tagOP, TagFilter target)
        {
            return tagOP.Execute(Select(target));
        }

        public override void Destroy()
        {
            connected = false;
        }

        FieldTag Select(TagFilter target)
        {
            CheckConnected();
            foreach (FieldTag tag in Field)
            {
                if (target == null || target.Matches(tag))
                    return tag;
            }
            throw new InvalidOperationException("No tag selected in the field");
        }

        void CheckConnected()
        {
            if (!connected)
                throw new InvalidOperationException("Reader is not connected");
        }
    }
}

namespace RFID.ThingMagic.Gen2
{
    public class Password
    {
        public Password(uint value)
        {
        }
    }

    /// <summary>
    /// Reads the selected tag's EPC.
    /// </summary>
    public class ReadEpc : TagOp
    {
        public override object Execute(FieldTag tag)
        {
            return tag.Epc.Clone();
        }
    }
}
