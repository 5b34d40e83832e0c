using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Keeps important values (levels, counts, battle values) masked in memory: each value is stored as
/// its bytes XOR a random key of this instance. Add sets a key's value whether or not the key is
/// already there; reading a key that was never set gives the value type's default (the alliance domain reads its rank
/// before anything sets it).
/// </summary>
public class SimpleEncryption<TKey, TValue> where TValue : unmanaged
{
    private readonly Dictionary<TKey, byte[]> m_Values = new Dictionary<TKey, byte[]>();
    private readonly byte[] m_Mask = new byte[Unsafe.SizeOf<TValue>()];

    public SimpleEncryption()
    {
        new Random().NextBytes(m_Mask);
    }

    public void Add(TKey iKey, TValue iValue)
    {
        m_Values[iKey] = Encrypt(iValue);
    }

    public bool ContainsKey(TKey iKey)
    {
        return m_Values.ContainsKey(iKey);
    }

    public TValue this[TKey iKey]
    {
        get { byte[] tBytes; return m_Values.TryGetValue(iKey, out tBytes) ? Decrypt(tBytes) : default(TValue); }
        set { m_Values[iKey] = Encrypt(value); }
    }

    private byte[] Encrypt(TValue iValue)
    {
        byte[] tBytes = new byte[m_Mask.Length];
        MemoryMarshal.Write(tBytes, in iValue);
        for (int i = 0; i < tBytes.Length; i++)
        {
            tBytes[i] ^= m_Mask[i];
        }
        return tBytes;
    }

    private TValue Decrypt(byte[] iBytes)
    {
        byte[] tBytes = new byte[iBytes.Length];
        for (int i = 0; i < tBytes.Length; i++)
        {
            tBytes[i] = (byte)(iBytes[i] ^ m_Mask[i]);
        }
        return MemoryMarshal.Read<TValue>(tBytes);
    }
}
