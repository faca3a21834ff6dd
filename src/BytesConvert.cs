/*
 * Converts between objects and byte arrays in two ways. Fixed-layout structs are copied through a
 * temporary unmanaged buffer with Marshal. Other objects are written as XML by a
 * DataContractSerializer built for T, and can optionally be wrapped in GZip. The compress flag and
 * T must match on both sides: bytes from ObjectToBytes with isCompress true can only be read by
 * BytesToObject with isCompress true. No state is shared between calls, and each method creates
 * and releases its own buffers and streams.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Common
{
    public class BytesConvert
    {
        /// <summary>
        /// 结构体转byte数组
        /// </summary>
        /// <param name="structObj">要转换的结构体</param>
        /// <returns>转换后的byte数组</returns>
        public static byte[] StructToBytes(object structObj)
        {
            #region 参数检查

            // A null input yields null rather than an empty array, so callers must check the
            // result.
            if (structObj == null) return null;

            #endregion

            //得到结构体的大小
            int rawSize = System.Runtime.InteropServices.Marshal.SizeOf(structObj);

            //创建byte数组
            byte[] rawDatas = new byte[rawSize];

            //分配结构体大小的内存空间
            IntPtr structPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(rawSize);

            //将结构体拷到分配好的内存空间
            System.Runtime.InteropServices.Marshal.StructureToPtr(structObj, structPtr, false);

            //从内存空间拷到byte数组
            System.Runtime.InteropServices.Marshal.Copy(structPtr, rawDatas, 0, rawSize);

            //释放内存空间
            System.Runtime.InteropServices.Marshal.FreeHGlobal(structPtr);

            //返回byte数组
            return rawDatas;
        }

        /// <summary>
        /// byte数组转结构体
        /// </summary>
        /// <param name="bytes">byte数组</param>
        /// <param name="structType">结构体类型</param>
        /// <returns></returns>
        public static object BytesToStruct(byte[] bytes, Type structType)
        {
            // The size comes from the type's marshaled layout, not from the array, so only the
            // first rawSize bytes are read; for a 12-byte layout, a 20-byte array uses bytes 0 to
            // 11 and ignores the rest.
            int rawSize = System.Runtime.InteropServices.Marshal.SizeOf(structType);
            // An array shorter than the layout returns null instead of being read past its end.
            if (rawSize > bytes.Length)
                return null;
            IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(rawSize);
            System.Runtime.InteropServices.Marshal.Copy(bytes, 0, buffer, rawSize);
            // The result comes back as a boxed object, so the caller casts it to structType.
            object retobj = System.Runtime.InteropServices.Marshal.PtrToStructure(buffer, structType);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
            return retobj;
        }

        /// <summary>
        /// The serializer is built for the declared type T, so reading the bytes back needs the
        /// same T.
        /// </summary>
        public static byte[] ObjectToBytes<T>(T obj)
        {
            byte[] arrbytes = null;
            try
            {
                var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(T));
                using (MemoryStream stream = new MemoryStream())
                {
                    serializer.WriteObject(stream, obj);
                    stream.Seek(0, SeekOrigin.Begin);
                    // ToArray copies the whole stream content whatever the current position is.
                    arrbytes = stream.ToArray();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return arrbytes;
        }

        public static byte[] ObjectToBytes<T>(T obj,bool isCompress)
        {
            byte[] arrbytes = null;
            try
            {
                var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(T));
                using (MemoryStream stream = new MemoryStream())
                {
                    serializer.WriteObject(stream, obj);
                    stream.Seek(0, SeekOrigin.Begin);
                    arrbytes = stream.ToArray();
                }
                // Compression runs on the finished XML bytes, so the data inside the GZip wrapper
                // is the same as the one-argument overload's output.
                if (isCompress)
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        using (var csCompress = new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Compress))
                        {
                            csCompress.Write(arrbytes, 0, arrbytes.Length);
                        }
                        // The array is read only after the GZipStream is disposed, because
                        // disposing writes the last compressed block and footer into stream.
                        // ToArray still works on the MemoryStream even though that disposal closed
                        // it.
                        arrbytes = stream.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return arrbytes;
        }
        /// <summary>
        /// Expects uncompressed XML bytes such as the one-argument ObjectToBytes produces for the
        /// same T.
        /// </summary>
        public static T BytesToObject<T>(byte[] arrBytes)
        {
            T t = default(T);
            try
            {
                var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(T));
                using (MemoryStream stream = new MemoryStream(arrBytes))
                {
                    t = (T)serializer.ReadObject(stream);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return t;
        }
        public static T BytesToObject<T>(byte[] arrBytes,bool isCompress)
        {
            T t = default(T);
            try
            {
                // When isCompress is true, the whole input is first inflated into a new array that
                // replaces arrBytes. The ordinary deserialization below then reads that array.
                if (isCompress)
                {
                    using (MemoryStream msin = new MemoryStream(arrBytes))
                    using (var csCompress = new System.IO.Compression.GZipStream(msin, System.IO.Compression.CompressionMode.Decompress))
                    using (MemoryStream mout = new MemoryStream())
                    {
                        csCompress.CopyTo(mout);
                        arrBytes = mout.ToArray();
                    }
                }
                var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(T));
                using (MemoryStream stream = new MemoryStream(arrBytes))
                {
                    t = (T)serializer.ReadObject(stream);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return t;
        }
    }
}
