/*
 * Encodes an indexed pixel buffer with GIF-style variable-width LZW. Compress writes the initial
 * code size byte, runs CompressCore over width times height pixels, then writes a zero terminator
 * byte. CompressCore looks strings up in an open-addressed table and passes codes to Output.
 * Output packs them low bit first and hands bytes to AddByte, which emits 254-byte blocks, each
 * after a length byte. Code width starts one bit above the initial code size and grows up to 12
 * bits, and a clear code restarts the table once 4096 codes are in use.
 */
using System;

public sealed class LzwCompressor
{
  private static readonly int Eof = -1;
  private int imageWidth;
  private int imageHeight;
  private byte[] pixels;
  private int initCodeSize;
  private int remaining;
  private int currentPixel;
  private static readonly int MaxBits = 12;
  private static readonly int HashSize = 5003;

  public LzwCompressor(int width, int height, byte[] pixelData, int colorDepth)
  {
    imageWidth = width;
    imageHeight = height;
    pixels = pixelData;
    // Never below 2. Compress starts codes one bit wider, so a depth of 8 gives 9-bit codes, clear
    // code 256, end code 257 and first free code 258.
    initCodeSize = Math.Max(2, colorDepth);
  }
  private int bitCount;
  private int maxBits = MaxBits;
  private int maxCode;
  private int maxMaxCode = (1 << MaxBits);

  private int[] hashTable = new int[HashSize];
  private int[] codeTable = new int[HashSize];
  private int hashSize = HashSize;
  private int freeEntry;
  private bool clearFlag;
  private int initBits;
  private int clearCode;
  private int eofCode;
  private int accumulator;
  private int accumulatedBits;
  private int[] masks = new int[] {
      0x0000,
      0x0001, 0x0003, 0x0007, 0x000F,
      0x001F, 0x003F, 0x007F, 0x00FF,
      0x01FF, 0x03FF, 0x07FF, 0x0FFF,
      0x1FFF, 0x3FFF, 0x7FFF, 0xFFFF
  };

  private byte[] packet = new byte[256];
  private int packetCount;
  private void AddByte(byte value, System.IO.Stream output)
  {
    packet[packetCount++] = value;
    if (packetCount >= 254)
    {
      Flush(output);
    }
  }

  /// <summary>
  /// Setting clearFlag makes the Output call below write the clear code at the current width and
  /// then drop back to initBits.
  /// </summary>
  private void ClearTable(System.IO.Stream output)
  {
    ResetHashTable(hashSize);
    freeEntry = clearCode + 2;
    clearFlag = true;
    Output(clearCode, output);
  }

  private void ResetHashTable(int size)
  {
    for (int index = 0; index < size; ++index)
    {
      hashTable[index] = -1;
    }
  }

  private void CompressCore(int initialBits, System.IO.Stream output)
  {
    initBits = initialBits;
    clearFlag = false;
    bitCount = initBits;
    maxCode = GetMaxCode(bitCount);
    clearCode = 1 << (initialBits - 1);
    eofCode = clearCode + 1;
    freeEntry = clearCode + 2;
    packetCount = 0;
    int fcode;
    int index;
    int pixel;
    int entry = NextPixel();
    int displacement, tableSize;
    int hashShift = 0;
    // Counts doublings from 5003 up to 65536 (10006, 20012, 40024, 80048 makes four), so hashShift
    // is 4 and (pixel << 4) ^ entry stays under 4096, inside the 5003 slots.
    for (fcode = hashSize; 65536 > fcode; fcode *= 2)
    {
      ++hashShift;
    }
    hashShift = 8 - hashShift;
    tableSize = hashSize;
    ResetHashTable(tableSize);
    Output(clearCode, output);
    while ((pixel = NextPixel()) != Eof)
    {
      // Since entry is below 4096, shifting pixel by 12 bits gives each prefix-and-pixel pair its
      // own key.
      fcode = (pixel << maxBits) + entry;
      index = (pixel << hashShift) ^ entry;
      if (hashTable[index] == fcode)
      {
        entry = codeTable[index];
        continue;
      }
      else if (hashTable[index] >= 0)
      {
        // On a collision this probes backwards by tableSize - index with wraparound. An empty slot
        // (-1) ends the search and leaves index on the slot where the new string is stored below.
        displacement = tableSize - index;
        if (index == 0)
        {
          displacement = 1;
        }
        bool found = false;
        do
        {
          if ((index -= displacement) < 0)
          {
            index += tableSize;
          }
          if (hashTable[index] == fcode)
          {
            entry = codeTable[index];
            found = true;
            break;
          }
        } while (hashTable[index] >= 0);
        if (found)
        {
          continue;
        }
      }
      Output(entry, output);
      entry = pixel;
      // Until 4096 codes are used the new string gets the next code; after that the table is
      // cleared instead.
      if (freeEntry < maxMaxCode)
      {
        codeTable[index] = freeEntry++;
        hashTable[index] = fcode;
      }
      else
      {
        ClearTable(output);
      }
    }
    Output(entry, output);
    Output(eofCode, output);
  }

  public void Compress(System.IO.Stream output)
  {
    output.WriteByte(System.Convert.ToByte(this.initCodeSize));
    remaining = imageWidth * imageHeight;
    currentPixel = 0;
    CompressCore(initCodeSize + 1, output);
    output.WriteByte(0);
  }

  private void Flush(System.IO.Stream output)
  {
    if (packetCount > 0)
    {
      output.WriteByte(System.Convert.ToByte(packetCount));
      output.Write(packet, 0, packetCount);
      packetCount = 0;
    }
  }
  private int GetMaxCode(int bits)
  {
    return (1 << bits) - 1;
  }
  private int NextPixel()
  {
    if (remaining == 0)
    {
      return Eof;
    }
    --remaining;
    int next = currentPixel + 1;
    // A buffer shorter than width times height is padded with 0xff for the missing pixels.
    if (next <= pixels.Length)
    {
      byte value = (pixels[currentPixel++]);
      return value & 0xff;
    }
    else
    {
      return 0xff;
    }
  }

  private void Output(int code, System.IO.Stream output)
  {
    accumulator &= masks[accumulatedBits];
    if (accumulatedBits > 0)
    {
      accumulator |= (code << accumulatedBits);
    }
    else
    {
      accumulator = code;
    }
    accumulatedBits += bitCount;
    while (accumulatedBits >= 8)
    {
      AddByte((byte)(accumulator & 0xff), output);
      accumulator >>= 8;
      accumulatedBits -= 8;
    }
    // Width grows after a code is written once freeEntry passes maxCode, for example from 9 to 10
    // bits when freeEntry reaches 512. At 12 bits maxCode becomes 4096, which freeEntry never
    // exceeds.
    if ((freeEntry > maxCode) || clearFlag)
    {
      if (clearFlag)
      {
        maxCode = GetMaxCode(bitCount = initBits);
        clearFlag = false;
      }
      else
      {
        ++bitCount;
        if (bitCount == maxBits)
        {
          maxCode = maxMaxCode;
        }
        else
        {
          maxCode = GetMaxCode(bitCount);
        }
      }
    }
    // The end code pushes out the leftover bits as a final byte and flushes the last partial
    // block.
    if (code == eofCode)
    {
      while (accumulatedBits > 0)
      {
        AddByte((byte)(accumulator & 0xff), output);
        accumulator >>= 8;
        accumulatedBits -= 8;
      }
      Flush(output);
    }
  }
}
