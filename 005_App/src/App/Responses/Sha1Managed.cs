/*
 * Wraps a Sha1Engine in its base class's hashing overrides: HashCore feeds each chunk to the
 * engine, HashFinal returns the 20-byte digest, and Initialize resets the engine for the next
 * message.
 */
using System.Security.Cryptography;

namespace App.Responses
{
  internal sealed class Sha1Managed : C
  {
    private Sha1Engine engine;

    public Sha1Managed()
    {
      this.engine = new Sha1Engine();
    }

    ~Sha1Managed()
    {
      this.Dispose(false);
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    protected override void HashCore(byte[] rgb, int start, int size)
    {
      State = 1;
      this.engine.Update(rgb, start, size);
    }

    protected override byte[] HashFinal()
    {
      State = 0;
      return this.engine.Finish();
    }

    public override void Initialize()
    {
      this.engine.Reset();
    }
  }
}
