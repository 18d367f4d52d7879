/// <summary>
/// Reads and writes unsigned integers packed at any bit position in a byte array. Bit n is bit n%8
/// of byte n/8, and bit i of the value is bit offset+i, lowest first. For example, offset 6 with
/// length 4 covers bits 6–7 of byte 0 and bits 0–1 of byte 1. SetInt changes only those bits.
/// </summary>
public static class BitArrayUtil
{
    // theOffsetビット目からtheLengthビットの符号なし整数（下位ビットから）
    public static int GetInt(byte[] theBytes, int theOffset, int theLength)
    {
        int theValue = 0;
        for (int i = 0; i < theLength; i++)
        {
            int theBit = theOffset + i;
            if ((theBytes[theBit / 8] & (1 << (theBit % 8))) != 0)
            {
                theValue |= 1 << i;
            }
        }
        return theValue;
    }
    // theOffsetビット目からtheLengthビットに整数を書き込み（他のビットはそのまま）
    public static void SetInt(byte[] theBytes, int theOffset, int theLength, int theValue)
    {
        for (int i = 0; i < theLength; i++)
        {
            int theBit = theOffset + i;
            if ((theValue & (1 << i)) != 0)
            {
                theBytes[theBit / 8] |= (byte)(1 << (theBit % 8));
            }
            else
            {
                theBytes[theBit / 8] &= (byte)~(1 << (theBit % 8));
            }
        }
    }
}
