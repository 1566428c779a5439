using System.Collections.Generic;

namespace ProtocolBuffer
{
    /// <summary>
    /// Writes the value, or reads it back into the same reference.
    /// </summary>
    public interface IArchive
    {
        void Serialize(ref byte value);
        void Serialize(ref ushort value);
        void Serialize(ref int value);
        void Serialize(ref uint value);
        void Serialize(ref string value);
        void Serialize(IExtensible value);
        void Serialize<T>(List<T> value) where T : class, IExtensible, new();
        void Serialize(List<byte> value);
        void Serialize(List<ushort> value);
        void Serialize(List<int> value);
        void Serialize(List<string> value);
    }
}
