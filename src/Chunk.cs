/*
 * Declares contracts and plain data shapes only, with no logic of their own. ICodec hands out
 * Chunk and Span values and takes a Span back, and IXmlTransformer works over System.Xml
 * documents.
 */
namespace App {
    public interface ICodec {
        Documents.Chunk Close();
        Documents.Span GetCommands();
        void SetSpan(Documents.Span span);
        void Unlock();
        void GetMode();
        void Encode(byte first, byte second, byte value);
        void Decode(byte first, byte second, int count, byte[] buffer);
        byte Combine(byte first, byte second);
        /// <summary>
        /// Unlike Decode, the buffer is passed by ref, so an implementation may replace the
        /// caller's array itself, not just fill it.
        /// </summary>
        void DecodeInto(byte first, byte second, int count, ref byte[] buffer);
        void IsConnected();
    }
    public enum LoadMode {
        Default,
        Alternate
    }
    public enum Option {
        First,
        FirstAlt,
        Second,
        SecondAlt,
        Third,
        ThirdAlt,
        Fourth,
        FourthAlt
    }
}
namespace App.Documents {
    using System.Xml;
    public struct Span {
        public int Start;
        public bool IsPacked;
        public int Length;
    }
    /// <summary>
    /// As a struct, a copy gets its own flags but shares the same Values and Indexes arrays.
    /// </summary>
    public struct Chunk {
        public int[] Values;
        public int[] Indexes;
        public bool IsDirty;
        public bool IsReadOnly;
    }
    public interface IXmlTransformer {
        XmlElement FindElement(string name, XmlDocument document);
        void AppendNode(XmlNode node);
        void SelectNode(int index);
    }
}
