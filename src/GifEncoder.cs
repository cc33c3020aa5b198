using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Writes an animated GIF89a file: Start(path) starts it, SetDelay(ms) sets the frame delay,
/// SetRepeat(n) the repeat count (0 loops for ever), AddFrame(image) adds a frame and Finish()
/// finishes the file.
/// </summary>
public sealed class GifEncoder
{
  private FileStream output;
  private int delay;
  private int repeat = -1;
  private bool firstFrame = true;

  public GifEncoder()
  {
  }

  public void Start(string path)
  {
    output = new FileStream(path, FileMode.Create, FileAccess.Write);
    firstFrame = true;
  }

  // The delay in milliseconds; GIF counts it in hundredths of a second.
  public void SetDelay(int milliseconds)
  {
    delay = milliseconds / 10;
  }

  public void SetRepeat(int count)
  {
    repeat = count;
  }

  public void AddFrame(Image image)
  {
    int width = image.Width;
    int height = image.Height;
    if (firstFrame)
    {
      WriteString("GIF89a");
      WriteShort(width);
      WriteShort(height);
      // Global colour table of 256 entries, 8 bits of colour resolution.
      output.WriteByte(0xF7);
      output.WriteByte(0);
      output.WriteByte(0);
      WriteColorTable();
      if (repeat >= 0)
      {
        output.WriteByte(0x21);
        output.WriteByte(0xFF);
        output.WriteByte(11);
        WriteString("NETSCAPE2.0");
        output.WriteByte(3);
        output.WriteByte(1);
        WriteShort(repeat);
        output.WriteByte(0);
      }
      firstFrame = false;
    }
    // Graphic control extension: no transparency, the frame delay.
    output.WriteByte(0x21);
    output.WriteByte(0xF9);
    output.WriteByte(4);
    output.WriteByte(0);
    WriteShort(delay);
    output.WriteByte(0);
    output.WriteByte(0);
    // Image descriptor at the origin, using the global colour table.
    output.WriteByte(0x2C);
    WriteShort(0);
    WriteShort(0);
    WriteShort(width);
    WriteShort(height);
    output.WriteByte(0);
    new LzwCompressor(width, height, GetIndexedPixels(image), 8).Compress(output);
  }

  public void Finish()
  {
    output.WriteByte(0x3B);
    output.Close();
  }

  // A fixed 6x6x6 colour cube; the remaining 40 entries are black.
  private void WriteColorTable()
  {
    byte[] table = new byte[256 * 3];
    for (int i = 0; i < 216; i++)
    {
      table[i * 3] = (byte)(i / 36 * 51);
      table[i * 3 + 1] = (byte)(i / 6 % 6 * 51);
      table[i * 3 + 2] = (byte)(i % 6 * 51);
    }
    output.Write(table, 0, table.Length);
  }

  // Maps each pixel to its nearest entry in the colour cube, channel by channel.
  private static byte[] GetIndexedPixels(Image image)
  {
    using (Bitmap bmp = new Bitmap(image))
    {
      int width = bmp.Width;
      int height = bmp.Height;
      BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
      byte[] row = new byte[width * 4];
      byte[] pixels = new byte[width * height];
      for (int y = 0; y < height; y++)
      {
        Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, row.Length);
        for (int x = 0; x < width; x++)
        {
          int b = (row[x * 4] + 25) / 51;
          int g = (row[x * 4 + 1] + 25) / 51;
          int r = (row[x * 4 + 2] + 25) / 51;
          pixels[y * width + x] = (byte)(r * 36 + g * 6 + b);
        }
      }
      bmp.UnlockBits(data);
      return pixels;
    }
  }

  private void WriteShort(int value)
  {
    output.WriteByte((byte)(value & 0xff));
    output.WriteByte((byte)((value >> 8) & 0xff));
  }

  private void WriteString(string text)
  {
    foreach (char c in text)
    {
      output.WriteByte((byte)c);
    }
  }
}
