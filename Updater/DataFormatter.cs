using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Updater
{
	public class DataFormatter
	{
		public static byte[] GetBinaryFormatData(DataSet dsOriginal)
		{
			// Use a MemoryStream to physically store binary data
			MemoryStream stream = new MemoryStream();
			// Create a Binary Formatter to serialize the DataSet
			IFormatter serializer = new BinaryFormatter();
			// Tell the DataSet to use binary serialization
			dsOriginal.RemotingFormat = SerializationFormat.Binary;
			// Serialize the DataSet to the MemoryStream
			serializer.Serialize(stream, dsOriginal);
			// Convert the serialized data to a byte array
			byte[] binaryData = stream.ToArray();
			stream.Close();
			stream.Dispose();
			// return the binary data to the caller
			return binaryData;
		}
		public static DataSet RetrieveDataSet(byte[] binaryData)
		{
			// Create a Memory stream to read the input data
			MemoryStream stream = new MemoryStream(binaryData);
			// Create a Binary Formatter
			IFormatter deserializer = new BinaryFormatter();
			// Only allow types a serialized DataSet is made of
			deserializer.Binder = new DataSetBinder();
			// Deserialize from the MemoryStream into the DataSet
			return (DataSet)deserializer.Deserialize(stream);
		}
		public static byte[] getBinaryFile(string filename)
		{
			if(!File.Exists(filename))
			{
				return new byte[0];
			}
			else
			{
				try
				{
					using (FileStream f = File.OpenRead(filename))
					{
						return ConvertStreamToByteBuffer(f);
					}
				}
				catch
				{return new byte[0];}
			}
		}
		private static byte[] ConvertStreamToByteBuffer(Stream theStream)
		{
			int b;
			MemoryStream tempStream = new MemoryStream();
			while((b = theStream.ReadByte()) != -1)
			{
				tempStream.WriteByte((byte)b);
			}
			return tempStream.ToArray();
		}

		private sealed class DataSetBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName, false);
				if (type == null || !IsAllowed(type))
				{
					throw new SerializationException("Type not allowed: " + typeName);
				}
				return type;
			}

			private static bool IsAllowed(Type type)
			{
				if (type.IsArray)
				{
					return IsAllowed(type.GetElementType());
				}
				if (type.IsGenericType)
				{
					foreach (Type argument in type.GetGenericArguments())
					{
						if (!IsAllowed(argument))
						{
							return false;
						}
					}
				}
				if (typeof(Delegate).IsAssignableFrom(type))
				{
					return false;
				}
				string ns = type.Namespace ?? string.Empty;
				if (ns.StartsWith("System.Security") || ns.StartsWith("System.Runtime.Remoting") || ns.StartsWith("System.Reflection"))
				{
					return false;
				}
				return type.Assembly == typeof(DataSet).Assembly || type.Assembly == typeof(object).Assembly;
			}
		}
	}
}
