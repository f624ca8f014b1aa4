using System;

namespace ValteMex.Net.SNMP
{
	/// <summary>
	/// Growable byte array used for encoding and decoding packets. DataSize is the number of
	/// valid bytes, CurrentPos the read position used while decoding.
	/// </summary>
	internal class ByteBuffer
	{
		private byte[] buffer;
		private int dataSize;

		/// <summary>
		/// Read position; passed by ref to the decoding helpers.
		/// </summary>
		public int CurrentPos;

		public ByteBuffer()
			: this(0)
		{
		}

		public ByteBuffer(int size)
		{
			buffer = new byte[size];
		}

		public ByteBuffer(byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			buffer = (byte[])data.Clone();
			dataSize = data.Length;
		}

		public ByteBuffer(ByteBuffer buf)
		{
			if (buf == null)
				throw new ArgumentNullException("buf");
			buffer = buf.NewByteArray();
			dataSize = buf.dataSize;
			CurrentPos = buf.CurrentPos;
		}

		/// <summary>
		/// Copies the first dataSize bytes of data into a new buffer of the given size.
		/// </summary>
		public ByteBuffer(int size, byte[] data, int dataSize)
		{
			buffer = new byte[Math.Max(size, dataSize)];
			System.Buffer.BlockCopy(data, 0, buffer, 0, dataSize);
			this.dataSize = dataSize;
		}

		public byte this[int index]
		{
			get { return buffer[index]; }
		}

		public byte[] Buffer
		{
			get { return buffer; }
		}

		public int BufferSize
		{
			get { return buffer.Length; }
		}

		public int DataSize
		{
			get { return dataSize; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("value");
				if (value > buffer.Length)
					Grow(value);
				dataSize = value;
				if (CurrentPos > dataSize)
					CurrentPos = dataSize;
			}
		}

		public int RemainingDataSize
		{
			get { return dataSize - CurrentPos; }
		}

		public byte[] GetBuffer()
		{
			return buffer;
		}

		public int GetDataSize()
		{
			return dataSize;
		}

		/// <summary>
		/// Returns a copy of the valid bytes only.
		/// </summary>
		public byte[] NewByteArray()
		{
			byte[] b = new byte[dataSize];
			System.Buffer.BlockCopy(buffer, 0, b, 0, dataSize);
			return b;
		}

		public void KillBuffer()
		{
			dataSize = 0;
			CurrentPos = 0;
		}

		/// <summary>
		/// Makes room for size more bytes after the data; without keepData the data is dropped
		/// first.
		/// </summary>
		public void VerifyBufferSize(int size, bool keepData)
		{
			if (!keepData)
				KillBuffer();
			if (dataSize + size > buffer.Length)
				Grow(dataSize + size);
		}

		public void VerifyBufferSize(int size)
		{
			VerifyBufferSize(size, true);
		}

		private void Grow(int size)
		{
			byte[] b = new byte[size];
			System.Buffer.BlockCopy(buffer, 0, b, 0, dataSize);
			buffer = b;
		}

		/// <summary>
		/// The CopyIntoBuffer forms replace the data with exactly the given bytes and rewind.
		/// </summary>
		public void CopyIntoBuffer(byte[] src, int offset, int length)
		{
			if (src == null)
				throw new ArgumentNullException("src");
			buffer = new byte[length];
			System.Buffer.BlockCopy(src, offset, buffer, 0, length);
			dataSize = length;
			CurrentPos = 0;
		}

		public void CopyIntoBuffer(byte[] src)
		{
			CopyIntoBuffer(src, 0, src.Length);
		}

		public void CopyIntoBuffer(ByteBuffer src)
		{
			CopyIntoBuffer(src.Buffer, 0, src.DataSize);
		}

		public void CopyIntoBuffer(byte b)
		{
			CopyIntoBuffer(new byte[] { b });
		}

		public void AppendToBuffer(byte b)
		{
			VerifyBufferSize(1);
			buffer[dataSize++] = b;
		}

		/// <summary>
		/// Appends src from startIndex to its end.
		/// </summary>
		public void AppendToBuffer(byte[] src, int startIndex)
		{
			int length = src.Length - startIndex;
			VerifyBufferSize(length);
			System.Buffer.BlockCopy(src, startIndex, buffer, dataSize, length);
			dataSize += length;
		}

		public void AppendToBuffer(ByteBuffer src)
		{
			VerifyBufferSize(src.DataSize);
			System.Buffer.BlockCopy(src.Buffer, 0, buffer, dataSize, src.DataSize);
			dataSize += src.DataSize;
		}

		public void PrefixToBuffer(byte[] src, int length)
		{
			byte[] b = new byte[Math.Max(buffer.Length, dataSize + length)];
			System.Buffer.BlockCopy(src, 0, b, 0, length);
			System.Buffer.BlockCopy(buffer, 0, b, length, dataSize);
			buffer = b;
			dataSize += length;
		}

		public void PrefixToBuffer(ByteBuffer src)
		{
			PrefixToBuffer(src.Buffer, src.DataSize);
		}

		public void PrefixToBuffer(byte b)
		{
			PrefixToBuffer(new byte[] { b }, 1);
		}

		/// <summary>
		/// With keepStart the data is cut down to its first length bytes; otherwise the first
		/// length bytes are removed.
		/// </summary>
		public void TrimData(int length, bool keepStart)
		{
			if (keepStart)
			{
				if (length < dataSize)
					dataSize = length;
			}
			else
			{
				length = Math.Min(length, dataSize);
				System.Buffer.BlockCopy(buffer, length, buffer, 0, dataSize - length);
				dataSize -= length;
			}
			CurrentPos = 0;
		}
	}
}
