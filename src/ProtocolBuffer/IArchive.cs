using System.Collections.Generic;

namespace ProtocolBuffer
{
    /// <summary>
    /// Writes the value, or reads it back into the same reference.
    /// </summary>
    public interface IArchive
    {
        void DoSomething(ref byte value);
        void DoSomething(ref ushort value);
        void DoSomething(ref int value);
        void DoSomething(ref uint value);
        void DoSomething(ref string value);
        void DoSomething(IExtensible value);
        void DoSomething<T>(List<T> value) where T : class, IExtensible, new();
        void DoSomething(List<byte> value);
        void DoSomething(List<ushort> value);
        void DoSomething(List<int> value);
        void DoSomething(List<string> value);
    }
}
