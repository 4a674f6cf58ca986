/*
 * Keeps the bytes in an array that grows when a write passes its end. length is the furthest byte
 * ever written, so moving position back and writing again overwrites without shortening. Reads
 * stop at length, not at the array's size.
 */
using System;
using System.IO;

namespace Basic.Net.Sockets
{
    // A growing byte array with one cursor: writes and reads start at position and move it on.
    public class ByteBuffer
    {
        private byte[] _bytes = new byte[64];
        private int _length;
        private int _position;

        public int length { get { return _length; } }

        public int position
        {
            get { return _position; }
            set
            {
                // Position may sit at length but not beyond it, so a write never leaves a gap of
                // unset bytes.
                if (value < 0 || value > _length)
                {
                    throw new ArgumentOutOfRangeException("position", value, "buffer length is " + _length);
                }
                _position = value;
            }
        }

        public void PushByteArray(byte[] bytes)
        {
            PushBytes(bytes);
        }

        public void PushBytes(ReadOnlySpan<byte> bytes)
        {
            int end = _position + bytes.Length;
            if (end > _bytes.Length)
            {
                // Grows to the larger of the needed end and twice the size. From 64, a write
                // ending at 100 gives 128, and one ending at 300 gives 300.
                Array.Resize(ref _bytes, Math.Max(end, _bytes.Length * 2));
            }
            bytes.CopyTo(_bytes.AsSpan(_position));
            _position = end;
            _length = Math.Max(_length, end);
        }

        public ReadOnlySpan<byte> ReadBytes(int count)
        {
            if (count < 0 || count > _length - _position)
            {
                throw new EndOfStreamException("cannot read " + count + " bytes at " + _position + " of " + _length);
            }
            ReadOnlySpan<byte> span = _bytes.AsSpan(_position, count);
            _position += count;
            return span;
        }

        // All the bytes written, whatever the position.
        public byte[] ToByteArray()
        {
            return _bytes.AsSpan(0, _length).ToArray();
        }
    }
}
