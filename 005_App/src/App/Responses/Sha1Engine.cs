/*
 * Computes SHA-1 digests incrementally: Update buffers input and hands each full 64-byte block to
 * ProcessBlock, which folds it into five state words, and Finish pads the leftover bytes with the
 * bit length and emits the state as 20 big-endian bytes. Finish leaves the state consumed, so
 * Reset must run before each new message.
 */
using System;

namespace App.Responses
{
  /// <summary>
  /// Computes a 160-bit SHA1 hash.
  /// </summary>
  internal class Sha1Engine
  {
    private const int BlockSize = 64;
    private const int HashSize = 20;
    private uint[] state;
    /// <summary>
    /// Bytes compressed so far, always a multiple of 64.
    /// </summary>
    private uint processedBytes;
    /// <summary>
    /// Partial block carried between Update calls; pendingLength counts its valid bytes, 0 to 63.
    /// </summary>
    private byte[] pending;
    private int pendingLength;

    public Sha1Engine()
    {
      this.state = new uint[5];
      this.pending = new byte[BlockSize];
      this.Reset();
    }

    /// <summary>
    /// Adds data to the hash computation.
    /// </summary>
    /// <param name="data">The byte array containing the data to be hashed.</param>
    /// <param name="offset">The offset into the byte array from which to begin using data.</param>
    /// <param name="count">The number of bytes to use.</param>
    public void Update(byte[] data, int offset, int count)
    {
      int position;
      if (this.pendingLength != 0)
      {
        // Input that exactly fills the block falls through. Example: with 60 pending and 10
        // arriving, 4 complete the block and the other 6 continue below.
        if (count < BlockSize - this.pendingLength)
        {
          System.Buffer.BlockCopy(data, offset, this.pending, this.pendingLength, count);
          this.pendingLength = this.pendingLength + count;
          return;
        }
        position = BlockSize - this.pendingLength;
        System.Buffer.BlockCopy(data, offset, this.pending, this.pendingLength, position);
        this.ProcessBlock(this.pending, 0);
        this.pendingLength = 0;
        offset = offset + position;
        count = count - position;
      }
      position = 0;
      // Whole blocks come straight from the caller's array; a count of 130 gives two, leaving 2
      // bytes.
      while (position < count - count % BlockSize)
      {
        this.ProcessBlock(data, offset + position);
        position = position + BlockSize;
      }
      if (count % BlockSize != 0)
      {
        // The tail after the last whole block waits for the next call or Finish.
        System.Buffer.BlockCopy(data, count - count % BlockSize + offset, this.pending, 0, count % BlockSize);
        this.pendingLength = count % BlockSize;
      }
    }

    /// <summary>
    /// Returns the message digest for the input.
    /// </summary>
    /// <returns>The 20-byte digest.</returns>
    public byte[] Finish()
    {
      byte[] digest = new byte[HashSize];
      this.ProcessFinalBlock(this.pending, 0, this.pendingLength);
      for (int word = 0; word < 5; word++)
      {
        for (int index = 0; index < 4; index++)
        {
          digest[word * 4 + index] = (byte)(this.state[word] >> 8 * (3 - index));
        }
      }
      return digest;
    }

    /// <summary>
    /// Initializes internal data with the values needed to compute the SHA1 hash.
    /// </summary>
    public void Reset()
    {
      this.processedBytes = 0;
      this.pendingLength = 0;
      this.state[0] = 0x67452301;
      this.state[1] = 0xefcdab89;
      this.state[2] = 0x98badcfe;
      this.state[3] = 0x10325476;
      this.state[4] = 0xc3d2e1f0;
    }

    /// <summary>
    /// Runs the SHA1 compression function over a 64 byte block.
    /// </summary>
    /// <param name="data">Data to be hashed.</param>
    /// <param name="offset">Offset into the data array.</param>
    private void ProcessBlock(byte[] data, int offset)
    {
      // Expands 16 big-endian words to 80; each later word is the XOR of four earlier ones,
      // rotated left by one.
      uint[] words = new uint[80];
      this.processedBytes += BlockSize;
      int index = 0;
      while (index < 16)
      {
        words[index] = (uint)data[offset + 4 * index] << 24 | (uint)data[offset + 4 * index + 1] << 16 | (uint)data[offset + 4 * index + 2] << 8 | (uint)data[offset + 4 * index + 3];
        index++;
      }
      index = 16;
      while (index < 80)
      {
        uint mixed = words[index - 3] ^ words[index - 8] ^ words[index - 14] ^ words[index - 16];
        words[index] = mixed << 1 | mixed >> 31;
        index++;
      }
      uint va = this.state[0];
      uint vb = this.state[1];
      uint vc = this.state[2];
      uint vd = this.state[3];
      uint ve = this.state[4];
      for (int round = 0; round < 80; round++)
      {
        uint mix;
        uint constant;
        if (round < 20)
        {
          mix = (vc ^ vd) & vb ^ vd;
          constant = 0x5a827999;
        }
        else if (round < 40)
        {
          mix = vb ^ vc ^ vd;
          constant = 0x6ed9eba1;
        }
        else if (round < 60)
        {
          mix = vb & vc | vb & vd | vc & vd;
          constant = 0x8f1bbcdc;
        }
        else
        {
          mix = vb ^ vc ^ vd;
          constant = 0xca62c1d6;
        }
        // va rotated left 5, plus the band's mix, ve, the constant and the schedule word; the rest
        // shift down, with vb rotated left 30.
        uint next = (va << 5 | va >> 27) + mix + ve + constant + words[round];
        ve = vd;
        vd = vc;
        vc = vb << 30 | vb >> 2;
        vb = va;
        va = next;
      }
      // Adding into the state chains this block onto the earlier ones.
      this.state[0] += va;
      this.state[1] += vb;
      this.state[2] += vc;
      this.state[3] += vd;
      this.state[4] += ve;
    }

    private void ProcessFinalBlock(byte[] data, int offset, int count)
    {
      int index;
      // With processedBytes a multiple of 64, padding brings the tail to 56 mod 64, leaving 8
      // length bytes. A count of 10 gives 46 and one block; a count of 60 gives -4, raised to 60,
      // so 128 bytes and two blocks.
      int padding = (int)(56L - (count + (long)this.processedBytes) % 64L);
      if (padding < 1)
      {
        padding += 64;
      }
      byte[] block = new byte[count + padding + 8];
      index = 0;
      while (index < count)
      {
        block[index] = data[index + offset];
        index++;
      }
      // Padding begins with one 1 bit, 0x80, then zeros.
      block[count] = 128;
      index = count + 1;
      while (index < count + padding)
      {
        block[index] = 0;
        index++;
      }
      // Length in bits; the upper four length bytes stay zero and the lower four are big-endian.
      uint bitLength = (uint)(((long)this.processedBytes + count) << 3);
      block[count + padding] = 0;
      block[count + padding + 1] = 0;
      block[count + padding + 2] = 0;
      block[count + padding + 3] = 0;
      block[count + padding + 4] = (byte)(bitLength >> 24);
      block[count + padding + 5] = (byte)(bitLength >> 16);
      block[count + padding + 6] = (byte)(bitLength >> 8);
      block[count + padding + 7] = (byte)bitLength;
      this.ProcessBlock(block, 0);
      // The padded tail is 64 or 128 bytes, so at most one block remains.
      if (count + padding + 8 == 128)
      {
        this.ProcessBlock(block, BlockSize);
      }
    }
  }
}
