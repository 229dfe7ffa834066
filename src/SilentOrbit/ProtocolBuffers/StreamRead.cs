/*
 * Wraps another stream for reading only and counts the bytes consumed through it. Position reports
 * that count instead of the base stream's own position.
 */
using System;
using System.IO;

namespace SilentOrbit.ProtocolBuffers
{
    /// <summary>
    /// Stream reader that counts the number of bytes read from the stream.
    /// </summary>
    public class StreamRead : Stream
    {
        Stream stream;

        public StreamRead(Stream baseStream)
        {
            this.stream = baseStream;
        }

        public int BytesRead { get; private set; }

        #region implemented abstract members of Stream

        public override void Flush()
        {
            throw new NotImplementedException();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int n = stream.Read(buffer, offset, count);
            // Adds the count actually returned, which can be less than the count requested and is
            // 0 at end of stream.
            BytesRead += n;
            return n;
        }

        public override int ReadByte()
        {
            int b = stream.ReadByte();
            // Counts one byte for every call, including a call that returns -1 at end of stream.
            BytesRead++;
            return b;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotImplementedException();
        }

        public override void SetLength(long value)
        {
            throw new NotImplementedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotImplementedException();
        }

        #endregion

        public override bool CanRead
        {
            get
            {
                return true;
            }
        }

        public override bool CanSeek
        {
            get
            {
                return false;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }

        public override long Length
        {
            get
            {
                // Length comes from the base stream and covers its whole content, while Position
                // counts only from the point of wrapping.
                return stream.Length;
            }
        }

        public override long Position
        {
            get
            {
                // The count starts at zero when the wrapper is created, so a base stream that has
                // already advanced reports a smaller value here. Assigning Position throws.
                return BytesRead;
            }
            set
            {
                throw new NotImplementedException();
            }
        }
    }
}
